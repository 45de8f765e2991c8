/*
 * Halts a running data stream through the shared open-write-read-close path, but returns a
 * NO_ERROR BasicResponse when the read times out. Other exceptions still propagate after the base
 * has logged them and closed the pipe.
 */
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Models.Requests;
using Hardware.BrimeRiaSupport.Api.Models.Responses;
using System;

namespace Hardware.BrimeRiaSupport.Api.Domain.RequestHandlers
{
    public class HaltDataStreamRequestHandler : BasicRequestHandler<HaltDataStreamRequest, BasicResponse>
    {
        public HaltDataStreamRequestHandler(IBrimeRiaLogger logger, IBrimeRiaPipe pipe,
            IBrimeRiaRequestWriter<HaltDataStreamRequest> writer,
            IBrimeRiaResponseReader<BasicResponse> reader)
            : base(logger, pipe, writer, reader)
        {
        }

        public override IBrimeRiaResponse ProcessRequest(IBrimeRiaRequest request)
        {
            try
            {
                return base.ProcessRequest(request);
            }
            catch (TimeoutException)
            {
                // FlashBoardHandler relies on this: when it halts a stream before flashing, a
                // device that never replies does not abort the flash. The base has already logged
                // the timeout and closed the pipe.
                return new BasicResponse(new BrimeriaStatusResponse(BrimeRiaStatusCodes.NO_ERROR));
            }
        }
    }
}
