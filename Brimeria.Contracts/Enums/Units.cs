/*
 * Measurement units; Undefined is zero, the enum default, and the following members count up from
 * one.
 */
namespace Brimeria.Contracts.Enums
{
    public enum Units
    {
        Undefined = 0,
        Celsius,
        Fahrenheit,
        PPM,
        RelativeHumidity,
        g,
        kg,
        Lb,
        GForce,
        PSI,
        mBar,
        Pascal,
        VWC,
        PHNumber,
    }
}
