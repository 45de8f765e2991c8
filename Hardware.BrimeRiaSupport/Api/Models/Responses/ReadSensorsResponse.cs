using System.Collections.Generic;
using Hardware.BrimeRiaSupport.Api.Contracts;

namespace Hardware.BrimeRiaSupport.Api.Models.Responses
{
    /// <summary>
    ///     Response object containing an enumerable list of detected attached sensors.
    /// </summary>
    public class ReadSensorsResponse : BaseResponse
    {
        /// <param name="statusResponse">Object for determining communication and execution result</param>
        public ReadSensorsResponse(BrimeriaStatusResponse statusResponse) : base(statusResponse)
        {
            Sensors = new List<string>();
        }

        /// <summary>
        /// Creates a new ADI Sense response.
        /// </summary>
        public ReadSensorsResponse()
        {
            Sensors = new List<string>();
        }


        /// <param name="sensors">Sensors represented as strings.</param>
        public ReadSensorsResponse(IEnumerable<string> sensors)
        {
            // Unlike the other constructors, this keeps the caller's sequence as given, so a null
            // leaves Sensors null.
            Sensors = sensors;
        }

        /// <summary>
        ///     Gets an enumerable list of sensors attached to the device.
        /// </summary>
        public IEnumerable<string> Sensors { get; }
    }
}
