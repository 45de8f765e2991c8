/*
 * Each channel carries a SensorData attribute whose first argument matches the enum value: Cjc0 is
 * 0 and Spi2 is 12. Undefined is -1 and is the only channel whose second argument is
 * NotApplicable; the others pass null.
 */
using Hardware.BrimeRiaSupport.Api.Domain.Attributes;

namespace Hardware.BrimeRiaSupport.Api.Contracts
{
    public enum PluginChannels
    {
        [SensorData(-1, BrimeriaDataPackageConfiguration.NotApplicable)]
        Undefined = -1,
        [SensorData(0, null)]
        Cjc0,
        [SensorData(1, null)]
        Cjc1,
        [SensorData(2, null)]
        Sensor0,
        [SensorData(3, null)]
        Sensor1,
        [SensorData(4, null)]
        Sensor2,
        [SensorData(5, null)]
        Sensor3,
        [SensorData(6, null)]
        Voltage0,
        [SensorData(7, null)]
        Current0,
        [SensorData(8, null)]
        I2c0,
        [SensorData(9, null)]
        I2c1,
        [SensorData(10, null)]
        Spi0,
        [SensorData(11, null)]
        Spi1,
        [SensorData(12, null)]
        Spi2,
    }
}
