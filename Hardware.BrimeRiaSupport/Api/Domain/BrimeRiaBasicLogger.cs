namespace Hardware.BrimeRiaSupport.Api.Domain
{
    using System;
    using Hardware.BrimeRiaSupport.Api.Contracts;

    /// <summary>
    /// Formats each message at or above the minimum level and hands it to a writer.
    /// </summary>
    /// <seealso cref="Hardware.BrimeRiaSupport.Api.Contracts.IBrimeRiaLogger" />
    public class BrimeRiaBasicLogger : IBrimeRiaLogger
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BrimeRiaBasicLogger" /> class.
        /// </summary>
        /// <param name="minimumLogLevel">Messages below this level are dropped.</param>
        /// <param name="writeTo">Receives each level and formatted message; null writes nothing.</param>
        public BrimeRiaBasicLogger(LoggingLevels minimumLogLevel, Action<LoggingLevels, string> writeTo)
        {
            this.MinimumLogLevel = minimumLogLevel;
            this.DoLogging = writeTo;
        }

        /// <summary>
        /// Gets the lowest level that is written.
        /// </summary>
        public LoggingLevels MinimumLogLevel { get; }

        /// <summary>
        /// Gets or sets the writer; a derived logger may replace it.
        /// </summary>
        protected Action<LoggingLevels, string> DoLogging { get; set; }

        void IBrimeRiaLogger.Trace(string message, params object[] args) => this.Log(LoggingLevels.Trace, null, message, args);

        void IBrimeRiaLogger.Debug(string message, params object[] args) => this.Log(LoggingLevels.Debug, null, message, args);

        void IBrimeRiaLogger.Info(string message, params object[] args) => this.Log(LoggingLevels.Info, null, message, args);

        void IBrimeRiaLogger.Warn(string message, params object[] args) => this.Log(LoggingLevels.Warn, null, message, args);

        void IBrimeRiaLogger.Error(Exception e, string message, params object[] args) => this.Log(LoggingLevels.Error, e, message, args);

        void IBrimeRiaLogger.Error(string message, params object[] args) => this.Log(LoggingLevels.Error, null, message, args);

        void IBrimeRiaLogger.Fatal(Exception e, string message, params object[] args) => this.Log(LoggingLevels.Fatal, e, message, args);

        void IBrimeRiaLogger.Fatal(string message, params object[] args) => this.Log(LoggingLevels.Fatal, null, message, args);

        /// <summary>
        /// The message is formatted only when args are given, so braces in a plain message stay as
        /// written.
        /// </summary>
        private void Log(LoggingLevels level, Exception exception, string message, object[] args)
        {
            if (level < this.MinimumLogLevel || this.DoLogging == null)
            {
                return;
            }

            var text = args != null && args.Length > 0 ? string.Format(message, args) : message;
            if (exception != null)
            {
                text += Environment.NewLine + exception;
            }

            this.DoLogging(level, text);
        }
    }
}
