namespace Hardware.BrimeRiaSupport.Api.Models.Requests
{
    using Hardware.BrimeRiaSupport.Api.Contracts;
    using Hardware.BrimeRiaSupport.Api.Domain;

    /// <summary>
    /// Describes a device information request to a BrimeRia Hardware device.
    /// </summary>
    /// <seealso cref="Hardware.BrimeRiaSupport.Api.Models.Requests.BaseRequest" />
    public class DeviceInfoRequest : BaseRequest
    {
        /// <summary>
        /// Code "i" with no payload; the provider casts the reply to DeviceInfoResponse.
        /// </summary>
        public DeviceInfoRequest() : base(BrimeRiaCommandCodes.GetDeviceInfo)
        { }
    }
}
