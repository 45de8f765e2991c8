/*
 * Sensor families, implicitly numbered from zero in declaration order.
 */
namespace Brimeria.Contracts.Enums
{
    public enum SensorTypes
    {
        Thermocouple,
        RTD,
        SCD30,
        SHT35B,
        LoadCell,
        ADXL362,
        MS8607,
        Thermistor
    }
}
