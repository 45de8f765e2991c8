/*
 * Leveled logging contract that takes format strings with arguments. Error and Fatal also have
 * overloads taking an exception; BasicRequestHandler uses these with {0} placeholders.
 */
using System;

namespace Hardware.BrimeRiaSupport.Api.Contracts
{
    public interface IBrimeRiaLogger
    {
        void Trace(string message, params object[] args);
        void Debug(string message, params object[] args);
        void Info(string message, params object[] args);
        void Warn(string message, params object[] args);
        void Error(Exception e, string message, params object[] args);
        void Error(string message, params object[] args);
        void Fatal(Exception e, string message, params object[] args);
        void Fatal(string message, params object[] args);
    }
}
