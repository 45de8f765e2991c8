using Hardware.BrimeRiaSupport.Api.Contracts;

namespace Hardware.BrimeRiaSupport.Api.Models.Requests
{
    /// <summary>
    /// Flashing Send Header To Board Request.
    /// </summary>
    public class FlashingSendHeaderRequest : BaseRequest
    {
        /// <summary>
        /// Code "t" with a null payload, so the pipe sends one header-only packet.
        /// </summary>
        public FlashingSendHeaderRequest(): base(BrimeRiaCommandCodes.FlashingSendHeader)
        {
        }
    }
}
