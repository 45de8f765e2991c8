/*
 * Payload-free request carrying the halt data stream command code, created by the provider when
 * needed.
 */
using Hardware.BrimeRiaSupport.Api.Contracts;

namespace Hardware.BrimeRiaSupport.Api.Models.Requests
{
    public class HaltDataStreamRequest : BaseRequest
    {
        public HaltDataStreamRequest() : base(BrimeRiaCommandCodes.HaltDataStream)
        {
        }
    }
}
