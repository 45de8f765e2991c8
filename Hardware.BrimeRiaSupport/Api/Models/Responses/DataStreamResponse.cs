using Hardware.BrimeRiaSupport.Api.Contracts;

namespace Hardware.BrimeRiaSupport.Api.Models.Responses
{
    /// <summary>
    ///     Holds the response from the Data Stream request operation. 
    /// </summary>
    public class DataStreamResponse : BaseResponse
    {

        /// <summary>
        ///     Overloaded constructor
        /// </summary>
        /// <param name="statusResponse">Object for determining communication and execution result</param>
        public DataStreamResponse(BrimeriaStatusResponse statusResponse) : base(statusResponse)
        {
             
        }

        /// <summary>
        ///     Overloaded constructor
        /// </summary>
        public DataStreamResponse()
        { }
    }
}
