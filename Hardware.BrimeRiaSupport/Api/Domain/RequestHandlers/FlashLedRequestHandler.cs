/*
 * Sends the LED flash command through the inherited open-write-read-close sequence, with writer
 * and reader typed to FlashLedRequest and BasicResponse.
 */
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Models.Requests;
using Hardware.BrimeRiaSupport.Api.Models.Responses;

namespace Hardware.BrimeRiaSupport.Api.Domain.RequestHandlers
{
    public class FlashLedRequestHandler : BasicRequestHandler<FlashLedRequest, BasicResponse>
    {
        public FlashLedRequestHandler(IBrimeRiaLogger logger, IBrimeRiaPipe pipe, IBrimeRiaRequestWriter<FlashLedRequest> writer, IBrimeRiaResponseReader<BasicResponse> reader) : base(logger, pipe, writer, reader)
        {
        }
    }
}
