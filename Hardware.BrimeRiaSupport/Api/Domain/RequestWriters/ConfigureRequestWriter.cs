/*
 * Writes configure requests. It checks that the payload is set, logs the command code, and hands
 * the unchanged request to the pipe, which builds the packet.
 */
namespace Hardware.BrimeRiaSupport.Api.Domain.RequestWriters
{
    using Hardware.BrimeRiaSupport.Api.Contracts;
    using Hardware.BrimeRiaSupport.Api.Models.Requests;
    using Hardware.BrimeRiaSupport.Helpers;

    public class ConfigureRequestWriter : BaseRequestWriter<ConfigureRequest>
    {
        public ConfigureRequestWriter(IBrimeRiaLogger logger, IBrimeRiaPipe pipe) : base(logger, pipe)
        {
        }

        public override void Write(IBrimeRiaRequest request)
        {
            // The cast throws InvalidCastException for any other request type.
            ConfigureRequest castRequest = (ConfigureRequest)request;
            Throw.IfArgNull(() => castRequest.Payload);

            this.Logger.Trace($"Serializing request...");

            // packetString only feeds the log line; the pipe writes the request itself, not this
            // string.
            var packetString = string.Format("{0},{1}", request.Code, castRequest.Payload);

            this.Logger.Debug($"Writing request [{packetString}] to pipe...");
            this.Pipe.Write(request);
        }
    }
}
