/*
 * Calls the console's Invoke entry point the way a host would: with a dynamic object holding a
 * function name and named inputs. Some of those inputs are callbacks of type Func<object,
 * Task<object>>. The port is set through setSerialPort before any device call.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using BrimeRiaBoard;
using Hardware.BrimeRiaSupport.Api.Models.Responses;
using Hardware.BrimeRiaSupport.TestConsole;
using Xunit;

namespace BrimeRia.Tests
{
    [Collection("Startup")]
    public class InvokeTests : IClassFixture<BoardFixture>
    {
        private readonly BoardFixture fixture;

        public InvokeTests(BoardFixture fixture)
        {
            this.fixture = fixture;
        }

        private static Task<object> Invoke(string function, params (string Name, object Value)[] inputs)
        {
            // ExpandoObject is used through IDictionary so that inputs can be added by name; the
            // function entry picks what Invoke runs.
            IDictionary<string, object> input = new ExpandoObject();
            input["function"] = function;
            foreach (var (name, value) in inputs)
            {
                input[name] = value;
            }

            return new Startup().Invoke(input);
        }

        private Task<object> SetSerialPort()
        {
            // A callback that ignores COM errors and completes at once.
            Func<object, Task<object>> notifyCOMError = error => Task.FromResult<object>(null);
            return Invoke("setSerialPort", ("input", this.fixture.Board.LinkPath), ("notifyCOMError", notifyCOMError));
        }

        [Fact]
        public async Task InvokeRunsADeviceCall()
        {
            Assert.Equal("Port changed", await this.SetSerialPort());
            var culture = CultureInfo.CurrentCulture;
            // Under de-DE the decimal separator is a comma, yet the battery voltage must still
            // come out as 1.2. The old culture is restored in finally.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var response = Assert.IsType<DeviceInfoResponse>(await Invoke("deviceInfo"));

                Assert.Equal("BrimeRia ProSwift", response.Name);
                Assert.Equal(1.2f, response.BatteryVoltage);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public async Task HaltNeedsAStreamAndStreamDataFeedsTheCallback()
        {
            await this.SetSerialPort();
            // Before any stream has started, haltDataStream answers with a string naming a
            // NullReferenceException instead of a response.
            var halted = await Invoke("haltDataStream");
            Assert.Contains("NullReferenceException", Assert.IsType<string>(halted));

            var samples = new List<SampleResponse>();
            using (var arrived = new ManualResetEventSlim())
            {
                Func<object, Task<object>> notifyStreamData = sample =>
                {
                    // Each sample is kept and the event is set, so the test can wait until at
                    // least one sample has arrived.
                    samples.Add((SampleResponse)sample);
                    arrived.Set();
                    return Task.FromResult<object>(null);
                };
                await Invoke("streamData", ("notifyStreamData", notifyStreamData));
                Assert.True(arrived.Wait(TimeSpan.FromSeconds(10)));
                // Halting once samples flow returns a BasicResponse whose first packet is h.
                var halt = Assert.IsType<BasicResponse>(await Invoke("haltDataStream"));

                Assert.Equal("h", halt.Packets[0].CommandCode);
                Assert.Equal(7, samples[0].Readings.Count);
            }
        }

        [Fact]
        public async Task StreamFromABoardThatGoesAwayEndsWithNoErrorCallbackSet()
        {
            // A separate board is used, so stopping it leaves the fixture's board running for the
            // other tests.
            var board = new SimulatedBoard(Path.Combine(Path.GetTempPath(), "ttyBrimeRia-" + Guid.NewGuid().ToString("N")));
            board.Start();
            await Invoke("setSerialPort", ("input", board.LinkPath), ("notifyCOMError", null));
            using (var arrived = new ManualResetEventSlim())
            {
                Func<object, Task<object>> notifyStreamData = sample =>
                {
                    arrived.Set();
                    return Task.FromResult<object>(null);
                };
                await Invoke("streamData", ("notifyStreamData", notifyStreamData));
                Assert.True(arrived.Wait(TimeSpan.FromSeconds(10)));
                board.Stop();

                // With the board gone and no COM-error callback set, haltDataStream returns the
                // denied-port message as a string.
                Assert.Contains("is denied", Assert.IsType<string>(await Invoke("haltDataStream")));
            }
        }
    }
}
