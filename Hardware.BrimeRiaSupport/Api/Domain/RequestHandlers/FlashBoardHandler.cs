/*
 * Flashes a board from a JSON file of steps. The whole file is read and parsed first. The handler
 * then opens the pipe, clears pending input (sending a halt when bytes are waiting) and enters
 * flashing mode. It sends each step's header and optional payload, reading up to the 'A'
 * acknowledgement byte after every write, and a reset request ends the run. Progress goes to
 * ProcessInfoEvent subscribers. Any exception becomes a failure report and an ERROR_UNDEFINED
 * response rather than being rethrown, and the pipe is closed in every outcome.
 */
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Domain.RequestWriters;
using Hardware.BrimeRiaSupport.Api.Domain.ResponseReaders;
using Hardware.BrimeRiaSupport.Api.Models.BoardFlashing;
using Hardware.BrimeRiaSupport.Api.Models.Requests;
using Hardware.BrimeRiaSupport.Api.Models.Responses;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Hardware.BrimeRiaSupport.Api.Domain.RequestHandlers
{
    /// <summary>
    /// Progress snapshot: Current of Total steps done. Success is false only on the failure report.
    /// </summary>
    public class FlashBoardHandlerEventArgs : EventArgs
    {
        public FlashBoardHandlerEventArgs(string message, int current, int total, bool success)
        {
            Message = message;
            Current = current;
            Total = total;
            Success = success;
        }

        public string Message { get; private set; }
        public int Current { get; }
        public int Total { get; }
        public bool Success { get; }
    }

    public class FlashBoardHandler : BasicRequestHandler<FlashBoardRequest, FlashBoardResponse>
    {
        /// <summary>
        /// Raised through SendProcessInfo. Most raises run as separate tasks, so ProcessRequest
        /// does not wait for subscribers and their order is not guaranteed.
        /// </summary>
        public event EventHandler<FlashBoardHandlerEventArgs> ProcessInfoEvent;

        public FlashBoardHandler(IBrimeRiaLogger logger, IBrimeRiaPipe pipe,
            IBrimeRiaRequestWriter<FlashBoardRequest> writer, IBrimeRiaResponseReader<FlashBoardResponse> reader)
            : base(logger, pipe, writer, reader)
        {
        }

        public override IBrimeRiaResponse ProcessRequest(IBrimeRiaRequest request)
        {
            // Counts the steps fully sent so far, for the failure report. Because total starts at
            // 1, a failure before parsing reports 0 of 1.
            int currentElement = 0;
            int total = 1;
            try
            {
                // Console logger at Info level, used only by the writers and readers built here
                // for the halt and reset requests. The handlers themselves log through Logger.
                BrimeRiaDebugLogger log = new BrimeRiaDebugLogger(LoggingLevels.Info, (level, message) => Console.WriteLine(message));

                HaltDataStreamRequestHandler halt = new HaltDataStreamRequestHandler(Logger, Pipe,
                    new BasicRequestWriter<HaltDataStreamRequest>(log, Pipe), new BasicResponseReader(log, new BasicResponseParser(), Pipe));


                var flashBinaryFile = request as FlashBoardRequest;
                string jsonFile = File.ReadAllText(flashBinaryFile.FilePath);
                // A deserialization error is logged and fails the whole file, so no step of a
                // malformed file is flashed.
                var jsonSettings = new JsonSerializerSettings
                {
                    Error = HandleDeserializationError

                };
                // The file is fully read and parsed before the port is touched, so a missing or
                // malformed file fails before anything is sent to the board.
                var commands = JsonConvert
                    .DeserializeObject<IEnumerable<FlashBoardCommandModel>>(jsonFile, jsonSettings)
                    .ToList();
                total = commands.Count;

                // Opened directly because the writes below go straight to Pipe, not through Writer
                // and Reader.
                Pipe.TryOpen();

                // Pending bytes mean the device is still sending, so the input is dropped and a
                // halt is sent. The halt handler opens and closes the pipe itself, and it treats a
                // timeout as success.
                if (Pipe.Port.BytesToRead > 0)
                {
                    Pipe.Port.DiscardInBuffer();
                    halt.ProcessRequest(new HaltDataStreamRequest());
                }

                // Reopens in case the halt handler closed the pipe. Any bytes still waiting are
                // then dropped so the first acknowledgement read does not meet stale input.
                Pipe.TryOpen();
                if (Pipe.Port.BytesToRead > 0)
                {
                    Pipe.Port.DiscardInBuffer();
                }

                // Progress reports run as separate tasks, so a slow subscriber does not hold up
                // port traffic.
                Task.Factory.StartNew(() => SendProcessInfo("Starting flash...", 0, total));
                Pipe.Write(new StartFlashingModeRequest());
                // Reads up to the 'A' acknowledgement before the next write. The returned bytes
                // are not used.
                Pipe.ReadTo(new[] { BrimeriaDataPackageConfiguration.DataTerminationValueForFlash });

                for (int i = 0; i < commands.Count; i++)
                {
                    FlashBoardCommandModel command = commands[i];
                    Pipe.Write(new FlashingSendHeaderRequest { Payload = command._header });
                    Pipe.ReadTo(new[] { BrimeriaDataPackageConfiguration.DataTerminationValueForFlash });

                    // A step with a null or empty payload sends only its header, so each step
                    // takes one or two acknowledged writes.
                    if (command._payload != null && command._payload.Length > 0)
                    {
                        Pipe.Write(new FlashingSendPayloadRequest { Payload = command._payload });
                        Pipe.ReadTo(new[] { BrimeriaDataPackageConfiguration.DataTerminationValueForFlash });
                    }

                    // Example with total 3: the loop reports "1 of 3" and "2 of 3". The "3 of 3"
                    // report is held back until after the reset below.
                    currentElement = i + 1;
                    if (currentElement != total)
                    {
                        // The lambda captures this copy, not currentElement, so a task that starts
                        // late still reports this iteration's number.
                        int reportedElement = currentElement;
                        Task.Factory.StartNew(() => SendProcessInfo($"{reportedElement} of {total}", reportedElement, total));
                    }
                }

                // After flashing the Device needs to send an Alert, which sould be catched by the GetResponse of the Last Request
                // So the Next Request needs to be a Reset (It shold reset the board and the restart in the Reset-was-successful-mode)
                var resetHandler = new ResetRequestHandler(Logger, Pipe,
                    new BasicRequestWriter<ResetRequest>(log, Pipe), new BasicResponseReader(log, new BasicResponseParser(), Pipe));
                // Runs the full handler path with the long timeout. If it throws, the catch below
                // reports a failure at the final step count.
                resetHandler.ProcessRequest(new ResetRequest());

                Task.Factory.StartNew(() => SendProcessInfo($"{total} of {total}", currentElement, total));
                return new FlashBoardResponse { StatusResponse = new BrimeriaStatusResponse(BrimeRiaStatusCodes.NO_ERROR) };
            }
            catch (Exception)
            {
                // Sent synchronously with Success false. Example: if the third of five steps
                // fails, currentElement is still 2, so the report reads "Flash process failed in 2
                // of 5". The exception is not rethrown.
                SendProcessInfo($"Flash process failed in {currentElement} of {total}", currentElement, total, false);
            }
            finally
            {
                Pipe.TryClose();
            }
            // Reached only after the catch, because the try returns on success.
            return new FlashBoardResponse { StatusResponse = new BrimeriaStatusResponse(BrimeRiaStatusCodes.ERROR_UNDEFINED) };
        }

        /// <summary>
        /// Logs each JSON error and leaves it unhandled, so deserialization throws.
        /// </summary>
        void HandleDeserializationError(object sender, Newtonsoft.Json.Serialization.ErrorEventArgs errorArgs)
        {
            var currentError = errorArgs.ErrorContext.Error.Message;
            Logger.Error("Flash file entry could not be read: {0}", currentError);
        }

        private void SendProcessInfo(string message, int current, int total, bool success = true)
        {
            // Every report is logged, even with no subscribers.
            Logger?.Debug(message);
            if (ProcessInfoEvent == null) return;
            // A subscriber's exception is swallowed, so a failing progress handler cannot stop or
            // fail the flash.
            try
            {
                ProcessInfoEvent(this, new FlashBoardHandlerEventArgs(message, current, total, success));
            }
            catch
            {
            }
        }
    }
}
