// Plays the Node.js host's part for Startup.Invoke, and no more: it passes each input as Edge.js
// would (an ExpandoObject, callbacks as Func<object, Task<object>>) and prints each result and
// each callback. Arguments: the board's port (the board stand-in's path) and a flash file.
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Threading;
using System.Threading.Tasks;
using Hardware.BrimeRiaSupport.Api.Domain.RequestHandlers;
using Hardware.BrimeRiaSupport.TestConsole;
using Newtonsoft.Json;

namespace EdgeHost
{
    public static class Program
    {
        /// <summary>
        /// Each call is awaited in turn, so requests reach the board one at a time and in this
        /// order.
        /// </summary>
        public static async Task Main(string[] args)
        {
            var portName = args.Length > 0 ? args[0] : "/tmp/ttyBrimeRia";
            // A relative default, resolved against the working directory.
            var flashFile = args.Length > 1 ? args[1] : "examples/EdgeHost/flash.json";
            var startup = new Startup();
            var sampled = new ManualResetEventSlim();
            var flashed = new ManualResetEventSlim();

            // Comes first so the port is set before any board call; its error callback only
            // prints.
            await Call(startup, "setSerialPort", ("input", portName), ("notifyCOMError", Callback("notifyCOMError", null)));
            await Call(startup, "deviceInfo");
            await Call(startup, "boardFirmwareVersion");
            await Call(startup, "runReadSensors");
            await Call(startup, "flashLed");
            await Call(startup, "reset");
            await Call(startup, "runBulkConfigureForDefaults");
            await Call(startup, "runCustomConfigure", ("configData", "000003007C01"));
            await Call(startup, "runSample");
            // The first stream callback sets sampled, releasing the wait below.
            await Call(startup, "streamData", ("notifyStreamData", Callback("notifyStreamData", _ => sampled.Set())));
            // The wait's result is ignored, so after ten seconds without data the stream is halted
            // anyway.
            sampled.Wait(TimeSpan.FromSeconds(10));
            await Call(startup, "haltDataStream");
            await Call(startup, "runFlashBoard", ("filePath", flashFile), ("flashingInfoCallback", Callback("flashingInfoCallback", value =>
            {
                var report = (FlashBoardHandlerEventArgs)value;
                // Flashing counts as finished on the last step or on any failed step, e.g. Current
                // 5 of Total 5.
                if (report.Current == report.Total || !report.Success)
                {
                    flashed.Set();
                }
            })));
            flashed.Wait(TimeSpan.FromSeconds(30));
            await Call(startup, "deviceDisconnect");
            // Sends a name that is not a known function, to print what Invoke returns for it.
            await Call(startup, "notAFunction");
        }

        /// <summary>
        /// Wraps an optional action in the callback shape Edge.js passes, a function returning
        /// Task&lt;object&gt;, here always a completed null task.
        /// </summary>
        private static Func<object, Task<object>> Callback(string name, Action<object> then)
        {
            return value =>
            {
                Console.WriteLine(name + " <- " + Describe(value));
                then?.Invoke(value);
                return Task.FromResult<object>(null);
            };
        }

        private static async Task Call(Startup startup, string function, params (string Name, object Value)[] inputs)
        {
            // The ExpandoObject is used through IDictionary so that members can be set by string
            // name, as Edge.js builds its input.
            IDictionary<string, object> input = new ExpandoObject();
            input["function"] = function;
            foreach (var (name, value) in inputs)
            {
                input[name] = value;
            }

            Console.WriteLine(function + " -> " + Describe(await startup.Invoke(input)));
        }

        private static string Describe(object value)
        {
            // Strings print as they are, without JSON quotes; everything else, null included, is
            // serialized.
            return value as string ?? JsonConvert.SerializeObject(value);
        }
    }
}
