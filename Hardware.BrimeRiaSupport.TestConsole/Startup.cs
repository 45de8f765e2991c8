/*
 * Drives a serial-port device, either from a command loop fed by a script file or the console, or
 * from a host that calls Invoke with a function name and callbacks. Nearly every device operation
 * builds a fresh SerialPort from the saved settings through SetupNewSerialPort, and most go
 * through RunApiCommand, which makes a new API object per call. All output goes through the shared
 * displayHandler. Invoke keeps static state between calls: the stream reader and the host
 * callbacks. For that reason, streamData must run before haltDataStream or deviceDisconnect, and
 * setSerialPort must run before COM errors can reach the host.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Domain;
using Hardware.BrimeRiaSupport.Api.Factories;
using Hardware.BrimeRiaSupport.Api.Models.Requests;
using Hardware.BrimeRiaSupport.TestConsole.Api;
using Hardware.BrimeRiaSupport.Api.Domain.RequestWriters;
using Hardware.BrimeRiaSupport.Api.Models;
using System.Linq.Expressions;
using Hardware.BrimeRiaSupport.Api.Domain.RequestHandlers;
using Hardware.BrimeRiaSupport.Api.Domain.ResponseReaders;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using System.IO;

namespace Hardware.BrimeRiaSupport.TestConsole
{
    public class Startup
    {
        // Settings
        static Properties.Settings _settings = Properties.Settings.Default;
        /// <summary>
        /// Set only in Main, so DisplayMenu and GetUserCommand need Main to have run first.
        /// </summary>
        private static CommandParser _commandParser;

        // Display handlers
        static BaseInfoWriter displayHandler = new ConsoleInfoWriter();

        //stream variable
        static DataStreamReader readStream;

        /// <summary>
        /// Host callbacks, stored by the Invoke cases streamData, runFlashBoard and setSerialPort.
        /// Each stays null until its case has run once.
        /// </summary>
        static Func<object, Task<object>> notifyStreamData;
        static Func<object, Task<object>> notifyFlashStatus;
        static Func<object, Task<object>> notifyCOMError;

        /// <summary>
        /// Code page 437, which every serial port here uses, is not built into .NET.
        /// </summary>
        static Startup()
        {
            // Must run before the first SetupNewSerialPort, which asks for code page 437 by
            // number.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Runs commands from the script file named by the first argument, or else from the
        /// console, until Exit. A second argument sends the output to that file instead of the
        /// console. A command that fails writes its message and the next command is read.
        /// </summary>
        public static void Main(string[] args)
        {
            _commandParser = new CommandParser();
            // A second argument redirects displayHandler before the command manager is built, so a
            // script run writes its output to the file as well.
            var fileWriter = args.Length > 1 ? new FileInfoWriter(args[1]) : null;
            if (fileWriter != null)
            {
                displayHandler = fileWriter;
            }

            ICommandManager commandManager = args.Length > 0
                ? new FileCommandManager(_commandParser, args[0], displayHandler)
                : new ConsoleCommandManager(_commandParser);
            try
            {
                DisplaySerialSettings();
                CommandInput input;
                // The loop ends only on Exit. The first Exit stops it, even in a script with lines
                // after it.
                while ((input = commandManager.GetNextCommand()).Command != ConsoleCommands.Exit)
                {
                    try
                    {
                        // The inner try keeps one failing command from ending the loop. Only the
                        // exception message is written, not the stack trace.
                        RunCommand(input);
                    }
                    catch (Exception e)
                    {
                        displayHandler.WriteLine(BaseInfoWriter.TextTypes.Error, e.Message);
                    }
                }
            }
            finally
            {
                // Restores a console writer so nothing later writes to the disposed file writer,
                // for example a host call through Invoke.
                commandManager.Dispose();
                fileWriter?.Dispose();
                displayHandler = new ConsoleInfoWriter();
            }
        }

        private static void RunCommand(CommandInput input)
        {
            switch (input.Command)
            {
                case ConsoleCommands.SetSerialPort:
                    // The settings are shown again so the new port name can be confirmed.
                    displayHandler.WriteLine(SetSerialPort(GetParameter(input, "Port name: ")));
                    DisplaySerialSettings();
                    break;
                case ConsoleCommands.RunGetDeviceInfo:
                    displayHandler.DisplayAsText(RunApiCommand(a => a.GetDeviceInfo()));
                    break;
                case ConsoleCommands.RunGetFirmwareVersion:
                    displayHandler.DisplayAsText(RunApiCommand(a => a.GetFirmwareVersion()));
                    break;
                case ConsoleCommands.RunReadSensors:
                    displayHandler.DisplayAsText(RunApiCommand(a => a.ReadSensors()));
                    break;
                case ConsoleCommands.RunFlashLed:
                    displayHandler.DisplayAsText(RunApiCommand(a => a.FlashLed()));
                    break;
                case ConsoleCommands.RunReset:
                    // The reset's own response is discarded. Only the response to the halt that
                    // follows it is shown.
                    RunApiCommand(a => a.Reset());
                    displayHandler.DisplayAsText(RunApiCommand(a => a.HaltDataStream()));
                    break;
                case ConsoleCommands.RunBulkConfigureForDefaults:
                    displayHandler.WriteLine(RunBulkConfigureForDefaults());
                    break;
                case ConsoleCommands.RunSample:
                    // The stream is halted before the sample result is displayed, so the device is
                    // left stopped even if displaying fails.
                    var sampleRequest = new SampleRequest(1);
                    var sampleResult = RunApiCommand(a => a.Sample(sampleRequest));
                    RunApiCommand(a => a.HaltDataStream());
                    displayHandler.DisplayAsText(sampleResult);
                    break;
                case ConsoleCommands.RunStream:
                    displayHandler.DisplayAsText(RunApiCommand(a => a.DataStream(new DataStreamRequest())));
                    break;
                case ConsoleCommands.ReadStreamMine:
                    // Starts the stream with its own short-lived port, then reads it on a new
                    // port. ReadStream alone sends no DataStream request first.
                    displayHandler.DisplayAsText(RunApiCommand(a => a.DataStream(new DataStreamRequest())));
                    ReadStream();
                    break;
                case ConsoleCommands.ReadStream:
                    ReadStream();
                    break;
                case ConsoleCommands.RunHaltDataStream:
                    displayHandler.DisplayAsText(RunApiCommand(a => a.HaltDataStream()));
                    break;
                case ConsoleCommands.ApplyConfigFile:
                    // A missing file makes File.ReadAllText throw, and Main reports the exception
                    // message.
                    var request = GenerateRequestFromConfigFile(File.ReadAllText(GetParameter(input, "Solution file: ")));
                    // Null means validation or the service call failed, and the reasons have
                    // already been written.
                    if (request != null)
                    {
                        displayHandler.DisplayAsText(RunApiCommand(a => a.Configure(request)));
                    }
                    break;
                case ConsoleCommands.FlashBoard:
                    FlashBoard(GetParameter(input, "Flash file: "));
                    break;
                default:
                    displayHandler.WriteLine(BaseInfoWriter.TextTypes.Invalid, "That is not a command.");
                    break;
            }
        }

        /// <summary>
        /// The first parameter of the script line, else what the user types at the prompt.
        /// </summary>
        private static string GetParameter(CommandInput input, string message)
        {
            // For example, the script line with the parameter COM3 yields "COM3" without
            // prompting. With no parameters, the message becomes the prompt.
            return input.Params.Count > 0 ? input.Params[0].ToString() : displayHandler.ReadLine(message);
        }

        /// <summary>
        /// Reads the running stream as streamData does, showing each sample, until Enter is pressed;
        /// then halts the stream and shows the halt's response.
        /// </summary>
        private static void ReadStream()
        {
            // The reader gets its own port and logger, separate from the port that RunApiCommand
            // used to start the stream.
            var logBrimeRia = NewLogger();
            var reader = new DataStreamReader(logBrimeRia, new BasicResponseParser(), new BrimeRiaSerialPortPipe(logBrimeRia, SetupNewSerialPort(), NewPipeSettings()));
            reader.NotifyDataEvent += (source, response) => displayHandler.DisplayAsText(response);
            reader.NotifyErrorEvent += (source, errMsg) => displayHandler.WriteLine(BaseInfoWriter.TextTypes.Error, errMsg);
            reader.GetStream();
            // Blocks this thread. Samples arrive through NotifyDataEvent while it waits.
            displayHandler.ReadLine("Press Enter to stop the stream..." + Environment.NewLine);
            displayHandler.DisplayAsText(reader.StopStream());
        }

        /// <summary>
        /// Flashes the board from the file as runFlashBoard does, but to its end on this thread,
        /// writing each progress report as it comes.
        /// </summary>
        private static void FlashBoard(string filePath)
        {
            // The using disposes the port only after ProcessRequest has returned or thrown.
            using (var flashPort = SetupNewSerialPort())
            {
                var logBrimeRia = NewLogger();
                var flashPipe = new BrimeRiaSerialPortPipe(logBrimeRia, flashPort, NewPipeSettings());
                var handler = new FlashBoardHandler(logBrimeRia, flashPipe, new BasicRequestWriter<FlashBoardRequest>(logBrimeRia, flashPipe),
                    new FlashBoardResponseReader(logBrimeRia, new BasicResponseParser(), flashPipe));
                // Each progress message is written synchronously on the thread that raises the
                // event.
                handler.ProcessInfoEvent += (sender, args) => displayHandler.WriteLine(args.Message);
                displayHandler.DisplayAsText(handler.ProcessRequest(new FlashBoardRequest(filePath)));
            }
        }

        private static BrimeRiaDebugLogger NewLogger()
        {
            // Logs at Trace level and ignores the level argument, so every message is written with
            // the Debug text type.
            return new BrimeRiaDebugLogger(LoggingLevels.Trace, (level, message) => displayHandler.WriteLine(BaseInfoWriter.TextTypes.Debug, message));
        }

        private static BrimeRiaPipeSettings NewPipeSettings()
        {
            // The same four timeout values are set by hand in Invoke, RunBulkConfigureForDefaults
            // and RunApiCommand.
            return new BrimeRiaPipeSettings { ReadTimeout = 5000, WriteTimeout = 1000, LongReadTimeout = 10000, LongWriteTimeout = 10000 };
        }

        /// <summary>
        /// Both handlers call the host callbacks directly. The data handler throws if its callback
        /// is unset; an error with no error callback set is not reported.
        /// </summary>
        public static void captureData(object readStream , IBrimeRiaResponse response )
        {
            // The Task that the host callback returns is discarded, so the reader does not wait
            // for the host.
            notifyStreamData(response);
        }
        public static void captureErrorInStreaming(object readStream, string errMsg)
        {
            notifyCOMError?.Invoke(errMsg);
        }

        public async Task<object> Invoke(dynamic input)
        {
            // Stays the empty string only if a case sets no output.
            object output = "";

            // The logger, parser and settings are built on every call, but only streamData and
            // runFlashBoard use them.
            BrimeRiaDebugLogger logBrimeRia = new BrimeRiaDebugLogger(LoggingLevels.Trace, (level, message) =>
                        displayHandler.WriteLine(BaseInfoWriter.TextTypes.Debug, message));
            BasicResponseParser responseParser = new BasicResponseParser();
            BrimeRiaPipeSettings settings = new BrimeRiaPipeSettings();
            settings.ReadTimeout = 5000;
            settings.WriteTimeout = 1000;
            settings.LongReadTimeout = 10000;
            settings.LongWriteTimeout = 10000;
            try
            {
                // A function value that is not a string becomes null and falls through to the
                // default case.
                switch (input.function as string)
                {
                    case "boardFirmwareVersion":
                        output = RunApiCommand(a => a.GetFirmwareVersion()); break;
                    case "runReadSensors":
                        output = RunApiCommand(a => a.ReadSensors()); break;
                    case "deviceInfo":
                        output = RunApiCommand(a => a.GetDeviceInfo()); break;
                    case "flashLed":
                        output = RunApiCommand(a => a.FlashLed()); break;
                    case "reset":
                        Console.WriteLine("Resetting device...");
                        // As in RunCommand, only the halt response is returned.
                        RunApiCommand(a => a.Reset());
                        Console.WriteLine("Halting stream data...");
                        output = RunApiCommand(a => a.HaltDataStream()); break;
                    case "runBulkConfigureForDefaults":
                        output = RunBulkConfigureForDefaults();
                        break;
                    case "runCustomConfigure":
                        try
                        {
                            var configData = (string)input.configData;
                            // The config data is used as the raw result directly. No validation or
                            // service step runs here, unlike ApplyConfigFile.
                            var request = ApiService.BuildRequest(new RawCalculationResult() { RawConfigData = configData });
                            output = RunApiCommand(p => p.Configure(request));
                        }
                        catch (System.Net.WebException)
                        {
                            Console.WriteLine("Internet not connected!!!");
                            output = "Could not connect to internet. Please check your connection settings";
                        }
                        catch (JsonSerializationException)
                        {
                            Console.WriteLine("Invalid settings file!!!");
                            output = "Could not load the setting. Please choose a valid setting file";
                        }
                        catch (Exception e)
                        {
                            output = e.ToString();
                        }
                        break;
                    case "streamData":
                        var dataStreamRequest = new DataStreamRequest() { };
                        // The DataStream request goes out on a port that RunApiCommand disposes
                        // before it returns. The reader below opens another one.
                        output = RunApiCommand(a => a.DataStream(dataStreamRequest));

                        var port = SetupNewSerialPort();
                        var pipe = new BrimeRiaSerialPortPipe(logBrimeRia, port, settings);
                        // Replaces the stored reader reference. haltDataStream and
                        // deviceDisconnect use only the latest one.
                        readStream = new DataStreamReader(logBrimeRia, responseParser, pipe);
                        readStream.NotifyDataEvent += captureData;
                        readStream.NotifyErrorEvent += captureErrorInStreaming;
                        // Stored after subscribing but before GetStream, so captureData has a
                        // target for the first sample.
                        notifyStreamData = (Func<object, Task<object>>)input.notifyStreamData;
                        readStream.GetStream();
                        break;
                    case "runSample":
                        var sampleRequest = new SampleRequest(1);
                        // Same order as RunCommand: sample, halt, then return the sample result.
                        var sampleResult = RunApiCommand(a => a.Sample(sampleRequest));
                        RunApiCommand(a => a.HaltDataStream());
                        output = sampleResult;
                        break;
                    case "haltDataStream":
                        // Without an earlier streamData, readStream is null. The resulting
                        // exception is caught below and returned as text.
                        output = readStream.StopStream();
                        break;

                    case "runFlashBoard":
                        // A filePath that is not a string makes the dynamic conversion throw, and
                        // the outer catch returns it as text.
                        string filePath = input.filePath;

                        // The flash runs on Task.Run and is not awaited. "done" comes back
                        // straight away and the port is disposed once flashing ends; progress
                        // reaches the host only through flashingInfoCallback.
                        var flashPort = SetupNewSerialPort();
                        {
                            var flashPipe = new BrimeRiaSerialPortPipe(logBrimeRia, flashPort, settings);

                            var flashWriter = new BasicRequestWriter<FlashBoardRequest>(logBrimeRia, flashPipe);
                            var flashReader = new FlashBoardResponseReader(logBrimeRia, new BasicResponseParser(), flashPipe);

                            var handler = new FlashBoardHandler(logBrimeRia, flashPipe, flashWriter, flashReader);
                            notifyFlashStatus = (Func<object, Task<object>>)input.flashingInfoCallback;
                            // Each progress event starts a separate task for the host callback.
                            // Reports may therefore reach the host in a different order from the
                            // one they were raised in, and the handler never waits for them.
                            handler.ProcessInfoEvent += (object sender, FlashBoardHandlerEventArgs args) => {
                                Task.Factory.StartNew(() =>
                                {
                                    return notifyFlashStatus(args);
                                });
                            };
                            // ContinueWith runs whether ProcessRequest succeeds or throws, so the
                            // port is disposed in both cases. The flash result itself is never
                            // returned to the host.
                            var task = Task.Run(() => handler.ProcessRequest(new FlashBoardRequest(filePath))).ContinueWith(t => flashPort.Dispose());
                            output = "done";
                            break;
                        }
                    // The error callback is stored here, so COM errors can only be reported once
                    // setSerialPort has been called. Until then notifyCOMError is null and an
                    // IOException is only returned as text.
                    case "setSerialPort":
                        notifyCOMError = (Func<object, Task<object>>)input.notifyCOMError;
                        // A non-string input becomes null, which SetSerialPort answers with its
                        // no-port message.
                        output = SetSerialPort(input.input as string);
                        break;
                    case "deviceDisconnect":
                        {
                            try
                            {
                                // The pipe is closed before the stream is stopped. If either step
                                // throws, the exception text replaces "done".
                                readStream.closePipe();
                                readStream.StopStream();
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex);
                                output = ex.ToString();
                                break;
                            }
                            output = "done";
                            break;
                        }
                    // Any unrecognised function name, or a null one, returns device info.
                    default: output = RunApiCommand(a => a.GetDeviceInfo()); break;

                }
            }
            catch (System.IO.IOException e)
            {
                // The host hears about the error twice: once through the callback, if it is set,
                // and once in the returned text.
                notifyCOMError?.Invoke(e.ToString());
                output = e.ToString();
            }
            catch (Exception e)
            {
                output = e.ToString();
            }
            return output;
        }

        private static string SetSerialPort(string comPort)
        {
            // Empty or whitespace names leave the saved setting unchanged.
            if (String.IsNullOrWhiteSpace(comPort))
                return "No port name specified. No changes made.";

            // Saved to the settings store, so the next SetupNewSerialPort and later runs of the
            // program use the new name.
            _settings.PortName = comPort;
            _settings.Save();

            return "Port changed";

        }
        private static ConfigureRequest GenerateRequestFromConfigFile(string fileText)
        {
            // Validation is local. The web service at _settings.ApiUrl is called only for a
            // solution that passes it.
            var solution = ApiService.ParseSolution(fileText);
            var solutionValidation = solution.Validate();

            // Failed to Validate the solution:
            if (!solutionValidation.IsValid)
                foreach (var validationElement in solutionValidation.Elements)
                    displayHandler.WriteLine(BaseInfoWriter.TextTypes.Error, validationElement.ValidationMessage);
            else
            {
                displayHandler.WriteLine(BaseInfoWriter.TextTypes.Debug, ">>> Contacting service to retrieve Raw bytes...");
                var calcResult = ApiService.GetRawCalculationResultFromService(_settings.ApiUrl, solution);
                // Succeeded in Validating the solution:
                if (calcResult.Succeeded)
                    return ApiService.BuildRequest(calcResult);
                else
                {
                    // A service failure is reported through its error elements, and the method
                    // falls through to return null.
                    foreach (var validationElement in calcResult.Errors.Elements)
                        displayHandler.WriteLine(BaseInfoWriter.TextTypes.Error, validationElement.ValidationMessage);
                }
            }
            return null;
        }
        private static string RunBulkConfigureForDefaults()
        {
            // Configuration image in hex digits, used as-is.
            string hexString = "00000000000000000000000000000000000000000000000000000000000000000000000001042000030000000202000000000" +
                "00000000000000000000000000000000000000000000000000000000000000000000000010000FF000100000000000000000000000000000000000000" +
                "00000010000000000000000000000000000000020000104000000000100000080070000010000000000000000000000000000000000000000000000" +
                "00000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000" +
                "00000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000" +
                "00000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000" +
                "00000000000000000000000000000000000000000000000000000000000000000010000000001000000000000000000000000000000000000000000" +
                "000100000000000000000000000000000000001040000000001000000800700000300010000000000000000000000000000000000000000000000000" +
                "00000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000" +
                "00000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000" +
                "00000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000" +
                "00000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000" +
                "000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000";

            // Reads the hex string two characters at a time, one byte per pair; for example
            // "01042000" becomes the bytes 0x01, 0x04, 0x20, 0x00. The string holds an even number
            // of digits, so the last pair is whole.
            var configBytes = Enumerable.Range(0, hexString.Length)
                .Where(x => x % 2 == 0)
                .Select(x => Convert.ToByte(hexString.Substring(x, 2), 16))
                .ToArray();
            // The request wraps the bytes parsed above, one byte per pair of digits.
            var request = new ConfigureRequest(configBytes);
            using (var port = SetupNewSerialPort())
            {
                var settings = new BrimeRiaPipeSettings();
                settings.ReadTimeout = 5000;
                settings.WriteTimeout = 1000;
                settings.LongReadTimeout = 10000;
                settings.LongWriteTimeout = 10000;
                var api = BrimeRiaApiFactory.Create(new BrimeRiaDebugLogger(LoggingLevels.Debug, (level, message) => displayHandler.WriteLine(BaseInfoWriter.TextTypes.Debug, message)), port, settings);
                // The configure response is discarded. The method returns "done" whenever no
                // exception is thrown.
                RunApiCommand(p => p.Configure(request));
                return "done";
            }

        }

        delegate void triggerCode();

        private static object RunApiCommand(Expression<Func<IBrimeRiaAPI, IBrimeRiaResponse>> apiCommand)
        {
            // Only a direct method call on the parameter is accepted, such as a => a.FlashLed(). A
            // body like a => null is not a MethodCallExpression and is rejected.
            var call = apiCommand.Body as MethodCallExpression;
            if (call == null) throw new ArgumentException("The API expression supplied does not resolve to an API method call.");

            // Each call opens and disposes its own port, so a response must be fully read before
            // the command returns. Anything that keeps reading afterwards needs a new port, as the
            // stream reader does.
            using (var port = SetupNewSerialPort())
            {
                displayHandler.WriteLine(BaseInfoWriter.TextTypes.Debug, Environment.NewLine + ">>Initializing firmware api...");

                var settings = new BrimeRiaPipeSettings();
                settings.ReadTimeout = 5000;
                settings.WriteTimeout = 1000;
                settings.LongReadTimeout = 10000;
                settings.LongWriteTimeout = 10000;

                var api = BrimeRiaApiFactory.Create(new BrimeRiaDebugLogger(LoggingLevels.Trace, (level, message) => displayHandler.WriteLine(BaseInfoWriter.TextTypes.Debug, message)), port, settings);
                // The expression is compiled anew on every call and then run against the fresh
                // API.
                return apiCommand.Compile()(api);
            }
        }
        private static List<string> FormatSettings(List<SupportedSettingInfo> settingInfos)
        {
            // Max throws on an empty list. For example, IDs "A1" and "B123" give a width of 4, so
            // "A1" becomes "A1   (Int32)".
            var maxFirmwareWidth = settingInfos.Max(i => i.FirmwareID.Length);
            return settingInfos.Select(i => i.FirmwareID.PadRight(maxFirmwareWidth, ' ')
                + " (" + GetTypeName(i.Type) + ")").ToList();
        }
        private static string GetTypeName(Type type)
        {
            // For example, int? is shown as Int32 instead of Nullable`1.
            return GetWorkingType(type).Name;
        }
        private static Type GetWorkingType(Type type)
        {
            var nullableType = Nullable.GetUnderlyingType(type);
            return nullableType ?? type;
        }
        static SerialPort SetupNewSerialPort()
        {
            // Returns an unopened port built from the saved name, baud rate and parity. StopBits
            // is always One here, while the stored StopBits setting is only displayed.
            return new SerialPort(_settings.PortName, _settings.BaudRate, _settings.Parity)
            {
                Encoding = Encoding.GetEncoding(437), // extended ascii
                StopBits = StopBits.One,
            };
        }
        static void DisplaySerialSettings()
        {
            StringBuilder serialPortSettingsBuilder = new StringBuilder();
            serialPortSettingsBuilder.AppendLine("Serial Port Settings");
            serialPortSettingsBuilder.AppendLine("===========================");

            serialPortSettingsBuilder.AppendLine(" Port:      " + _settings.PortName);
            serialPortSettingsBuilder.AppendLine(String.Format(" Baud:      {0}", _settings.BaudRate));
            serialPortSettingsBuilder.AppendLine(String.Format(" Parity:    {0}", _settings.Parity));
            // The stop bits shown come from the settings, not from the value that
            // SetupNewSerialPort applies.
            serialPortSettingsBuilder.AppendLine(String.Format(" Stop Bits: {0}", _settings.StopBits));
            serialPortSettingsBuilder.AppendLine();
            displayHandler.WriteLine(BaseInfoWriter.TextTypes.Settings, serialPortSettingsBuilder.ToString());
        }
        static void DisplayMenu()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("Menu");
            stringBuilder.AppendLine("===============================");
            var commands = _commandParser.SupportedCommands();
            foreach (var command in commands)
            {
                // None is a parse result only, so it is left out of the menu.
                if (command == ConsoleCommands.None)
                    continue;
                var primaryInputKeyword = _commandParser.GetPrimaryUserInput(command);
                // Keywords are padded to 10 characters so the command names line up. Longer
                // keywords push their names out of line.
                stringBuilder.AppendLine(String.Format(" {0} - {1}", primaryInputKeyword.PadRight(10, ' '), command));
            }
            stringBuilder.AppendLine();
            stringBuilder.Append("Please enter a command: ");
            // Uses Write with no trailing newline, so the user's input follows the prompt on the
            // same line.
            displayHandler.Write(stringBuilder.ToString());
        }
        static ConsoleCommands GetUserCommand()
        {
            // Reads straight from the console, even when displayHandler writes to a file.
            var userInput = Console.ReadLine();
            return _commandParser.Parse(userInput);
        }
    }
}
