/*
 * Wiring or bus configurations for a sensor; the EnumMember attributes give the serialized names
 * for wire counts, since C# identifiers cannot start with a digit.
 */
using System.Runtime.Serialization;

namespace Brimeria.Contracts.Enums
{
    public enum SensorConfigs
    {
        Undefined = -1,
        [EnumMember(Value = "2Wire")]
        TwoWire = 1,
        [EnumMember(Value = "3Wire")]
        ThreeWire = 2,
        I2C = 4,
        SPI = 5,
        FourWireBridge = 6,
        [EnumMember(Value = "4Wire")]
        FourWire = 7,
    }
}
