using System.Collections.Generic;
using System.Linq;
using System.Text;
using Hardware.BrimeRiaSupport.Api.Contracts;

namespace Hardware.BrimeRiaSupport.Helpers
{
    /// <summary>
    /// Extension methods for specialized ASCII encoding;
    /// </summary>
    public static class EncodingExtensions
    {
        /// <summary>
        /// Code page 437 is not built into .NET; it comes from the code pages provider.
        /// </summary>
        static EncodingExtensions()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Converts the <see cref="byte[]" /> to an Extended Ascii (Code Page 437) equivalent <see cref="string" />.
        /// </summary>
        public static string ToExtendedAsciiString(this byte[] bytes, int count = 0)
        {
            if (bytes == null)
                return null;

            if (bytes.Length == 0)
                return string.Empty;

            var encoding = Encoding.GetEncoding(437);
            // A count of zero or less means the whole array; a count above the length makes
            // GetString throw.
            return encoding.GetString(bytes, 0, (count > 0) ? count : bytes.Length);
        }

        /// <summary>
        /// Converts the <see cref="byte" /> to an Extended Ascii (Code Page 437) equivalent <see cref="string" />.
        /// </summary>
        public static string ToExtendedAsciiString(this byte byteValue, int count = 0)
        {
            // The count parameter is ignored; exactly one byte is decoded.
            var encoding = Encoding.GetEncoding(437);
            return encoding.GetString(new byte[] { byteValue }, 0, 1);
        }

        /// <summary>
        /// Converts the <see cref="string" /> to an Extended Ascii (Code Page 437) <see cref="byte[]" />.
        /// </summary>
        public static byte[] ToExtendedAsciiBytes(this string text)
        {
            if (text == null)
                return null;
            
            // Whitespace-only text becomes an empty array, so spaces are never encoded.
            if (string.IsNullOrWhiteSpace(text))
                return new byte[0];

            return Encoding.GetEncoding(437).GetBytes(text);
        }

        public static string ToHex(this BrimeRiaStatusCodes statusCode)
        {
            // Example: a status code of 10 becomes "0A"; values above 255 produce more than two
            // digits.
            return ((int) statusCode).ToString("X2");
        }

        public static string GetBoardID(this BrimeRiaBoards board)
        {
            return board == BrimeRiaBoards.None
                ? null
                : board.ToString();
        }

        /// <summary>
        /// The status code always comes first. Example: code 1 with segments "A" and 5 gives "01",
        /// separator, "A", separator, "5", then the terminator. Null segments become empty fields.
        /// </summary>
        public static string BuildRawResponse(BrimeRiaStatusCodes statusCode, params object[] segments)
        {
            var response = new List<string>(segments.Select(s => s == null ? null : s.ToString()));
            response.Insert(0, statusCode.ToHex());

            return string.Join(BrimeriaDataPackageConfiguration.DataSeparatorChar.ToString(), response) + 
                    BrimeriaDataPackageConfiguration.DataTerminationCharacter;
        }
    }
}
