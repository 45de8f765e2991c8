/*
 * Specific sensor elements or parts, such as thermocouple letter types, platinum resistance grades
 * and named devices. Under data-contract serialization, each EnumMember value replaces the
 * identifier with readable text.
 */
using System.Runtime.Serialization;

namespace Brimeria.Contracts.Enums
{
    public enum SensorDetails
    {
        /// <summary>
        /// -1 marks an unset detail; the real members are numbered explicitly from 1 up to 27.
        /// </summary>
        Undefined = -1,
        [EnumMember(Value = "J-Type")]
        JType = 1,
        [EnumMember(Value = "K-Type")]
        KType = 2,
        [EnumMember(Value = "T-Type")]
        TType = 3,
        PT100 = 4,
        PT1000 = 5,
        [EnumMember(Value = "Sensirion SHT35-DIS-B")]
        SensirionSHT35 = 6,
        [EnumMember(Value = "Amphenol NPA-300B-015A")]
        AmphenolNPA300 = 7,
        [EnumMember(Value = "Honeywell HiH7120")]
        HoneywellHiH7120 = 8,
        [EnumMember(Value = "Honeywell HSCMRNN1.6BAAA3")]
        HoneywellHCMRNN1 = 9,
        TBC = 10,
        [EnumMember(Value = "COZIR GC-0027")]
        COZIRGC = 11,
        ADXL362 = 12,
        ADXL355 = 13,
        [EnumMember(Value = "ON Semiconductor NOA1305")]
        ONSemiconductorNOA1305 = 14,
        TO_FILL_IN = 15,
        /// <summary>
        /// This member has no EnumMember attribute, so it serializes under its identifier.
        /// </summary>
        HoneywellHscmrnn1p6basa3 = 16,
        /// <summary>
        /// Slash-separated numbers cannot be C# identifiers, so the serialized text differs from
        /// the member name.
        /// </summary>
        [EnumMember(Value = "44005/44030")]
        ThreeK_44005_44030 = 17,
        [EnumMember(Value = "44007/44034")]
        FiveK_44007_44034 = 18,
        [EnumMember(Value = "44006/44031")]
        TenK_44006_44031 = 19,
        [EnumMember(Value = "N-Type")]
        NType = 20,
        [EnumMember(Value = "B-Type")]
        BType = 21,
        [EnumMember(Value = "R-Type")]
        RType = 22,
        [EnumMember(Value = "S-Type")]
        SType = 23,
        [EnumMember(Value = "E-Type")]
        EType = 24,
        /// <summary>
        /// Like PT100 and PT1000, these serialize under their plain identifiers.
        /// </summary>
        PT50 = 25,
        PT200 = 26,
        PT500 = 27
    }
}
