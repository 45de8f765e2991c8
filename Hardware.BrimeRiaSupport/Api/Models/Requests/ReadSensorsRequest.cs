/*
 * Request that carries only the read sensors command code, so the pipe frames it as a header-only
 * packet.
 */
using Hardware.BrimeRiaSupport.Api.Contracts;

namespace Hardware.BrimeRiaSupport.Api.Models.Requests
{
    /// <summary>
    /// Read sensors request.
    /// </summary>
    public class ReadSensorsRequest : BaseRequest
    {
        public ReadSensorsRequest() : base(BrimeRiaCommandCodes.ReadSensors)
        {
        }
    }
}
