/*
 * Request holding only the start flashing mode command code; no payload is set, so nothing follows
 * the header.
 */
using Hardware.BrimeRiaSupport.Api.Contracts;

namespace Hardware.BrimeRiaSupport.Api.Models.Requests
{
    /// <summary>
    /// Start Flashing Mode Request.
    /// </summary>
    public class StartFlashingModeRequest : BaseRequest
    {
        public StartFlashingModeRequest() : base(BrimeRiaCommandCodes.StartFlashingMode)
        {
        }
    }

}
