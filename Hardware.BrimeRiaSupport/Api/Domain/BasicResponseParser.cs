namespace Hardware.BrimeRiaSupport.Api.Domain
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Hardware.BrimeRiaSupport.Api.Contracts;
    using Hardware.BrimeRiaSupport.Helpers;

    /// <summary>
    /// Basic supported BrimeRia Response parser.
    /// </summary>
    /// <seealso cref="Hardware.BrimeRiaSupport.Api.Contracts.IBrimeRiaResponseParser" />
    public class BasicResponseParser : IBrimeRiaResponseParser
    {
        /// <summary>
        /// Null or empty data gives an empty list instead of one empty segment. Otherwise the text
        /// is split on DataSeparatorChar.
        /// </summary>
        public virtual List<string> ParseSegments(byte[] data)
        {
            var payloads = new List<string>();

            if (data == null || data.Length < 1)
            {
                return payloads;
            }

            payloads = new List<string>(data.ToExtendedAsciiString().Split(BrimeriaDataPackageConfiguration.DataSeparatorChar));

            return payloads;
        }

        public virtual BrimeriaStatusResponse ParseStatusResponse(byte statusByte)
        {
            return new BrimeriaStatusResponse(statusByte);
        }

        public virtual float ParseFloat(string floatValue)
        {
            // Null or whitespace input throws before parsing. The board sends a dot as the decimal
            // separator, whatever the host's culture.
            Throw.IfArgNullOrWhitespace(() => floatValue);

            if (!float.TryParse(floatValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out float voltage))
            {
                Throw.A<FormatException>($"Unable to deserialize value [{floatValue}] as a floating point voltage.");
            }

            return voltage;
        }

        /// <summary>
        /// Parses the command code.
        /// </summary>
        /// <param name="commandCodeByte">The command code byte.</param>
        /// <returns></returns>
        public string ParseCommandCode(byte commandCodeByte)
        {
            return commandCodeByte.ToExtendedAsciiString();
        }
    }
}
