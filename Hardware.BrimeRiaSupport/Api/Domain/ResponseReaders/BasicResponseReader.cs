/*
 * Reader for responses that need no payload parsing: Read ignores the request and returns the
 * packets and first-packet status that ReadBase collects, as a BasicResponse.
 */
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Models.Responses;
using JetBrains.Annotations;

namespace Hardware.BrimeRiaSupport.Api.Domain.ResponseReaders
{
    public class BasicResponseReader : BaseResponseReader<BasicResponse>
    {
        public BasicResponseReader([NotNull] IBrimeRiaLogger logger, [NotNull] IBrimeRiaResponseParser parser, [NotNull] IBrimeRiaPipe pipe)
            : base(logger, parser, pipe)
        {
        }

        public override IBrimeRiaResponse Read(IBrimeRiaRequest request = null)
        {
            return ReadBase();
        }


    }
}
