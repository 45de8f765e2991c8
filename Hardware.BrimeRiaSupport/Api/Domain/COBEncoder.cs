/*
 * Reversible byte stuffing applied to outgoing packets. EncodeToCOB prepends one code byte and
 * rewrites zero bytes as counts. DecodeCOB follows those counts to put the zeros back.
 */
namespace Hardware.BrimeRiaSupport.Api.Domain
{
    /// <summary>
    /// Consistent Overhead Byte Stuffing Encoding (COB)
    /// </summary>
    public static class COBEncoder
    {
        /// <summary>
        /// Encodes the given word.
        /// </summary>
        /// <param name="word">The word.</param>
        /// <returns></returns>
        public static byte[] EncodeToCOB(byte[] word)
        {
            byte[] result = new byte[word.Length + 1];
            word.CopyTo(result, 1);

            short code = 0;
            // Walks backward so each zero found can store the distance to the next zero, while the
            // last zero keeps 0 because code is still 0. Example: 11 00 22 00 encodes to 02 11 02
            // 22 00.
            for (int i = word.Length - 1; i > 0; i--)
            {
                if (word[i] == 0)
                {
                    result[i + 1] = (byte)code;
                    code = 1;
                }
                else if (code != 0)
                {
                    code++;
                }
            }

            if (code != 0)
            {
                code++;
            }

            result[0] = (byte)code;
            return result;
        }

        /// <summary>
        /// Decodes the given word.
        /// </summary>
        /// <param name="word">The word.</param>
        /// <returns></returns>
        public static byte[] DecodeCOB(byte[] word)
        {
            byte[] result = new byte[word.Length - 1];

            // Counts down to the next stuffed zero. When the count reaches zero, that position
            // becomes 0 and its stored byte starts the next count.
            int codeCount = word[0];

            for (int i = 1; i < word.Length; i++)
            {
                codeCount--;

                if (codeCount == 0)
                {
                    result[i - 1] = 0;
                    codeCount = word[i];
                    continue;
                }

                result[i - 1] = word[i];
            }

            return result;
        }
    }
}
