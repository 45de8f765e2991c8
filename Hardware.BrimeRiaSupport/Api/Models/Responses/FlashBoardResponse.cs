using System.Linq;

namespace Hardware.BrimeRiaSupport.Api.Models.Responses
{
    /// <summary>
    ///     Holds the response from the Flash Request operation. 
    /// </summary>
    public class FlashBoardResponse : BaseResponse
    {
        /// <summary>
        ///     Overloaded constructor
        /// </summary>
        public FlashBoardResponse()
        { }
    }
}
