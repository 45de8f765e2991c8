namespace Hardware.BrimeRiaSupport.Api.Models.SolutionFinder
{
    /// <summary>
    /// Lists one sensor-node field name, DigitalSensorParameters, with value zero.
    /// </summary>
    public enum SfJsonSensorNodeFields
    {
        DigitalSensorParameters
    }
}
