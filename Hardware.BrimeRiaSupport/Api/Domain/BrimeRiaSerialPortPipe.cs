namespace Hardware.BrimeRiaSupport.Api.Domain
{
    using System;
    using System.Diagnostics;
    using System.IO.Ports;
    using System.Linq;
    using System.Threading;
    using Hardware.BrimeRiaSupport.Api.Contracts;
    using Hardware.BrimeRiaSupport.Api.Models;
    using Hardware.BrimeRiaSupport.Helpers;

    /// <summary>
    /// Virtual serial byte data data stream interface to a BrimeRia Hardware device.
    /// </summary>
    public class BrimeRiaSerialPortPipe : IBrimeRiaPipe
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BrimeRiaSerialPortPipe" /> class.
        /// </summary>
        public BrimeRiaSerialPortPipe(IBrimeRiaLogger logger,
            SerialPort port,
            BrimeRiaPipeSettings settings = null)
        {
            // Settings may be null. Then the port keeps its own timeouts, and opening and closing
            // are handled by this pipe.
            Throw.IfArgNull(() => logger);
            Throw.IfArgNull(() => port);

            this.Logger = logger;
            this.Port = port;
            this.Settings = settings;
        }

        /// <summary>
        /// Gets the pipe settings.
        /// </summary>
        /// <value>
        /// The settings.
        /// </value>
        public BrimeRiaPipeSettings Settings { get; }

        /// <summary>
        /// Gets the logger.
        /// </summary>
        protected IBrimeRiaLogger Logger { get; }

        /// <summary>
        /// Gets the serial port.
        /// </summary>
        public SerialPort Port { get; }

        /// <summary>
        /// Writes the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <exception cref="System.InvalidOperationException">
        /// </exception>
        public void Write(IBrimeRiaRequest request)
        {
            Throw.IfArgNull(() => request);

            this.CheckIfOpen();

            // A null payload counts as zero bytes, and the do-while still sends one header-only
            // packet.
            var bytesToWrite = request.Payload != null ? request.Payload.Length : 0;
            var currentPayloadIndex = 0;

            int coreOverhead = BrimeriaDataPackageConfiguration.HeaderLength + BrimeriaDataPackageConfiguration.FooterLength;
            int defaultPacketSize = coreOverhead + BrimeriaDataPackageConfiguration.EncoderByteLength;
            // Caps the payload per packet so that the length byte (overhead plus payload) stays
            // below 256 once the encoder byte is counted.
            int payloadMaxLength = 256 - defaultPacketSize;

            do
            {
                // Header with COB Encoding Count byte prefix
                var dataLengthCountByte = (byte)(coreOverhead + (bytesToWrite < payloadMaxLength ? bytesToWrite : payloadMaxLength));
                // Only the first byte of the code is sent; an empty code throws here.
                var commandCode = request.Code.ToExtendedAsciiBytes().First();
                // Counts the packets still to come after this one, so it ends on 0: a payload of
                // 2.5 times the cap gives indexes 2, 1, 0, and of exactly twice the cap 1, 0.
                var packetIndex = (byte)(bytesToWrite == 0 ? 0 : (bytesToWrite - 1) / payloadMaxLength);
                // Set to 0 for every packet of the request.
                var packetCountByte = (byte)0x00;

                var payloadData = new byte[0];
                byte[] header = null;
                if (bytesToWrite == 0)
                {
                    header = new byte[] { dataLengthCountByte, packetCountByte, commandCode, packetIndex };
                }
                else
                {
                    var remainder = bytesToWrite > payloadMaxLength ? payloadMaxLength : bytesToWrite;
                    payloadData = new byte[remainder];

                    bytesToWrite = bytesToWrite - remainder;

                    // Copy dataPayload into data bytes
                    Array.Copy(request.Payload, currentPayloadIndex, payloadData, 0, remainder);
                    currentPayloadIndex += remainder;

                    // Header fields followed by this packet's payload; the checksum covers both.
                    header = new byte[remainder + BrimeriaDataPackageConfiguration.HeaderLength];
                    header[0] = dataLengthCountByte;
                    header[1] = packetCountByte;
                    header[2] = commandCode;
                    header[3] = packetIndex;
                    Array.Copy(payloadData, 0, header, BrimeriaDataPackageConfiguration.HeaderLength, remainder);
                }

                // Calculate checksum bytes
                // Append to data package
                var checkSum = Crc16Algorithm.ComputeChecksumBytes(header);

                this.Logger.Trace("Writing data to serial port [{0}]...", this.Port.PortName);

                // The termination bytes after the checksum are left at 0.
                var dataPackage = new byte[header.Length + checkSum.Length + BrimeriaDataPackageConfiguration.TerminationCharactersLength];

                header.CopyTo(dataPackage, 0);
                checkSum.CopyTo(dataPackage, header.Length);

                // Encode to COB encoding
                var encodedPackage = COBEncoder.EncodeToCOB(dataPackage);

                this.Logger.Trace("Writing (bytes): {{ {0} }}", string.Join(", ", encodedPackage.Select(d => d.ToString("X2")).ToArray()));
                // The checksum was computed over the bytes before encoding. Each packet is written
                // as one encoded block.
                this.Port.Write(encodedPackage, 0, encodedPackage.Length);

                // Leaves a short gap between the packets of a multi-packet request; Sleep(1) often
                // waits longer, depending on the system timer.
                Thread.Sleep(1);
            }
            while (bytesToWrite > 0);
        }

        /// <summary>
        /// Reads the specified number of bytes from the pipe.
        /// </summary>
        /// <param name="count">The count.</param>
        /// <exception cref="System.InvalidOperationException"></exception>
        /// <exception cref="ArgumentOutOfRangeException">count - [count] must be greater than 0.</exception>
        public byte[] Read(int count)
        {
            // A count below 1 throws before the port is touched.
            Throw.IfArg(() => count, c => c < 1, "[count] must be greater than 0.");

            this.CheckIfOpen();

            this.Logger.Trace("Reading [{1}] bytes from serial port [{0}]...", this.Port.PortName, count);
            var readBytes = new byte[count];

            // Reads until count bytes have come, each read blocking up to the port's ReadTimeout; a
            // timeout throws TimeoutException.
            for (int read = 0; read < count;)
            {
                read += this.Port.Read(readBytes, read, count - read);
            }

            return readBytes;
        }

        /// <summary>
        /// Reads from the pipe until the specified value termination is encountered.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <exception cref="System.InvalidOperationException"></exception>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public byte[] ReadTo(byte[] value)
        {
            Throw.IfArgNullOrEmpty(() => value);

            this.CheckIfOpen();
            this.Logger.Trace("Reading until termination characters encountered from serial port [{0}]...", this.Port.PortName);

            // Blocks until the terminator arrives or ReadTimeout expires.
            var stringValue = Port.ReadTo(value.ToExtendedAsciiString());
            var result = stringValue.ToExtendedAsciiBytes();
            
            // Put back termination bytes (Serial.ReadTo removes them)
            var bytesWithTerm = new byte[result.Length + 1];
            System.Array.Copy(result, bytesWithTerm, result.Length);
            // Appends one DataTerminationValue byte, so the result is one byte longer than the
            // text read.
            bytesWithTerm[result.Length] = BrimeriaDataPackageConfiguration.DataTerminationValue;
            return bytesWithTerm;
        }

        /// <summary>
        /// Tries to open the underlying communication channel.
        /// </summary>
        public void TryOpen(bool useLongTimeout = false)
        {
            // An externally managed connection is left to its owner. An already open port keeps
            // its current timeouts, because they are set only here before opening.
            if ((this.Settings != null && this.Settings.ConnectionExternallyManaged) || this.Port.IsOpen)
            {
                return;
            }

            if (this.Settings != null)
            {
                if (useLongTimeout)
                {
                    // A long timeout of zero or less falls back to the normal timeout.
                    this.Port.WriteTimeout = this.Settings.LongWriteTimeout > 0 ? this.Settings.LongWriteTimeout : this.Settings.WriteTimeout;
                    this.Port.ReadTimeout = this.Settings.LongReadTimeout > 0 ? this.Settings.LongReadTimeout : this.Settings.ReadTimeout;
                }
                else
                {
                    this.Port.WriteTimeout = this.Settings.WriteTimeout;
                    this.Port.ReadTimeout = this.Settings.ReadTimeout;
                }
            }

            // Timeouts must be set before Open. Open throws if the port is missing or already in
            // use.
            this.Port.Open();
        }

        /// <summary>
        /// Tries to close the underlying communication channel.
        /// </summary>
        public void TryClose()
        {
            // Like TryOpen, leaves an externally managed or already closed port alone.
            if ((this.Settings != null && this.Settings.ConnectionExternallyManaged) || !this.Port.IsOpen)
            {
                return;
            }

            this.Port.Close();
        }

        /// <summary>
        /// Write and both reads call this first, so using the pipe before TryOpen throws
        /// InvalidOperationException.
        /// </summary>
        private void CheckIfOpen()
        {
            if (!this.Port.IsOpen)
            {
                throw new InvalidOperationException($"Pipe [{this.GetType().Name}] has not been opened");
            }
        }
    }
}
