using Hardware.BrimeRiaSupport.Api.Contracts;

namespace Hardware.BrimeRiaSupport.Api.Models.Requests
{
    /// <summary>
    /// Flashing Send Payload To Board Request.
    /// </summary>
    public class FlashingSendPayloadRequest : BaseRequest
    {
        /// <summary>
        /// Code "p"; Payload stays null unless a caller sets it.
        /// </summary>
        public FlashingSendPayloadRequest() : base(BrimeRiaCommandCodes.FlashingSendPayload) { }
    }
}
