/*
 * Channel interface kinds; Undefined (-1) is the unset value that validation compares against.
 */
namespace Brimeria.Contracts.Enums
{
    public enum ChannelInterfaces
    {
        Undefined = -1,
        Differential = 0,
        Universal = 1,   // Pseudo-differential
        I2C = 2,
        SPI = 3,
        Analog = 4,
        Digital = 5,
        External1Wire = 6,
        Internal = 7,
        
    }
}
