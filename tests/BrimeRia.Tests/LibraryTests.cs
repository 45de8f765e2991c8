/*
 * Exercises the support library from two sides: pure units (export parsing, reflective setting
 * access, enum data, validation-free models, status aggregation) and calls that go through a real
 * SerialPort to the simulated board owned by BoardFixture. The board-facing tests build a fresh
 * port and API provider per call through CreateApi and NewPort, then check what the board recorded
 * in fixture.Received. The fixture instance is shared by every test in the class, so Received
 * accumulates across tests unless a test clears it. Streaming tests end by halting the stream so
 * that later tests start with a quiet link.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using BrimeRiaBoard;
using Brimeria.Contracts;
using Brimeria.Contracts.Enums;
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Domain;
using Hardware.BrimeRiaSupport.Api.Domain.Attributes;
using Hardware.BrimeRiaSupport.Api.Domain.ResponseReaders;
using Hardware.BrimeRiaSupport.Api.Factories;
using Hardware.BrimeRiaSupport.Api.Models;
using Hardware.BrimeRiaSupport.Api.Models.Requests;
using Hardware.BrimeRiaSupport.Api.Models.Responses;
using Hardware.BrimeRiaSupport.Api.Models.SolutionFinder;
using Hardware.BrimeRiaSupport.Helpers;
using Xunit;

namespace BrimeRia.Tests
{
    public class LibraryTests : IClassFixture<BoardFixture>
    {
        /// <summary>
        /// Solution-finder export used as the well-formed baseline;
        /// MalformedExportIsAFormatException derives each broken variant from it by a single text
        /// replacement.
        /// </summary>
        private const string Export = "{\"ConfigId\":\"6f1c2b7e-9a4d-4c1e-8f3a-2b5d7e9c1a04\",\"Version\":\"1.0\",\"Platforms\":[{\"PowerMode\":\"Active\",\"Timers\":{\"Cycle\":1}," +
            "\"MeasurementConfigurations\":[{\"ChannelAssignment\":\"Analog1\",\"Gain\":\"x8\"},{\"ChannelAssignment\":\"Digital1\",\"DigitalSensorParameters\":{\"SensorDeviceAddress\":\"0x44\"}}]}]}";

        private readonly BoardFixture fixture;

        public LibraryTests(BoardFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void SolutionFinderExportBecomesSettingsPerChannel()
        {
            // The expected list below shows platform settings tagged with Sensor Undefined and
            // measurement settings tagged with their ChannelAssignment. ConfigId, Version and
            // Timers produce no entries, and DigitalSensorParameters is flattened to its inner
            // SensorDeviceAddress.
            var settings = new SfJsonReader().ParseJson(Export);

            Assert.Equal(
                new[] { "PowerMode=Active@Undefined", "ChannelAssignment=Analog1@Analog1", "Gain=x8@Analog1", "ChannelAssignment=Digital1@Digital1", "SensorDeviceAddress=0x44@Digital1" },
                settings.Select(s => $"{s.ID}={s.TextValue}@{s.Sensor}"));
        }

        /// <summary>
        /// Each case removes or reshapes one part of Export: drops Version, swaps the ConfigId for
        /// a non-GUID text, turns Platforms from an array into an object, or strips
        /// ChannelAssignment from the first measurement.
        /// </summary>
        [Theory]
        [InlineData("\"Version\":\"1.0\",", "")]
        [InlineData("6f1c2b7e-9a4d-4c1e-8f3a-2b5d7e9c1a04", "ADISense1000")]
        [InlineData("\"Platforms\":[{", "\"Platforms\":{\"First\":{")]
        [InlineData("{\"ChannelAssignment\":\"Analog1\",", "{")]
        public void MalformedExportIsAFormatException(string part, string replacement)
        {
            var json = Export.Replace(part, replacement);
            // Only the object-shaped Platforms case needs this. Export ends "]}]}", and turning
            // the last "]" into "}" closes the new "First"/Platforms objects, so the JSON stays
            // well-formed and the exception comes from its shape, not from syntax.
            if (replacement.StartsWith("\"Platforms\":{", StringComparison.Ordinal))
            {
                json = json.Replace("]}]}", "]}}}");
            }

            Assert.Throws<FormatException>(() => new SfJsonReader().ParseJson(json));
        }

        [Fact]
        public void ReadFileNamesTheMissingFile()
        {
            // The directory exists but the file does not, and the message must name the file.
            var exception = Assert.Throws<FileNotFoundException>(() => new SfJsonReader().ReadFile(Path.GetTempPath(), "missing.json"));

            Assert.Contains("missing.json", exception.Message);
        }

        [Fact]
        public void GetSettingFollowsADottedPath()
        {
            var configuration = new MeasurementConfiguration { Sensor = new BrimeriaSensor { SensorType = SensorTypes.RTD } };

            Assert.Equal(SensorTypes.RTD, configuration.GetSetting("Sensor.SensorType"));
            // An unknown member at the end of a valid path is reported as a FormatException, not
            // as null.
            Assert.Throws<FormatException>(() => configuration.GetSetting("Sensor.Colour"));
        }

        [Fact]
        public void TryApplySettingConvertsOrRefuses()
        {
            var platform = new BrimeriaPlatform();
            var configuration = new MeasurementConfiguration { CompensationChannel = new CompensationChannel() };

            // An int is converted to the enum: 1 becomes PowerModes.Active.
            Assert.True(platform.TryApplySetting(nameof(BrimeriaPlatform.PowerMode), 1));
            Assert.Equal(PowerModes.Active, platform.PowerMode);
            // 9 is accepted and stored even though the checks here use no named value for it.
            Assert.True(platform.TryApplySetting(nameof(BrimeriaPlatform.PowerMode), 9));
            Assert.Equal((PowerModes)9, platform.PowerMode);
            // A string is refused for this enum property.
            Assert.False(platform.TryApplySetting(nameof(BrimeriaPlatform.PowerMode), "Active"));
            Assert.False(platform.TryApplySetting("NoSuchSetting", 1));

            // Dotted paths reach into nested objects; this configuration was given a
            // CompensationChannel, so the path resolves and 1 maps to Channels.Analog2.
            Assert.True(configuration.TryApplySetting("CompensationChannel.Channel", 1));
            Assert.Equal(Channels.Analog2, configuration.CompensationChannel.Channel);
            Assert.True(configuration.TryApplySetting(nameof(MeasurementConfiguration.MeasurementsPerCycle), "4"));
            Assert.Equal(4, configuration.MeasurementsPerCycle);
            // Whitespace text is accepted and leaves Gain at Gains.x1.
            Assert.True(configuration.TryApplySetting(nameof(MeasurementConfiguration.Gain), " "));
            Assert.Equal(Gains.x1, configuration.Gain);
            // This configuration was given no Sensor, and applying through the Sensor path is
            // expected to return false.
            Assert.False(configuration.TryApplySetting("Sensor.SensorType", 1));
        }

        [Fact]
        public void ChannelsCarryTheirSensorData()
        {
            // Channel data carries the position of each channel, e.g. Analog2 has order 1, and a
            // channel without firmware mapping reports NotApplicable.
            Assert.Equal(1, Channels.Analog2.GetData().ChannelOrder);
            Assert.Equal(BrimeriaDataPackageConfiguration.NotApplicable, Channels.Undefined.GetData().FirmwareID);
            // A cast value with no entry in the channel data throws rather than returning a
            // default.
            Assert.Throws<InvalidOperationException>(() => ((Channels)40).GetData());
        }

        /// <summary>
        /// One property carries SupportedSetting and one does not, so the lookup below must return
        /// exactly one match.
        /// </summary>
        private sealed class DecoratedSettings
        {
            [SupportedSetting("GAIN", FromChannel = Channels.Analog1, ToChannel = Channels.Analog2)]
            public Gains Gain { get; set; }

            public int Plain { get; set; }
        }

        [Fact]
        public void GetPropertiesFindsOnlyDecoratedProperties()
        {
            var property = Assert.Single(typeof(DecoratedSettings).GetProperties<SupportedSettingAttribute>());

            Assert.Equal(nameof(DecoratedSettings.Gain), property.Property.Name);
            Assert.Equal("GAIN", property.Attribute.FirmwareID);
            Assert.Equal(Channels.Analog2, property.Attribute.ToChannel);
        }

        [Fact]
        public void BulkConfigureConfiguresTheBoard()
        {
            // 300 bytes leave a last packet of 300 − 247 = 53 payload bytes at index 0, which is
            // what the board logs.
            var response = this.CreateApi().BulkConfigure(new ConfigureRequest(new byte[300]));

            Assert.Equal("c", response.Packets.Single().CommandCode);
            // Received is not cleared here, so Contains is used instead of an exact list.
            Assert.Contains("received c, index 0, 53 payload bytes", this.fixture.Received);
        }

        [Fact]
        public void ConfigureOfTwoFullPacketsEndsOnIndexZero()
        {
            // Cleared first because earlier tests sharing the fixture leave entries behind and the
            // assert below compares the whole list.
            this.fixture.Received.Clear();

            var response = this.CreateApi().Configure(new ConfigureRequest(new byte[494]));

            Assert.Equal("c", response.Packets.Single().CommandCode);
            // 494 bytes split into two full 247-byte packets; the index counts down, so the first
            // is sent as index 1 and the last as index 0.
            Assert.Equal(new[] { "received c, index 1, 247 payload bytes", "received c, index 0, 247 payload bytes" }, this.fixture.Received);
        }

        private BrimeRiaApiProvider CreateApi()
        {
            // Each call opens a new SerialPort on the board link; the cast exposes the concrete
            // provider's members.
            return (BrimeRiaApiProvider)BrimeRiaApiFactory.Create(Logger, this.NewPort(), Settings);
        }

        /// <summary>
        /// Level None with no sink, so library logging produces no output during these tests.
        /// </summary>
        private static readonly BrimeRiaBasicLogger Logger = new BrimeRiaBasicLogger(LoggingLevels.None, null);

        private static readonly BrimeRiaPipeSettings Settings = new BrimeRiaPipeSettings { ReadTimeout = 2000, WriteTimeout = 1000 };

        private SerialPort NewPort()
        {
            // Registering the code-pages provider lets Encoding.GetEncoding(437) resolve on .NET
            // Core; registering again on later calls is harmless.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return new SerialPort(this.fixture.Board.LinkPath) { Encoding = Encoding.GetEncoding(437) };
        }

        [Fact]
        public void PipeReadWaitsForTheWholeCount()
        {
            // Length of one encoded stream frame carrying 5 bytes for each simulated channel, used
            // to size the read below.
            var frameLength = SimulatedBoard.Frame('s', 0, 0, new byte[5 * SimulatedBoard.ChannelIds.Length]).Length;
            var pipe = new BrimeRiaSerialPortPipe(Logger, this.NewPort(), Settings);
            pipe.TryOpen();
            pipe.Write(new DataStreamRequest());
            // Reading up to the termination byte drops any partial frame, so the following read
            // starts on a frame boundary.
            pipe.ReadTo(new[] { BrimeriaDataPackageConfiguration.DataTerminationValue });

            // Asks for exactly two frames; the test expects Read to block until all of them have
            // arrived rather than return a short buffer.
            var bytes = pipe.Read(2 * frameLength);
            pipe.TryClose();
            // Halts streaming through a separate API connection so later tests do not receive
            // stray frames.
            this.CreateApi().HaltDataStream();

            // Decodes the second frame alone; byte 2 of a decoded packet holds the command code,
            // here 's'.
            Assert.Equal((byte)'s', COBEncoder.DecodeCOB(bytes.Skip(frameLength).ToArray())[2]);
        }

        [Fact]
        public void PausedStreamDeliversNothingUntilResumed()
        {
            this.CreateApi().DataStream(new DataStreamRequest());
            var samples = 0;
            var reader = new DataStreamReader(Logger, new BasicResponseParser(), new BrimeRiaSerialPortPipe(Logger, this.NewPort(), Settings));
            // The event is raised on the reader's own thread, so the counter is updated with
            // Interlocked and read with Volatile.
            reader.NotifyDataEvent += (source, response) => Interlocked.Increment(ref samples);
            reader.GetStream();
            Thread.Sleep(500);

            // After pausing, the 300 ms wait lets samples already in flight be counted before the
            // snapshot is taken.
            reader.pauseCapture();
            Thread.Sleep(300);
            var paused = Volatile.Read(ref samples);
            Thread.Sleep(500);
            Assert.Equal(paused, Volatile.Read(ref samples));

            reader.resumeCapture();
            Thread.Sleep(500);
            // Resuming must deliver new samples within 500 ms, and StopStream's last packet must
            // be the halt command "h".
            Assert.True(Volatile.Read(ref samples) > paused);
            Assert.Equal("h", reader.StopStream().Packets.Last().CommandCode);
        }

        [Fact]
        public void BulkConfigureStatusIsTheFirstFailedAttempts()
        {
            // With no attempts, the status is the one given to the constructor.
            var response = new BulkConfigureResponse(new BrimeriaStatusResponse(BrimeRiaStatusCodes.ERROR_UNDEFINED));
            Assert.Equal(BrimeRiaStatusCodes.ERROR_UNDEFINED, response.StatusResponse.StatusCode);

            foreach (var code in new[] { BrimeRiaStatusCodes.NO_ERROR, BrimeRiaStatusCodes.SET_CONFIG_FAILED, BrimeRiaStatusCodes.CRC_CHECK_FAILED })
            {
                response.ConfigureAttempts.Add(new ConfigureAttemptResponse(new ConfigureRequest(new byte[1]), new BasicResponse(new BrimeriaStatusResponse(code))));
                // A successful attempt does not replace the constructor's status.
                if (code == BrimeRiaStatusCodes.NO_ERROR)
                {
                    Assert.Equal(BrimeRiaStatusCodes.ERROR_UNDEFINED, response.StatusResponse.StatusCode);
                }
            }

            // SET_CONFIG_FAILED came before CRC_CHECK_FAILED, so the first failed attempt wins
            // both here and in GetFailedConfigureAttempt.
            Assert.Equal(BrimeRiaStatusCodes.SET_CONFIG_FAILED, response.StatusResponse.StatusCode);
            Assert.Equal(BrimeRiaStatusCodes.SET_CONFIG_FAILED, response.GetFailedConfigureAttempt().Response.StatusResponse.StatusCode);
        }

        [Fact]
        public void DefinedModeSetsRateFilterAndNotchTogether()
        {
            // A defined mode sets three fields at once: Hz122 gives SF7, Sinc4 and notch disabled,
            // while Hz8dot24 below gives SF125, Sinc3 and notch enabled.
            var configuration = new MeasurementConfiguration(DefinedModeHzs.Hz122);
            Assert.Equal((SFValues.SF7, FilterTypes.Sinc4, NotchOptions.Disabled), (configuration.SF, configuration.FilterType, configuration.Notch1p2));

            configuration.SetDefinedModeHertz(DefinedModeHzs.Hz8dot24);
            Assert.Equal((SFValues.SF125, FilterTypes.Sinc3, NotchOptions.Enabled), (configuration.SF, configuration.FilterType, configuration.Notch1p2));

            // Undefined leaves the earlier SF125 in place instead of resetting it.
            configuration.SetDefinedModeHertz(DefinedModeHzs.Undefined);
            Assert.Equal(SFValues.SF125, configuration.SF);
        }

        [Fact]
        public void SensorDataReadsVBiasAndDigitalConfigs()
        {
            var sensor = new SensorDataDto { Config = SensorConfigs.I2C };
            Assert.False(sensor.IsVBiasEnabled);
            Assert.True(sensor.IsDigital);

            // The flag is stored as text in Properties under "vBias": writing true yields "True",
            // and the lower-case "true" is still read back as enabled.
            sensor.IsVBiasEnabled = true;
            Assert.Equal("True", sensor.Properties["vBias"]);
            sensor.Properties["vBias"] = "true";
            Assert.True(sensor.IsVBiasEnabled);

            sensor.Config = SensorConfigs.FourWire;
            Assert.False(sensor.IsDigital);
        }
    }
}
