/*
 * Takes a sample through the inherited open-write-read-close sequence. Writer and reader are typed
 * to SampleRequest and SampleResponse.
 */
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Models.Requests;
using Hardware.BrimeRiaSupport.Api.Models.Responses;

namespace Hardware.BrimeRiaSupport.Api.Domain.RequestHandlers
{
    public class SampleRequestHandler : BasicRequestHandler<SampleRequest, SampleResponse>
    {
        public SampleRequestHandler(IBrimeRiaLogger logger, IBrimeRiaPipe pipe,
            IBrimeRiaRequestWriter<SampleRequest> writer,
            IBrimeRiaResponseReader<SampleResponse> reader)
            : base(logger, pipe, writer, reader)
        {
        }
    }
}
