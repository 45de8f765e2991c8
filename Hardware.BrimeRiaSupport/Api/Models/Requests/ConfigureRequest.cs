/*
 * Configure request with caller-supplied payload bytes; ConfigHexString is a separate settable
 * string.
 */
using Hardware.BrimeRiaSupport.Api.Contracts;

namespace Hardware.BrimeRiaSupport.Api.Models.Requests
{
    public class ConfigureRequest : BaseRequest
    {
        public ConfigureRequest(byte[] payload) : base(BrimeRiaCommandCodes.Configure)
        {
            this.Payload = payload;
        }

        public string ConfigHexString { get; set; }
    }
}
