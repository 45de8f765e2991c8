/*
 * Reads the response to a halt request, discarding every response whose first packet carries
 * another command code, such as sample frames still arriving from the stream. With no timeout
 * here, it keeps reading until a halt acknowledgement arrives.
 */
using System.Linq;
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Models.Responses;
using JetBrains.Annotations;

namespace Hardware.BrimeRiaSupport.Api.Domain.ResponseReaders
{
    public class HaltDataStreamResponseReader : BaseResponseReader<BasicResponse>
    {
        public HaltDataStreamResponseReader([NotNull] IBrimeRiaLogger logger, [NotNull] IBrimeRiaResponseParser parser, [NotNull] IBrimeRiaPipe pipe)
            : base(logger, parser, pipe)
        {
        }

        public override IBrimeRiaResponse Read(IBrimeRiaRequest request = null)
        {
            IBrimeRiaResponse response = null;

            do
            {
                response = ReadBase();
            } while (response.Packets.First().CommandCode != BrimeRiaCommandCodes.HaltDataStream);
            return response;
        }
    }
}
