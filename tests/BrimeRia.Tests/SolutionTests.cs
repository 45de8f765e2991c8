/*
 * Tests solution-level behaviour: the console script path that sends a solution file to the board
 * through RawCalculationListener, validation of measurement and platform settings, JSON
 * round-tripping of solutions, and hex parsing in ApiService.BuildRequest. The validation tests
 * start from ValidConfiguration, which has no validation elements, and break one field at a time.
 * The script tests share the simulated board through BoardFixture and read its Received log.
 */
using System;
using System.Linq;
using Brimeria.Contracts;
using Brimeria.Contracts.Enums;
using Hardware.BrimeRiaSupport.TestConsole.Api;
using RawCalculationService;
using Xunit;

namespace BrimeRia.Tests
{
    public class SolutionTests : IClassFixture<BoardFixture>
    {
        private readonly BoardFixture fixture;

        public SolutionTests(BoardFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ApplyConfigFileConfiguresTheBoardThroughTheService()
        {
            string output;
            // The listener is started before the script and disposed once the script has quit, so
            // it runs only for this test.
            using (var service = new RawCalculationListener())
            {
                service.Start();
                // Script commands run in order; "q" ends the session so Run can return the
                // collected output.
                output = Script.Run("sp " + this.fixture.Board.LinkPath, "rc SampleSolution.json", "q");
            }

            Assert.Contains(">>> Contacting service to retrieve Raw bytes...", output);
            Assert.Contains("+ CommandCode    : c", output);
            // The service's raw bytes for SampleSolution.json fit in a single packet of 12 payload
            // bytes.
            Assert.Contains("received c, index 0, 12 payload bytes", this.fixture.Received);
        }

        [Fact]
        public void InvalidSolutionIsReportedAndNothingIsSent()
        {
            var file = System.IO.Path.GetTempFileName();
            // Two faults: AVDD 5 lies outside its range and Analog2 has no Sensor.
            System.IO.File.WriteAllText(file, "{\"Platforms\":[{\"AVDD\":5,\"MeasurementConfigurations\":[{\"ChannelAssignment\":\"Analog2\"}]}]}");

            var output = Script.Run("sp " + this.fixture.Board.LinkPath, "rc " + file, "q");

            Assert.Contains("Missing Sensor information in Channel Analog2", output);
            Assert.Contains("The field AVDD must be between 3 and 3.6.", output);
            // Validation failures stop the run before the service is contacted.
            Assert.DoesNotContain("Contacting service", output);
        }

        /// <summary>
        /// Baseline that passes every rule, so each theory case can show the one element its change
        /// causes.
        /// </summary>
        private static MeasurementConfiguration ValidConfiguration()
        {
            return new MeasurementConfiguration(DefinedModeHzs.Hz10)
            {
                ChannelAssignment = Channels.Analog1,
                ChannelInterface = ChannelInterfaces.Differential,
                MeasurementType = MeasurementTypes.Temperature,
                MeasurementsPerCycle = 1,
                Sensor = new BrimeriaSensor { SensorType = SensorTypes.RTD },
            };
        }

        [Theory]
        [InlineData("sensor", BrimeriaValidationCodes.InvalidSensorInformation)]
        [InlineData("gain", BrimeriaValidationCodes.AnalogSensorWithUndefinedGain)]
        [InlineData("filter", BrimeriaValidationCodes.AnalogSensorWithUndefinedFilterType)]
        [InlineData("type", BrimeriaValidationCodes.MeasurementTypeUndefined)]
        [InlineData("bypass", BrimeriaValidationCodes.BufferBypassUndefined)]
        [InlineData("count", BrimeriaValidationCodes.WrongMeasurementsPerCycle)]
        [InlineData("thermocouple", BrimeriaValidationCodes.ThermocoupleInformationError)]
        public void EachMeasurementRuleReportsOnlyWhileEnabled(string rule, BrimeriaValidationCodes expected)
        {
            var configuration = ValidConfiguration();
            Assert.Empty(configuration.Validate().Elements);
            switch (rule)
            {
                case "sensor": configuration.Sensor = null; break;
                case "gain": configuration.Gain = Gains.Undefined; break;
                case "filter": configuration.FilterType = FilterTypes.Undefined; break;
                case "type": configuration.MeasurementType = MeasurementTypes.Undefined; break;
                case "bypass": configuration.BufferBypass = BufferBypassValues.Undefined; break;
                case "count": configuration.MeasurementsPerCycle = 0; break;
                case "thermocouple": configuration.Sensor.SensorType = SensorTypes.Thermocouple; break;
            }

            // Exactly one element is expected, so no change may trip a second rule.
            Assert.Equal(expected, Assert.Single(configuration.Validate().Elements).Code);
            configuration.MeasurementEnabled = false;
            // Disabling the measurement silences every rule, including the one just broken.
            Assert.True(configuration.Validate().IsValid);
        }

        [Fact]
        public void RulesOutsideTheirScopeStaySilent()
        {
            // All these changes together must yield no element: analog-only fields are left
            // Undefined on a digital channel with a DigitalInterface, MeasurementsPerCycle is null
            // instead of 0, and a thermocouple is paired with a pressure measurement.
            var configuration = ValidConfiguration();
            configuration.ChannelAssignment = Channels.Digital1;
            configuration.FilterType = FilterTypes.Undefined;
            configuration.BufferBypass = BufferBypassValues.Undefined;
            configuration.Gain = Gains.Undefined;
            configuration.DigitalInterface = new DigitalInterface();
            configuration.MeasurementsPerCycle = null;
            configuration.Sensor.SensorType = SensorTypes.Thermocouple;
            configuration.MeasurementType = MeasurementTypes.Pressure;

            Assert.Empty(configuration.Validate().Elements);
        }

        /// <summary>
        /// Each row gives an inclusive bound and a value just outside it, e.g. AVDD 3 passes and
        /// 2.99 fails, while RSenseValue 10000 passes and 10001 fails.
        /// </summary>
        [Theory]
        [InlineData(nameof(BrimeriaPlatform.ExternalVRef), 3.6, 3.61)]
        [InlineData(nameof(BrimeriaPlatform.CycleIntervalSeconds), 1000, -1)]
        [InlineData(nameof(BrimeriaPlatform.AVDD), 3, 2.99)]
        [InlineData(nameof(BrimeriaPlatform.RSenseValue), 10000, 10001)]
        public void PlatformRangesIncludeTheirBounds(string property, double bound, double outside)
        {
            var platform = new BrimeriaPlatform();
            var setting = typeof(BrimeriaPlatform).GetProperty(property);

            setting.SetValue(platform, bound);
            Assert.True(platform.Validate().IsValid);
            setting.SetValue(platform, outside);
            // The single element names the property that went out of range.
            Assert.Equal(property, Assert.Single(platform.Validate().Elements).PropertyName);
        }

        [Fact]
        public void SolutionJsonKeepsEnumTextsThroughARoundTrip()
        {
            var configuration = ValidConfiguration();
            configuration.Reference = References.InternalVRef;
            configuration.Sensor.RtdCurve = RtdCurves.ITS90;
            var solution = new BrimeriaSolution { Name = "round trip" };
            solution.Platforms.Add(new BrimeriaPlatform { MeasurementConfigurations = { configuration } });

            var json = solution.SerializeToJson();
            var loaded = BrimeriaSolution.DeserializeFromJson(json).Platforms.Single().MeasurementConfigurations.Single();

            // Enum values are written as their display texts, not their member names, and read
            // back to the same values.
            Assert.Contains("\"Internal VRef\"", json);
            Assert.Contains("\"ITS-90\"", json);
            Assert.Equal(References.InternalVRef, loaded.Reference);
            Assert.Equal(RtdCurves.ITS90, loaded.Sensor.RtdCurve);
            // After reloading, SF is expected to be SF124.
            Assert.Equal(SFValues.SF124, loaded.SF);
        }

        [Fact]
        public void BuildRequestReadsTwoHexDigitsAByte()
        {
            // Each pair of hex digits becomes one byte: "0A", "FF", "10" give 0x0A, 0xFF, 0x10,
            // sent under command "c".
            var request = ApiService.BuildRequest(new RawCalculationResult { RawConfigData = "0AFF10" });

            Assert.Equal("c", request.Code);
            Assert.Equal(new byte[] { 0x0A, 0xFF, 0x10 }, request.Payload);
        }
    }
}
