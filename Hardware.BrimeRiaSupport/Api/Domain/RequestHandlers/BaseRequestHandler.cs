/*
 * Stores the four collaborators every request handler uses, passing each through Throw.IfArgNull
 * before keeping it. Writer and reader are held through their nongeneric interfaces, and
 * subclasses choose typed versions in their constructors. ProcessRequest is left abstract, and
 * UseLongTimeout is a flag that subclasses pass to Pipe.TryOpen.
 */
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Helpers;

namespace Hardware.BrimeRiaSupport.Api.Domain.RequestHandlers
{
    public abstract class BaseRequestHandler : IBrimeRiaRequestHandler
    {
        protected BaseRequestHandler(IBrimeRiaLogger logger, IBrimeRiaPipe pipe, IBrimeRiaRequestWriter writer, IBrimeRiaResponseReader reader, bool useLongTimeout = false)
        {
            Throw.IfArgNull(() => logger);
            Throw.IfArgNull(() => pipe);
            Throw.IfArgNull(() => writer);
            Throw.IfArgNull(() => reader);
            Logger = logger;
            Pipe = pipe;
            Writer = writer;
            Reader = reader;
            UseLongTimeout = useLongTimeout;
        }

        protected IBrimeRiaRequestWriter Writer { get; }
        protected IBrimeRiaResponseReader Reader { get; }
        protected IBrimeRiaPipe Pipe { get; }
        protected IBrimeRiaLogger Logger { get; }
        /// <summary>
        /// Set once from the constructor argument, which defaults to false; only this class and its
        /// subclasses can change it.
        /// </summary>
        protected bool UseLongTimeout { get; set; }
        public abstract IBrimeRiaResponse ProcessRequest(IBrimeRiaRequest request);
    }
}
