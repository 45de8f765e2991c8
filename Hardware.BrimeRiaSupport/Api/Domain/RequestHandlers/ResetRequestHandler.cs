/*
 * Sends a reset through the shared request path with the long pipe timeout; no other shown handler
 * asks for it. FlashBoardHandler runs it to finish a flash.
 */
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Models.Requests;
using Hardware.BrimeRiaSupport.Api.Models.Responses;

namespace Hardware.BrimeRiaSupport.Api.Domain.RequestHandlers
{
    public class ResetRequestHandler : BasicRequestHandler<ResetRequest, BasicResponse>
    {
        public ResetRequestHandler(IBrimeRiaLogger logger, IBrimeRiaPipe pipe,
            IBrimeRiaRequestWriter<ResetRequest> writer, IBrimeRiaResponseReader<BasicResponse> reader)
            : base(logger, pipe, writer, reader, true)
        {
        }
    }
}
