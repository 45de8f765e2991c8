/*
 * Log severities in rising order. FlashBoardHandler passes Info to its console logger.
 */
namespace Hardware.BrimeRiaSupport.Api.Contracts
{
    public enum LoggingLevels
    {
        None,
        Trace,
        Debug,
        Info,
        Warn,
        Error,
        Fatal
    }
}
