namespace Hardware.BrimeRiaSupport.Api.Models.Responses
{
    using System.Collections.Generic;
    using Hardware.BrimeRiaSupport.Api.Contracts;

    /// <summary>
    /// Base BrimeRia Response with default implementations.
    /// </summary>
    public abstract class BaseResponse : IBrimeRiaResponse
    {
        /// <summary>
        /// Gets the packets.
        /// </summary>
        public List<Packet> Packets { get; private set; } = new List<Packet>();

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseResponse"/> class.
        /// </summary>
        /// <param name="statusResponse">The status response.</param>
        public BaseResponse(BrimeriaStatusResponse statusResponse)
        {
            // Stores the status as given; a null status stays null here.
            this.StatusResponse = statusResponse;
        }

        /// <summary>
        /// The parameterless form builds a status from byte 0, so StatusResponse is not null unless
        /// a caller later sets it to null.
        /// </summary>
        public BaseResponse() : this(new BrimeriaStatusResponse((byte)0))
        {
        }

        /// <summary>
        /// Gets the BrimeRia status response.
        /// </summary>
        public virtual BrimeriaStatusResponse StatusResponse { get; set; }
    }
}
