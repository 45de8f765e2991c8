/*
 * Checks the library's low-level building blocks without hardware: the CRC-16 against its
 * published check value, COB encoding round-trips, and the level filter of the basic logger. The
 * assembly-wide attribute here turns off test parallelization for every test class, which keeps
 * the board-based tests in the other files from using the simulated link at the same time.
 */
using System.Linq;
using System.Text;
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Domain;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrimeRia.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void Crc16HasTheCcittFalseCheckValue()
        {
            // "123456789" is the standard CRC check input; 0x29B1 is the CCITT-FALSE check value,
            // expected with the high byte first.
            Assert.Equal(new byte[] { 0x29, 0xB1 }, Crc16Algorithm.ComputeChecksumBytes(Encoding.ASCII.GetBytes("123456789")));
        }

        [Fact]
        public void CobEncodingLeavesOneZeroAtTheEndAndDecodesBack()
        {
            // Contains several zero bytes, including runs, so the encoder must remove each of
            // them.
            var packet = new byte[] { 12, 0, (byte)'m', 0, 0, 7, 0, 9, 0x12, 0x34, 0, 0 };

            var encoded = COBEncoder.EncodeToCOB(packet);

            // The only zero left in the encoded form is the final delimiter.
            Assert.Equal(new[] { encoded.Length - 1 }, Enumerable.Range(0, encoded.Length).Where(i => encoded[i] == 0));
            Assert.Equal(packet, COBEncoder.DecodeCOB(encoded));
        }

        [Fact]
        public void LoggerWritesOnlyAtOrAboveItsLevel()
        {
            var lines = new System.Collections.Generic.List<string>();
            // Level Warn: Info is dropped, while Warn and Error reach the sink as "Level:message".
            IBrimeRiaLogger logger = new BrimeRiaBasicLogger(LoggingLevels.Warn, (level, message) => lines.Add(level + ":" + message));

            logger.Info("dropped {0}", 1);
            logger.Warn("kept {0}", 2);
            logger.Error(new System.InvalidOperationException("boom"), "failed in [{0}]", "x");

            Assert.Equal(2, lines.Count);
            Assert.Equal("Warn:kept 2", lines[0]);
            Assert.StartsWith("Error:failed in [x]", lines[1]);
            // The exception text is appended after the formatted message.
            Assert.Contains("boom", lines[1]);
        }
    }
}
