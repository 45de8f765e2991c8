/*
 * Request with only the flash LED command code and no payload; the provider creates it through
 * Activator.
 */
using Hardware.BrimeRiaSupport.Api.Contracts;

namespace Hardware.BrimeRiaSupport.Api.Models.Requests
{
    /// <summary>
    /// Flash LED Request.
    /// </summary>
    public class FlashLedRequest : BaseRequest
    {
        public FlashLedRequest() : base(BrimeRiaCommandCodes.FlashLed)
        {
        }
    }
}
