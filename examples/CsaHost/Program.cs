// Plays the evaluation framework's part as the host of the BrimeRia controller plug-in, and no
// more: it creates the controller on the port given as the first argument (the board stand-in's
// path), drives each of its calls and prints what comes back.
using System;
using System.Linq;
using AnalogDevices.Csa.Config;
using AnalogDevices.Csa.Dialogs;
using AnalogDevices.Csa.Evaluation;
using AnalogDevices.Csa.Exceptions;
using AnalogDevices.Csa.Hardware;
using AnalogDevices.Csa.Hardware.Exceptions;
using AnalogDevices.Csa.Hardware.Interfaces;
using AnalogDevices.Csa.Hardware.Settings;
using AnalogDevices.Csa.Transactions;
using Hardware.BrimeRiaSupport;
using Hardware.BrimeRiaSupport.Api.Models.Requests;
using Hardware.BrimeRiaSupport.Protocol;
using Newtonsoft.Json;

namespace CsaHost
{
    public static class Program
    {
        /// <summary>
        /// Returns 0 once every call and both handler runs complete, and 1 after a hardware
        /// exception; any other exception still leaves through the finally, so the controller is
        /// disposed either way.
        /// </summary>
        public static int Main(string[] args)
        {
            var portName = args.Length > 0 ? args[0] : "/tmp/ttyBrimeRia";
            var settings = new SerialPortConfiguration();
            var settingsManager = new ConfigurationSettingsManager();
            // The same settings object goes to the manager's providers here and to Create below,
            // so the controller and the load handler's manager share one set of serial settings.
            settingsManager.Providers.Add(settings);

            // The repository holds three component ids, each with one connector named after it,
            // and is set before the controller is created.
            BrimeRiaSystemInfoBuilder.SetComponentRepo(new EvalComponentRepository("NucleoControllerBoard", "ProSwiftBoard", "MySwiftBoard"));
            // Create runs outside the try, so a failure here never reaches the finally with an
            // unassigned controller.
            var controller = BrimeRiaController.Create(portName, new TransactionBroker(), settings);
            try
            {
                // RefreshSystemInfo is called before SystemInfo is read on the next two lines.
                controller.RefreshSystemInfo();
                Console.WriteLine("Components: " + string.Join(", ", controller.SystemInfo.Components.Select(c => c.Info.ComponentId)));
                // Each connection prints as "From -> To" through the connectors' names.
                Console.WriteLine("Connections: " + string.Join(", ", controller.SystemInfo.Connections));

                Show("GetDeviceInfo", controller.GetDeviceInfo());
                Show("GetFirmwareVersion", controller.GetFirmwareVersion());
                Show("ReadSensors", controller.ReadSensors());
                controller.Identify();
                Console.WriteLine("Identify: the LED flashed");
                Show("Reset", controller.Reset());
                Show("Configure", controller.Configure(new ConfigureRequest(new byte[] { 0, 0, 3, 0, 124, 1 })));
                Show("Sample", controller.Sample(new SampleRequest(2)));
                Show("DataStream", controller.DataStream(new DataStreamRequest()));
                Show("HaltDataStream", controller.HaltDataStream());

                Console.WriteLine("AttachmentState: " + controller.AttachmentState);
                // The null-conditional keeps the line working when TryGetInterface returns false
                // and leaves provider null.
                Console.WriteLine("TryGetInterface<ISerialPortProvider>: " + controller.TryGetInterface(out ISerialPortProvider provider) + ", port " + provider?.Port.PortName);

                LockAndUnlock(new BrimeRiaFirmwareLoadHandler(new MessageBoxService(), settingsManager), controller);
                LockAndUnlock(new BrimeRiaFirmwareCheckHandler(), controller);
                return 0;
            }
            catch (Exception<HardwareExceptionArgs> exception)
            {
                Console.WriteLine("Hardware exception: " + exception.Message + " (" + exception.Args + ")");
                // Prints each inner exception down the chain, not just the first.
                for (var inner = exception.InnerException; inner != null; inner = inner.InnerException)
                {
                    Console.WriteLine("  caused by: " + inner.Message);
                }

                return 1;
            }
            finally
            {
                // Runs on success, after a hardware exception, and when any other exception
                // escapes.
                controller.Dispose();
            }
        }

        private static void Show(string call, object response)
        {
            // Newtonsoft turns a null response into "null", so Show never throws on an empty
            // result.
            Console.WriteLine(call + ": " + JsonConvert.SerializeObject(response));
        }

        private static void LockAndUnlock(ProtocolHandler handler, IController controller)
        {
            // The controller is assigned before Lock, because the handler works on its controller
            // between Lock and Unlock.
            handler.Controller = controller;
            handler.Lock();
            handler.Unlock();
            // The cast assumes the handler exposes a boolean transaction result and throws
            // InvalidCastException otherwise.
            Console.WriteLine(handler.GetType().Name + " result: " + ((ITransactionResult<bool>)handler).Result);
        }
    }
}
