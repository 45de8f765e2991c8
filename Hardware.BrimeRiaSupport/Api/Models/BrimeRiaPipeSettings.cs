using Hardware.BrimeRiaSupport.Api.Domain;

namespace Hardware.BrimeRiaSupport.Api.Models
{
    /// <summary>
    ///     The <see cref="BrimeRiaPipeSettings"/> is a settings class to be used to configure a <see cref="BrimeRiaSerialPortPipe "/>
    ///     that's to be then used with the <see cref="BrimeRiaApiProvider"/>.
    /// </summary>
    public class BrimeRiaPipeSettings
    {
        /// <summary>
        ///     Gets or sets a value for how long to wait, in milliseconds, to write to the serial port. 
        /// </summary>
        public int WriteTimeout { get; set; }

        /// <summary>
        ///     Gets or sets a value for how long to wait, in milliseconds, to write a long pattern to the serial port.
        /// </summary>
        /// <remarks>This is used during operation such as flash and reset where the number of bytes to be written is long.</remarks>
        public int LongWriteTimeout { get; set; }

        /// <summary>
        ///     Gets or sets a value for how long to wait, in milliseconds, to read from the serial port.
        /// </summary>
        public int ReadTimeout { get; set; }

        /// <summary>
        ///     Gets or sets a value for how long to wait, in milliseconds, to read a long pattern from the serial port.
        /// </summary>
        /// <remarks>This is used during operation such as flash where the response takes a longer amount of time to 
        /// receive from the board.</remarks>
        public int LongReadTimeout { get; set; }
        
        /// <summary>
        ///     Gets or sets a value indicating is True if the connection of M3W and pipe gets managed exteranlly. In that case, the Api will not perform any connect and disconnect when it starts and stops.
        /// </summary>
        public bool ConnectionExternallyManaged { get; set; }

    }
}
