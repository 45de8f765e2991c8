/*
 * Drives the console program and the response readers against a simulated board, and against
 * FramePipe, which replays fixed frames. The console tests go through Script.Run with the board
 * fixture's link path. They then check the text written and the exact packets the board logged in
 * fixture.Received. The reader tests build one reader over a FramePipe and check the parsed
 * response or the exception thrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using BrimeRiaBoard;
using Brimeria.Contracts.Enums;
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Domain;
using Hardware.BrimeRiaSupport.Api.Domain.ResponseReaders;
using Hardware.BrimeRiaSupport.Api.Models.Responses;
using Xunit;

namespace BrimeRia.Tests
{
    [Collection("Startup")]
    public class BoardTests : IClassFixture<BoardFixture>
    {
        private readonly BoardFixture fixture;

        public BoardTests(BoardFixture fixture)
        {
            this.fixture = fixture;
            // xUnit builds a new instance of the class for each test, so this drain runs before
            // every test and leaves in the shared log only the packets that test causes.
            while (fixture.Received.TryDequeue(out _))
            {
            }
        }

        [Theory]
        [InlineData("ri", "+ Name            : BrimeRia ProSwift")]
        [InlineData("rj", "+ BoardFirmwareVersion : R3.01")]
        [InlineData("re", "     > Sensors       [0]\n        PT100")]
        [InlineData("rf", "+ CommandCode    : f")]
        [InlineData("rr", "+ CommandCode    : h")]
        [InlineData("rm", "+ Channel           : ChInternalInternal")]
        [InlineData("rh", "+ CommandCode    : h")]
        public void DeviceCommandShowsTheBoardsAnswer(string command, string expected)
        {
            var output = this.Run(command);

            // The expected texts use \n, so Windows line ends in the output are turned into \n
            // first.
            Assert.Contains(expected, output.Replace("\r\n", "\n"));
            Assert.Contains("Status:NO_ERROR", output);
        }

        [Fact]
        public void ResetIsFollowedByAHalt()
        {
            this.Run("rr");

            // Received lists every packet in arrival order, so this also checks that nothing else
            // was sent after the halt.
            Assert.Equal(new[] { "received r, index 0, 0 payload bytes", "received h, index 0, 0 payload bytes" }, this.fixture.Received);
        }

        [Fact]
        public void BulkConfigureSendsFourPacketsCountingDown()
        {
            var output = this.Run("rb");

            Assert.Contains("done", output);
            // The configuration goes out as four c packets whose index counts down from 3 to 0.
            // The first three carry 247 payload bytes each and the last carries 12, which makes
            // 753 bytes in all.
            Assert.Equal(
                new[] { "received c, index 3, 247 payload bytes", "received c, index 2, 247 payload bytes", "received c, index 1, 247 payload bytes", "received c, index 0, 12 payload bytes" },
                this.fixture.Received);
            Assert.Contains("Raw pipe read complete.", output);
        }

        [Fact]
        public void StreamThenReadStreamShowsSamplesUntilEnterThenTheHalt()
        {
            // SlowEnter answers each console read after 1.5 seconds with an empty line, which ends
            // the stream reading the way a user pressing Enter would.
            var output = this.RunWithEnter("rs", "rss");

            Assert.Contains("+ CommandCode    : s", output);
            // Only the text from the ReadStream command on is searched, so the samples and the
            // halt must come from rss and not from the earlier rs output.
            var reading = output.Substring(output.IndexOf("Running Command: ReadStream", StringComparison.Ordinal));
            Assert.Contains("Object: SampleResponse", reading);
            Assert.Contains("+ Channel           : Ch4External1Wire", reading);
            Assert.Contains("+ CommandCode    : h", reading);
        }

        [Fact]
        public void ReadStreamMineStartsTheStreamAndReadsIt()
        {
            var output = this.RunWithEnter("rss2");

            Assert.Contains("+ CommandCode    : s", output);
            Assert.Contains("Object: SampleResponse", output);
            Assert.Contains("+ CommandCode    : h", output);
        }

        [Fact]
        public void FlashBoardSendsEachStepThenResets()
        {
            var flashFile = Path.GetTempFileName();
            // A two-step flash file: a mass erase, then a write that carries a payload.
            File.WriteAllText(flashFile, "[{\"_cmd\":\"CMD_MASS_ERASE\",\"_header\":\"AQID\"},{\"_cmd\":\"CMD_WRITE\",\"_header\":\"BAUG\",\"_payload\":\"AAECAwQ=\"}]");

            var output = this.Run("rfb " + flashFile);

            var response = output.Substring(output.IndexOf("Object: FlashBoardResponse", StringComparison.Ordinal));
            Assert.Contains("Status:NO_ERROR", response);
            // The letter right after "received " is each packet's command code, so the board must
            // have received five packets, coded l, t, t, p and r in that order.
            Assert.Equal("lttpr", string.Concat(this.fixture.Received.Select(r => r["received ".Length])));

            this.fixture.Received.Clear();
            // The same file with a payload that cannot be read. The command must report
            // ERROR_UNDEFINED and send nothing at all, which holds only if the whole file is read
            // before the first packet is written.
            File.WriteAllText(flashFile, "[{\"_cmd\":\"CMD_MASS_ERASE\",\"_header\":\"AQID\"},{\"_cmd\":\"CMD_WRITE\",\"_header\":\"BAUG\",\"_payload\":\"@@@\"}]");
            output = this.Run("rfb " + flashFile);
            Assert.Contains("Status:ERROR_UNDEFINED", output.Substring(output.IndexOf("Object: FlashBoardResponse", StringComparison.Ordinal)));
            Assert.Empty(this.fixture.Received);
        }

        [Fact]
        public void CommandAfterTheBoardStoppedWritesAnErrorAndGoesOn()
        {
            // A board that has been started and then stopped leaves a link path with nothing
            // behind it. The console must report the denied port for ri and still go on to run rj.
            var board = new SimulatedBoard(Path.Combine(Path.GetTempPath(), "ttyBrimeRia-gone"));
            board.Start();
            board.Stop();

            var output = Script.Run("sp " + board.LinkPath, "ri", "rj", "q");

            Assert.Contains("Access to the port '" + board.LinkPath + "' is denied.", output);
            Assert.Contains("Running Command: RunGetFirmwareVersion", output);
        }

        [Fact]
        public void ReplyWithABadChecksumOrLengthIsRejected()
        {
            // Decodes a valid f reply frame to its raw packet, so single bytes can be altered and
            // the packet encoded again.
            var packet = COBEncoder.DecodeCOB(SimulatedBoard.Frame('f', 0, 0, new byte[] { 1, 2 }));
            var badChecksum = (byte[])packet.Clone();
            // XOR with 0x5A always changes the byte three from the end, whatever its value was;
            // the second copy instead raises the first byte by one.
            badChecksum[badChecksum.Length - 3] ^= 0x5A;
            var badLength = (byte[])packet.Clone();
            badLength[0]++;

            foreach (var bad in new[] { badChecksum, badLength })
            {
                var reader = new BasicResponseReader(new BrimeRiaBasicLogger(LoggingLevels.None, null), new BasicResponseParser(), new FramePipe(COBEncoder.EncodeToCOB(bad)));
                // Each altered packet is fed through a FramePipe, and the reader must throw
                // PacketValidationException rather than return a response.
                Assert.Throws<PacketValidationException>(() => reader.Read());
            }
        }

        [Fact]
        public void HaltReaderPassesOverStreamPackets()
        {
            // Two s stream packets come before the h packet; the reader must pass over them and
            // return only the halt.
            var pipe = new FramePipe(
                SimulatedBoard.Frame('s', 0, 0, new byte[] { 0, 0, 0, 128, 63 }),
                SimulatedBoard.Frame('s', 0, 0, new byte[] { 1, 0, 0, 128, 63 }),
                SimulatedBoard.Frame('h', 0, 0, new byte[0]));
            var reader = new HaltDataStreamResponseReader(new BrimeRiaBasicLogger(LoggingLevels.None, null), new BasicResponseParser(), pipe);

            var response = reader.Read();

            Assert.Equal("h", Assert.Single(response.Packets).CommandCode);
        }

        [Fact]
        public void StopStreamHaltsOnlyAfterTheReaderFinishedItsRead()
        {
            var halt = SimulatedBoard.Frame('h', 0, 0, new byte[0]);
            // Each read takes 500 ms; the frames are an s packet followed by two h packets.
            var pipe = new FramePipe(SimulatedBoard.Frame('s', 0, 0, new byte[] { 0, 0, 0, 128, 63 }), halt, halt) { ReadDelay = 500 };
            var reader = new DataStreamReader(new BrimeRiaBasicLogger(LoggingLevels.None, null), new BasicResponseParser(), pipe);
            reader.GetStream();
            // The 100 ms pause lets the stream's first read start, so StopStream is called while
            // that read is still under way.
            Thread.Sleep(100);

            var response = reader.StopStream();

            // FramePipe sets WroteDuringRead when Write runs while ReadTo is sleeping, so the halt
            // request must wait for the read to end.
            Assert.False(pipe.WroteDuringRead);
            Assert.Equal("h", Assert.Single(response.Packets).CommandCode);
        }

        [Fact]
        public void ReadSensorsOnAnErrorStatusCarriesTheStatus()
        {
            // The e reply carries status byte 0x88 and no payload; the reader must still return a
            // ReadSensorsResponse that holds that status.
            var reader = new ReadSensorsResponseReader(new BrimeRiaBasicLogger(LoggingLevels.None, null), new BasicResponseParser(), new FramePipe(SimulatedBoard.Frame('e', 0x88, 0, new byte[0])));

            var response = Assert.IsType<ReadSensorsResponse>(reader.Read());

            // The expected code is derived from the same byte, so this checks that the reader
            // keeps the status, not that the byte maps to one particular code.
            Assert.Equal(new BrimeriaStatusResponse(0x88).StatusCode, response.StatusResponse.StatusCode);
            Assert.NotEqual(BrimeRiaStatusCodes.NO_ERROR, response.StatusResponse.StatusCode);
        }

        [Fact]
        public void SampleReadingMapsHardwareChannelsAndRejectsUnknownOnes()
        {
            // Hardware channel 3 must map to Ch2 on the digital interface, and channel 7 must
            // throw. Assert.Throws<Exception> passes only when the thrown type is exactly
            // Exception, not a subclass of it.
            var reading = new SampleReading(3, 1.5f);

            Assert.Equal(Channels.Ch2, reading.ChannelAssignment);
            Assert.Equal(ChannelInterfaces.Digital, reading.ChannelInterface);
            Assert.Equal("Ch2Digital", reading.Channel);
            Assert.Throws<Exception>(() => new SampleReading(7, 0));
        }

        [Fact]
        public void StatusByteHoldsErrorAlertAndCode()
        {
            // 0xE8 must set both the error and alert flags and still yield NO_FIRMWARE as the
            // code. A byte taken straight from WRONG_COMMAND_ID has neither flag and gives back
            // the same code.
            var status = new BrimeriaStatusResponse(0xE8);
            var plain = new BrimeriaStatusResponse((byte)BrimeRiaStatusCodes.WRONG_COMMAND_ID);

            Assert.True(status.HasError);
            Assert.True(status.HasAlert);
            Assert.Equal(BrimeRiaStatusCodes.NO_FIRMWARE, status.StatusCode);
            Assert.False(plain.HasError || plain.HasAlert);
            Assert.Equal(BrimeRiaStatusCodes.WRONG_COMMAND_ID, plain.StatusCode);
        }

        private string Run(params string[] commands)
        {
            // The script first points the console at the fixture's board with sp and ends with q,
            // so Startup.Main returns.
            return Script.Run(new[] { "sp " + this.fixture.Board.LinkPath }.Concat(commands).Append("q").ToArray());
        }

        private string RunWithEnter(params string[] commands)
        {
            // Console.In is shared by the whole process, so the old reader is put back in finally
            // and tests that run afterwards do not read from SlowEnter.
            var input = Console.In;
            Console.SetIn(new SlowEnter());
            try
            {
                return this.Run(commands);
            }
            finally
            {
                Console.SetIn(input);
            }
        }
    }
}
