/*
 * Sends a configure request through the shared open-write-read-close path, but turns a
 * TimeoutException into a NO_ERROR BasicResponse instead of passing it to the caller. Any other
 * exception still propagates, after the base has logged it and closed the pipe.
 */
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Models.Requests;
using Hardware.BrimeRiaSupport.Api.Models.Responses;
using System;

namespace Hardware.BrimeRiaSupport.Api.Domain.RequestHandlers
{
    public class ConfigureRequestHandler : BasicRequestHandler<ConfigureRequest, BasicResponse>
    {
        public ConfigureRequestHandler(IBrimeRiaLogger logger, IBrimeRiaPipe pipe,
            IBrimeRiaRequestWriter<ConfigureRequest> writer,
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
                // By now the base has logged the timeout as an error and closed the pipe. The
                // returned status has no error or alert bit and a zero code.
                return new BasicResponse(new BrimeriaStatusResponse(BrimeRiaStatusCodes.NO_ERROR));
            }
        }
    }
}
