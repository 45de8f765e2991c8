/*
 * Payload-free request with the reset command code, built through Activator by the provider.
 */
using Hardware.BrimeRiaSupport.Api.Contracts;

namespace Hardware.BrimeRiaSupport.Api.Models.Requests
{
    public class ResetRequest : BaseRequest
    {
        public ResetRequest() : base(BrimeRiaCommandCodes.Reset)
        {
        }
    }
}
