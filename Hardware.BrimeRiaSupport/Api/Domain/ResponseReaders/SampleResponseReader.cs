/*
 * Reads one sample response and unpacks its packets into id-and-float readings, skipping the first
 * packet. A null request is rejected by the guard before anything is read.
 */
using System;
using System.Globalization;
using System.Linq;
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Models.Responses;
using Hardware.BrimeRiaSupport.Helpers;
using JetBrains.Annotations;

namespace Hardware.BrimeRiaSupport.Api.Domain.ResponseReaders
{
    public class SampleResponseReader : BaseResponseReader<SampleResponse>
    {
        public SampleResponseReader([NotNull] IBrimeRiaLogger logger, [NotNull] IBrimeRiaResponseParser parser, [NotNull] IBrimeRiaPipe pipe)
            : base(logger, parser, pipe)
        {
        }

        public override IBrimeRiaResponse Read(IBrimeRiaRequest request = null)
        {
            var response = new SampleResponse();
            Throw.IfArgNull(() => request);

            BaseResponse readBaseResponse = ReadBase();
            response.StatusResponse = readBaseResponse.StatusResponse;

            foreach (Packet packet in readBaseResponse.Packets.Skip(1)) // SKIP 1 BECAUSE 1st packet is a configuration flag in 0xB3 sample request
            {
                // Each packet's payload is cut into SampleReadingSize chunks. The first byte is
                // the reading id, and BitConverter reads a float in host byte order from the bytes
                // that follow.
                for (int i = 0; i < packet.Payload.Length; i = i + BrimeriaDataPackageConfiguration.SampleReadingSize)
                {
                    var sample = new byte[BrimeriaDataPackageConfiguration.SampleReadingSize];
                    Array.Copy(packet.Payload, i, sample, 0, BrimeriaDataPackageConfiguration.SampleReadingSize);
                    byte id = sample[0];
                    float value = BitConverter.ToSingle(sample.Skip(1).ToArray(), 0);
                    response.Readings.Add(new SampleReading(id, value));
                }
            }
            return response;
        }

        /// <summary>
        /// Turns eight hex digits into a float by treating them as the float's bytes in memory
        /// order. On a little-endian host, "0000803F" becomes 1.0, because the parsed uint's bytes
        /// are reversed before ToSingle. Other lengths throw FormatException.
        /// </summary>
        private float FromHexToFloat(string hexData)
        {
            Throw.IfArgNullOrWhitespace(() => hexData);

            if (hexData.Length != 8)
            {
                throw new FormatException("Value [" + hexData + "] cannot be parsed to a float.");
            }

            byte[] bytes = BitConverter.GetBytes(uint.Parse(hexData, NumberStyles.AllowHexSpecifier));
            if (BitConverter.IsLittleEndian)
            {
                bytes = bytes.Reverse().ToArray();
            }

            return BitConverter.ToSingle(bytes, 0);
        }
    }
}
