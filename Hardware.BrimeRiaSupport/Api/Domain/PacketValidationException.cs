namespace Hardware.BrimeRiaSupport.Api.Domain
{
    using System;

    /// <summary>
    /// Thrown when any piece of packet data (ie. headers, payload, crc, etc) is invalid.
    /// </summary>
    /// <seealso cref="System.Exception" />
    public class PacketValidationException : Exception
    {
        /// <summary>
        /// This form carries only the default message; use the message overload to name the field
        /// that failed.
        /// </summary>
        public PacketValidationException()
        { }

        public PacketValidationException(string message) : base(message)
        { }
    }
}
