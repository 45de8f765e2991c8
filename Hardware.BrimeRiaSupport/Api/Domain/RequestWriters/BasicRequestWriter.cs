/*
 * Writer that hands any request of the expected type straight to the pipe, logging its code first.
 */
using System;
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Models.Requests;
using Hardware.BrimeRiaSupport.Helpers;
using Newtonsoft.Json;

namespace Hardware.BrimeRiaSupport.Api.Domain.RequestWriters
{
    public class BasicRequestWriter<TRequest> : BaseRequestWriter<TRequest>
        where TRequest : class, IBrimeRiaRequest
    {
        public BasicRequestWriter(IBrimeRiaLogger logger, IBrimeRiaPipe pipe)
            : base(logger, pipe)
        {
        }

        public override void Write(IBrimeRiaRequest request)
        {
            Throw.IfArgNull(() => request);

            // A request that is not a TRequest throws ArgumentException naming TRequest, before
            // anything is logged or written.
            if (request is TRequest == false)
            {
                throw new ArgumentException("Argument request is not of type [" + typeof(TRequest).Name + "]");
            }

            Logger.Trace("Serializing request...");
            // The code only feeds the debug log line; the pipe receives the request object itself.
            string serializedRequest = request.Code;
            Logger.Debug("Writing request [" + serializedRequest + "] to pipe...");
            Pipe.Write(request);
        }
    }
}
