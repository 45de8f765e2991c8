/*
 * Reads the response to a sensor query. On NO_ERROR, the first packet's payload is split into
 * segments that become the sensor list; otherwise only the board's status is kept.
 */
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Models.Responses;
using JetBrains.Annotations;

namespace Hardware.BrimeRiaSupport.Api.Domain.ResponseReaders
{
    public class ReadSensorsResponseReader : BaseResponseReader<ReadSensorsResponse>
    {
        public ReadSensorsResponseReader([NotNull] IBrimeRiaLogger logger, [NotNull] IBrimeRiaResponseParser parser, [NotNull] IBrimeRiaPipe pipe)
            : base(logger, parser, pipe)
        {
        }

        public override IBrimeRiaResponse Read(IBrimeRiaRequest request = null)
        {
            var response = ReadBase();

            IBrimeRiaResponse readSensorsResponse;

            if (response.StatusResponse.StatusCode == BrimeRiaStatusCodes.NO_ERROR)
            {
                //    CODE:U:03:USDDLLDLDIAD
                var sensors = Parser.ParseSegments(response.Packets[0].Payload);
                readSensorsResponse = new ReadSensorsResponse(sensors);
            }
            else
            {
                // On a non-OK status the sensors response carries only the board's status.
                readSensorsResponse = new ReadSensorsResponse(response.StatusResponse);
            }

            Logger.Debug("Response deserialized.");

            return readSensorsResponse;
        }
    }
}
