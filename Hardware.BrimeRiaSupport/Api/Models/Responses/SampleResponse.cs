using System;
using System.Collections.Generic;
using Hardware.BrimeRiaSupport.Api.Contracts;
using Brimeria.Contracts.Enums;

namespace Hardware.BrimeRiaSupport.Api.Models.Responses
{
    /// <summary>
    ///     Object defining the measurements acquired by the brimeria device at the time of sample request
    /// </summary>
    public class SampleResponse : BaseResponse
    {
        /// <summary>
        ///     Holds the converted readings from the device to the sense datatypes
        /// </summary>
        public List<SampleReading> Readings { get; } 

        /// <param name="statusResponse">Object for determining communication and execution result</param>
        public SampleResponse(BrimeriaStatusResponse statusResponse) : base(statusResponse)
        {
            // Starts with an empty list so callers can enumerate Readings without a null check.
            Readings = new List<SampleReading>();
        }

        /// <param name="statusResponse">Object for determining communication and execution result</param>
        /// <param name="readings">List of sample readings from device</param>
        public SampleResponse(BrimeriaStatusResponse statusResponse, List<SampleReading> readings) : this(statusResponse)
        {
            // Replaces the empty list from the chained constructor; a null passed here leaves
            // Readings null.
            Readings = readings;
        }


        /// <summary>
        /// The parameterless path sets no status but still guarantees a non-null, empty Readings.
        /// </summary>
        public SampleResponse()
        {
            Readings = new List<SampleReading>();
        }
    }
}
