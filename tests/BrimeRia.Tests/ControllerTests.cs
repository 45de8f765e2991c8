/*
 * Runs BrimeRiaController against the simulated board from the shared fixture. It checks how
 * system info is built, each device call, the lock timeout and when SystemInfoChanged is raised.
 * The component repository is static state in BrimeRiaSystemInfoBuilder, and one test replaces it,
 * so the constructor sets it again before each test.
 */
using System;
using System.Linq;
using System.Threading;
using AnalogDevices.Csa.Evaluation;
using AnalogDevices.Csa.Hardware.Settings;
using AnalogDevices.Csa.Transactions;
using BrimeRiaBoard;
using Hardware.BrimeRiaSupport;
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Models.Requests;
using Hardware.BrimeRiaSupport.Api.Models.Responses;
using Xunit;

namespace BrimeRia.Tests
{
    public class ControllerTests : IClassFixture<BoardFixture>
    {
        private readonly BoardFixture fixture;

        public ControllerTests(BoardFixture fixture)
        {
            this.fixture = fixture;
            BrimeRiaSystemInfoBuilder.SetComponentRepo(new EvalComponentRepository("NucleoControllerBoard", "ProSwiftBoard", "MySwiftBoard"));
        }

        private BrimeRiaController Create()
        {
            // Each test makes its own controller on the fixture's link path and must dispose it.
            return BrimeRiaController.Create(this.fixture.Board.LinkPath, new TransactionBroker(), new SerialPortConfiguration());
        }

        [Fact]
        public void ControllerRefreshesTheSystemAndRunsTheDeviceCalls()
        {
            var controller = this.Create();
            try
            {
                controller.RefreshSystemInfo();

                // With a ProSwift device name, the system holds the Nucleo controller and the
                // ProSwift board, linked by one connection. MySwiftBoard is in the repository but
                // is not chosen.
                Assert.Equal(new[] { "NucleoControllerBoard", "ProSwiftBoard" }, controller.SystemInfo.Components.Select(c => c.Info.ComponentId));
                Assert.Single(controller.SystemInfo.Connections);
                Assert.Equal("BrimeRia ProSwift", controller.GetDeviceInfo().Name);
                Assert.Equal("R3.01", controller.GetFirmwareVersion().BoardFirmwareVersion);
                // The sensors must equal the board's comma-separated ConnectedSensors list, in the
                // same order.
                Assert.Equal(SimulatedBoard.ConnectedSensors.Split(','), controller.ReadSensors().Sensors);
                Assert.Equal("f", controller.FlashLed().Packets.Single().CommandCode);
                Assert.Equal("r", controller.Reset().Packets.Single().CommandCode);
                Assert.Equal("c", controller.Configure(new ConfigureRequest(new byte[] { 1, 2 })).Packets.Single().CommandCode);
                Assert.Equal(7, controller.Sample(new SampleRequest(1)).Readings.Count);
                Assert.Equal("s", controller.DataStream(new DataStreamRequest()).Packets.Single().CommandCode);
                Assert.Equal("h", controller.HaltDataStream().Packets.Single().CommandCode);
                // No call may leave the controller locked.
                Assert.False(controller.IsLocked);
            }
            finally
            {
                controller.Dispose();
            }
        }

        [Fact]
        public void DeviceNameWithoutProSwiftGivesTheMySwiftLayout()
        {
            // The device name lacks ProSwift, so only the MySwiftBoard component is built, with no
            // connection.
            var deviceInfo = new DeviceInfoResponse(new BrimeriaStatusResponse(BrimeRiaStatusCodes.NO_ERROR), "BrimeRia Board", 1, "R1");

            var system = BrimeRiaSystemInfoBuilder.BuildSystemInfo("port", deviceInfo, Enumerable.Empty<object>(), Enumerable.Empty<object>());

            Assert.Equal("MySwiftBoard", Assert.Single(system.Components).Info.ComponentId);
            Assert.Empty(system.Connections);
        }

        [Fact]
        public void DeviceCallTimesOutWhileAnotherThreadHoldsTheLock()
        {
            var controller = this.Create();
            using (var locked = new ManualResetEventSlim())
            using (var release = new ManualResetEventSlim())
            {
                var holder = new Thread(() =>
                {
                    // The second thread takes the lock and holds it until release is set.
                    // locked.Wait makes sure the lock is held before the main thread makes its
                    // call.
                    controller.Lock(1000);
                    locked.Set();
                    release.Wait();
                    controller.Unlock();
                });
                holder.Start();
                locked.Wait();

                // GetDeviceInfo cannot get the lock while the other thread holds it, so it must
                // throw TimeoutException.
                Assert.Throws<TimeoutException>(() => controller.GetDeviceInfo());

                release.Set();
                holder.Join();
            }

            // Once the holder has unlocked and ended, the same controller answers normally again.
            Assert.Equal("BrimeRia ProSwift", controller.GetDeviceInfo().Name);
            controller.Dispose();
        }

        [Fact]
        public void SystemInfoChangedIsRaisedOnlyWhenTheSystemChanged()
        {
            var controller = this.Create();
            var raised = 0;
            controller.SystemInfoChanged += (sender, args) => raised++;

            controller.RefreshSystemInfo();
            // Refreshing with the repository set in the constructor raises no event, because the
            // system is unchanged.
            Assert.Equal(0, raised);

            // Swapping the controller board's ID changes the system. The next refresh must raise
            // the event once and report the new controller component, and BuildSystemInfo with no
            // arguments must give just that component.
            BrimeRiaSystemInfoBuilder.SetComponentRepo(new EvalComponentRepository("LabNucleoControllerBoard", "ProSwiftBoard"));
            controller.RefreshSystemInfo();
            Assert.Equal(1, raised);
            Assert.Equal("LabNucleoControllerBoard", controller.ControllerComponentInfo.ComponentId);
            Assert.Equal("LabNucleoControllerBoard", Assert.Single(BrimeRiaSystemInfoBuilder.BuildSystemInfo().Components).Info.ComponentId);
            controller.Dispose();
        }
    }
}
