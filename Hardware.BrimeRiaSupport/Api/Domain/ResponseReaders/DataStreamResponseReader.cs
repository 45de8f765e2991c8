/*
 * Reader for data-stream responses. Read logs a warning that it is not implemented, then still
 * returns ReadBase's packets and first-packet status as a DataStreamResponse.
 */
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Models.Responses;
using JetBrains.Annotations;

namespace Hardware.BrimeRiaSupport.Api.Domain.ResponseReaders
{
    public class DataStreamResponseReader : BaseResponseReader<DataStreamResponse>
    {
        public DataStreamResponseReader(
            [NotNull] IBrimeRiaLogger logger, 
            [NotNull] IBrimeRiaResponseParser parser, 
            [NotNull] IBrimeRiaPipe pipe)
            : base(logger, parser, pipe)
        {
        }

        public override IBrimeRiaResponse Read(IBrimeRiaRequest request = null)
        {
            Logger.Warn(this.GetType().Name + ".Read not implemented!");
            return ReadBase();
        }
    }
}
