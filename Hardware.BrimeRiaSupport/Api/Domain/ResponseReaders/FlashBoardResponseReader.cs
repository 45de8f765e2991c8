/*
 * Reader for board-flashing responses: Read ignores the request and returns the packets and status
 * that ReadBase collects as a FlashBoardResponse, without parsing the payload.
 */
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Models.Responses;
using JetBrains.Annotations;

namespace Hardware.BrimeRiaSupport.Api.Domain.ResponseReaders
{
    public class FlashBoardResponseReader : BaseResponseReader<FlashBoardResponse>
    {
        public FlashBoardResponseReader([NotNull] IBrimeRiaLogger logger, [NotNull] IBrimeRiaResponseParser parser, [NotNull] IBrimeRiaPipe pipe)
            : base(logger, parser, pipe)
        {
        }

        public override IBrimeRiaResponse Read(IBrimeRiaRequest request = null)
        {
            return ReadBase();
        }
    }
}
