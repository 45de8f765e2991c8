using Brimeria.Contracts.Enums;

namespace Brimeria.Contracts.Enums
{
    public enum Codings
    {
        Undefined = -1,
        OffsetBinary = 0,
        TwoComplement = 1
    }


    public enum CpolCphas
    {
        Undefined = -1,
        Mode0 = 0,
        Mode1 = 1,
        Mode2 = 2,
        Mode3 = 3
    }

    public enum DataEndianesses
    {
        Undefined = -1,
        BigEndian = 0,
        LittleEndian = 1
    }

    /// <summary>
    /// BrimeriaPlatform.GroundSwitch starts as Undefined. Off is 0 and On is 1.
    /// </summary>
    public enum GroundSwitches
    {
        Undefined = -1,
        Off = 0,
        On = 1 // GND_SW = 0 for battery and power measurements and GND_SW = 1 for all other measurements
    }
}
