using System.ComponentModel.Design;

namespace Brimeria.Contracts.Enums
{
    public enum ChopModes
    {
        Undefined = -1,
        None = 0,
        Hardware = 1,
        Software = 2,
        HardwareSoftware = 3
    }

    /// <summary>
    /// External 0-5V
    /// Internal 1.2V
    /// Analog 3v3
    /// </summary>
    public enum References
    {
        Undefined = -1,
        /// <summary>
        /// StringEnumConverter writes and reads this text, including the space, in place of the
        /// member name.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "Internal VRef")]
        InternalVRef,
        [System.Runtime.Serialization.EnumMember(Value = "External VRef")]
        ExternalVRef,
        AVDD    
    }

    public enum RtdCurves
    {
        Undefined = -1,
        European, // 0
        American, // 1
        Japanese, // 2
        /// <summary>
        /// Saved JSON holds "ITS-90". Renaming the member keeps files readable, but changing this
        /// Value does not.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "ITS-90")]
        ITS90     // 3
    }

    /// <summary>
    /// For multiple measurements
    /// </summary>
    public enum SFValues
    {
        Undefined = -1,
        /// <summary>
        /// Each value equals the number in its name, e.g. SF124 is 124.
        /// </summary>
        SF7 = 7,
        SF31 = 31,
        SF51 = 51,
        SF124 = 124,
        SF125 = 125,
        SF127 = 127
    }

    /// <summary>
    /// SetDefinedModeHertz maps every member except Undefined to SF, FilterType and Notch1p2.
    /// </summary>
    public enum DefinedModeHzs
    {
        Undefined = -1,
        Hz122,  //0
        Hz61,   //1
        Hz30dot5,//2
        Hz10,   //3
        Hz8dot24,//4
        Hz5     //5
    }

    public enum ExcitationCurrents
    {
        Undefined = -1,
        External = 0,
        /// <summary>
        /// Each numeric value equals the current in microamps, e.g. FiftyuA is 50, while the JSON
        /// holds "50uA".
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "10uA")]
        TenuA = 10,           // set by Ext
        [System.Runtime.Serialization.EnumMember(Value = "50uA")]
        FiftyuA = 50,                // set by Ext
        [System.Runtime.Serialization.EnumMember(Value = "100uA")]
        OneHundreduA = 100,               // set by Ext
        [System.Runtime.Serialization.EnumMember(Value = "250uA")]
        TwoFiftyuA = 250,               // set by Ext
        [System.Runtime.Serialization.EnumMember(Value = "500uA")]
        FiveHundreduA = 500,              // set by Ext
        [System.Runtime.Serialization.EnumMember(Value = "1000uA")]
        ThousanduA = 1000              // set by Ext
    }

    /// <summary>
    /// Internal Gain Value: Which enables a chip to measure small signals.
    /// It uses a combination of the same chip to get precission.
    /// 1 for differential measurements
    /// 0.5 for pseudo-diferental measurements (Unipolar measurements)
    /// </summary>
    public enum Gains
    {
        Undefined = -1,
        /// <summary>
        /// The value is the power of two of the multiplier, e.g. x8 is 3 because 2^3 = 8.
        /// </summary>
        x1 = 0,
        x2 = 1,
        x4 = 2,
        x8 = 3,
        x16 = 4,
        x32 = 5,
        x64 = 6,
        x128 = 7
    }


    public enum NotchOptions
    {
        Undefined= -1,
        Disabled = 0,
        Enabled = 1
    }
    


    
}
