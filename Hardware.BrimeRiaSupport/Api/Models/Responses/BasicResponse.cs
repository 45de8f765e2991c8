namespace Hardware.BrimeRiaSupport.Api.Models.Responses
{
    using Hardware.BrimeRiaSupport.Api.Contracts;
    using Hardware.BrimeRiaSupport.Api.Domain;

    /// <summary>
    /// Basic BrimeRia Response.
    /// </summary>
    public class BasicResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BasicResponse"/> class.
        /// </summary>
        /// <param name="statusResponse">The status response.</param>
        public BasicResponse(BrimeriaStatusResponse statusResponse) : base(statusResponse)
        {
        }

        /// <summary>
        /// The status defaults to the one BaseResponse builds from byte 0.
        /// </summary>
        public BasicResponse() : base()
        {
        }
    }
}
