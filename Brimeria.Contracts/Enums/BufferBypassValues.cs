namespace Brimeria.Contracts.Enums
{
    /// <summary>
    /// MeasurementConfiguration.Validate reports Undefined only on the two analog channels.
    /// </summary>
    public enum BufferBypassValues
    {
        Undefined = -1,
        Disabled = 0, // Non Bypass
        Enabled = 1  // Yes Bypass
    }
}
