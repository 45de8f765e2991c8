/*
 * Request with the update command code and no payload, so the pipe writes a header-only packet.
 */
using Hardware.BrimeRiaSupport.Api.Contracts;

namespace Hardware.BrimeRiaSupport.Api.Models.Requests
{
    /// <summary>
    /// Update Request.
    /// </summary>
    public class UpdateRequest : BaseRequest
    {
        public UpdateRequest() : base(BrimeRiaCommandCodes.Update) { }
    }
}
