/*
 * Sends log messages to the debugger output as "Level: message" lines, and also forwards each one
 * to an optional extra callback.
 */
namespace Hardware.BrimeRiaSupport.Api.Domain
{
    using System.Diagnostics;
    using Hardware.BrimeRiaSupport.Api.Contracts;

    /// <summary>
    /// Outputs log messages to a Debug Session.
    /// </summary>
    /// <seealso cref="Hardware.BrimeRiaSupport.Api.Contracts.IBrimeRiaLogger" />
    public class BrimeRiaDebugLogger : BrimeRiaBasicLogger
    {
        public BrimeRiaDebugLogger(LoggingLevels minimumLogLevel = LoggingLevels.Trace, System.Action<LoggingLevels, string> alsoWriteTo = null) 
            : base(minimumLogLevel, null)
        {
            // Each message goes to Debug first, then to alsoWriteTo if one was given; a null
            // alsoWriteTo is skipped.
            this.DoLogging = (level, message) =>
            {
                this.LogToDebug(level, message);
                alsoWriteTo?.Invoke(level, message);
            };
        }

        private void LogToDebug(LoggingLevels logLevel, string message = null)
        {
            Debug.WriteLine($"{logLevel.ToString()}: {message}");
        }
    }
}
