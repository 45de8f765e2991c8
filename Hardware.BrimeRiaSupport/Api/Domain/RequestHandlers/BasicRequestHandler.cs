/*
 * Runs one request in a fixed order: open the pipe, write the request with the injected writer,
 * then return whatever the injected reader builds from the reply. TryClose sits in finally, so the
 * pipe is closed in every outcome. An exception is logged with the concrete handler's type name
 * and rethrown. Subclasses that handle errors differently override ProcessRequest and wrap this
 * call.
 */
using Hardware.BrimeRiaSupport.Api.Contracts;
using System;

namespace Hardware.BrimeRiaSupport.Api.Domain.RequestHandlers
{
    public class BasicRequestHandler<TRequest, TResponse> : BaseRequestHandler
        where TRequest : IBrimeRiaRequest
        where TResponse : class, IBrimeRiaResponse
    {
        public BasicRequestHandler(IBrimeRiaLogger logger, IBrimeRiaPipe pipe,
            IBrimeRiaRequestWriter<TRequest> writer,
            IBrimeRiaResponseReader<TResponse> reader, bool useLongTimeout = false) :
            base(logger, pipe, writer, reader, useLongTimeout)
        {
        }

        public override IBrimeRiaResponse ProcessRequest(IBrimeRiaRequest request)
        {
            try
            {
                Logger.Debug("Opening pipe...");
                // ResetRequestHandler is the only shown subclass that passes true here.
                Pipe.TryOpen(UseLongTimeout);

                Logger.Trace("Starting write...");
                Writer.Write(request);

                Logger.Trace("Write successful, reading...");
                // The reader also gets the request, so it can parse the reply according to the
                // command that was sent. The pipe stays open until this read returns.
                return Reader.Read(request);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "There was a problem processing the request in [{0}]", GetType().Name);
                // A bare throw keeps the original stack trace, and the finally below still closes
                // the pipe.
                throw;
            }
            finally
            {
                Logger.Debug("Closing pipe...");
                Pipe.TryClose();
            }
        }
    }
}
