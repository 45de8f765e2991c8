/*
 * Scopes a setting can apply to, with None as the zero default.
 */
namespace Hardware.BrimeRiaSupport.Api.Contracts
{
    public enum BrimeRiaSettingScopes
    {
        None,
        Device,
        Sensor
    }
}
