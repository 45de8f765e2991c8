/*
 * Writes sample requests. It rejects null and non-SampleRequest arguments, logs the command code,
 * and passes the request unchanged to the pipe, which frames it with its payload.
 */
namespace Hardware.BrimeRiaSupport.Api.Domain.RequestWriters
{
    using System;
    using Hardware.BrimeRiaSupport.Api.Contracts;
    using Hardware.BrimeRiaSupport.Api.Models.Requests;
    using Hardware.BrimeRiaSupport.Helpers;

    public class SampleRequestWriter : BaseRequestWriter<SampleRequest>
    {
        public SampleRequestWriter(IBrimeRiaLogger logger, IBrimeRiaPipe pipe) : base(logger, pipe)
        {
        }

        public override void Write(IBrimeRiaRequest request)
        {
            Throw.IfArgNull(() => request);

            // A wrong type fails here with ArgumentException instead of later.
            if (!(request is SampleRequest))
            {
                throw new ArgumentException("Argument request is not of type [SampleRequest]");
            }

            this.Logger.Trace($"Serializing request...");

            // Only the code is logged; the sample count travels in Payload.
            var packetString = $"{request.Code}";

            this.Logger.Debug($"Writing request [{packetString}] to pipe...");
            this.Pipe.Write(request);
        }
    }
}
