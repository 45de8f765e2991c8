/*
 * Payload-free data stream request whose parameterless constructor lets the API provider create it
 * through Activator.
 */
using Hardware.BrimeRiaSupport.Api.Contracts;

namespace Hardware.BrimeRiaSupport.Api.Models.Requests
{
    /// <summary>
    /// Data Stream Request.
    /// </summary>
    public class DataStreamRequest : BaseRequest
    {
        public DataStreamRequest() : base(BrimeRiaCommandCodes.DataStream)
        {
        }
    }
}
