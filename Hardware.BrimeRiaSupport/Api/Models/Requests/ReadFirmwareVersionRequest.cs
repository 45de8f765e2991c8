using Hardware.BrimeRiaSupport.Api.Contracts;

namespace Hardware.BrimeRiaSupport.Api.Models.Requests
{
    /// <summary>
    /// Read firmware version from board Request.
    /// </summary>
    public class ReadFirmwareVersionRequest : BaseRequest
    {
        /// <summary>
        /// Code "j" with no payload, sent as a single header-only packet.
        /// </summary>
        public ReadFirmwareVersionRequest() : base(BrimeRiaCommandCodes.ReadFirmwareVersion)
        {
        }
    }
}
