/*
 * Base for typed request writers. It holds the logger and the pipe, both passed through the null
 * guard at construction. Write is left to subclasses, which receive the untyped request and must
 * check its type themselves.
 */
using System;
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Models.Requests;
using Hardware.BrimeRiaSupport.Helpers;
using JetBrains.Annotations;

namespace Hardware.BrimeRiaSupport.Api.Domain.RequestWriters
{
    public abstract class BaseRequestWriter<TRequest> : IBrimeRiaRequestWriter<TRequest>
        where TRequest : class, IBrimeRiaRequest
    {
        protected BaseRequestWriter([NotNull] IBrimeRiaLogger logger, [NotNull] IBrimeRiaPipe pipe)
        {
            Throw.IfArgNull(() => logger);
            Throw.IfArgNull(() => pipe);

            Logger = logger;
            Pipe = pipe;
        }

        public IBrimeRiaPipe Pipe { get; }

        protected IBrimeRiaLogger Logger { get; }

        public abstract void Write(IBrimeRiaRequest request);

        /// <summary>
        /// Makes the text end with the terminator taken from the package configuration's
        /// termination byte. "ABC" gains one terminator, while text that already ends in it comes
        /// back unchanged; input first passes the null-or-whitespace guard.
        /// </summary>
        protected string NormalizeSerializedRequest(string serializedRequest)
        {
            Throw.IfArgNullOrWhitespace(() => serializedRequest);

            // check to see if we have the termination character
            char terminationChar = Convert.ToChar(BrimeriaDataPackageConfiguration.DataTerminationValue);

            if (serializedRequest[serializedRequest.Length - 1] != terminationChar)
            {
                // add termination character at the the end
                serializedRequest += terminationChar;
            }

            return serializedRequest;
        }
    }
}
