/*
 * Runs continuous sample capture on its own thread and hands each batch of readings to subscribers
 * through events. GetStream starts ReadMeasurements. That loop opens the pipe, reads one
 * multi-packet response with ReadBase, closes the pipe, splits each payload into id-and-float
 * readings and raises NotifyDataEvent. The streaming flag and the captureRunning event are shared
 * between the caller and that thread: pauseCapture and resumeCapture gate the loop between reads.
 * StopStream clears the flag, releases any pause, joins the thread and sends a halt request.
 */
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Domain.RequestHandlers;
using Hardware.BrimeRiaSupport.Api.Domain.RequestWriters;
using Hardware.BrimeRiaSupport.Api.Models.Requests;
using Hardware.BrimeRiaSupport.Api.Models.Responses;
using System;
using System.Linq;
using System.Threading;
using System.IO.Ports;
using JetBrains.Annotations;

namespace Hardware.BrimeRiaSupport.Api.Domain.ResponseReaders
{
    public class DataStreamReader : BaseResponseReader<SampleResponse>
    {
        /// <summary>
        /// Both events are raised on the reader thread, so handlers run there and not on the thread
        /// that called GetStream.
        /// </summary>
        public delegate void NotifyDataEventHandler(object source, SampleResponse response);
        public delegate void NotifyErrorEventHandler(object source, string errMsg);
        public event NotifyDataEventHandler NotifyDataEvent;
        public event NotifyErrorEventHandler NotifyErrorEvent;

        public DataStreamReader([NotNull] IBrimeRiaLogger logger, [NotNull] IBrimeRiaResponseParser parser, [NotNull] IBrimeRiaPipe pipe)
            : base(logger, parser, pipe)
        {
        }

        private Thread readStream;
        public bool streaming = false;
        /// <summary>
        /// Created signaled, so capture runs unpaused until pauseCapture resets it.
        /// </summary>
        private readonly ManualResetEventSlim captureRunning = new ManualResetEventSlim(true);

        public object UseLongTimeout { get; private set; }

        protected virtual void OnNotifyDataEvent(SampleResponse response)
        {
            if (NotifyDataEvent != null) NotifyDataEvent(this, response);
        }

        protected virtual void OnNotifyErrorEvent(string errMsg)
        {
            if (NotifyErrorEvent != null) NotifyErrorEvent(this, errMsg);
        }

        /// <summary>
        /// Open failures are logged and rethrown, whereas closePipe writes its failures to the
        /// console and swallows them.
        /// </summary>
        public void openPipe()
        {

            try
            {
                Logger.Debug("Opening pipe...");
                Pipe.TryOpen();
            }
            catch (Exception ex)
            {

                Logger.Error(ex, "There was a problem processing the request in [{0}]", GetType().Name);
                throw;
            }
        }

        public void closePipe()
        {
            try
            {
                Pipe.TryClose();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        public void GetStream()
        {
            try
            {
                readStream = new Thread(ReadMeasurements);

                // The flag is set before the thread starts, so the loop condition already holds on
                // its first check.
                streaming = true;
                readStream.Start();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "There was a problem processing the request in [{0}]", GetType().Name);
                throw;
            }
        }

        /// <summary>
        /// The reader thread finishes the read it is in, then waits until resumeCapture or
        /// StopStream.
        /// </summary>
        public void pauseCapture()
        {
            captureRunning.Reset();
        }

        public void resumeCapture()
        {
            captureRunning.Set();
        }

        public IBrimeRiaResponse StopStream()
        {
            // When ReadMeasurements calls this after its loop, the flag is already false, so the
            // join is skipped and the thread never waits on itself.
            if (streaming != false)
            {
                streaming = false;
                // Signaling here wakes a paused reader thread so it can see the cleared flag and
                // leave its loop.
                captureRunning.Set();
                // Waits for the reader thread to finish its read and its own halt, so the halt
                // below does not share the pipe with it.
                readStream.Join();
            }
            // The halt is sent in every case, through a new writer and halt reader sharing this
            // pipe, and its response is returned.
            return new HaltDataStreamRequestHandler(Logger, Pipe, new BasicRequestWriter<HaltDataStreamRequest>(Logger, Pipe),
                new HaltDataStreamResponseReader(Logger, new BasicResponseParser(), Pipe)).ProcessRequest(new HaltDataStreamRequest());
        }

        public void ReadMeasurements()
        {
            while (streaming == true)
            {
                var sampleResponse = new SampleResponse();
                try
                {
                    Pipe.TryOpen();
                    BaseResponse readBaseResponse = ReadBase();
                    Pipe.TryClose();

                    sampleResponse.StatusResponse = readBaseResponse.StatusResponse;

                    foreach (var packet in readBaseResponse.Packets)
                    {
                        // Each payload is cut into SampleReadingSize chunks. Byte 0 is the reading
                        // id, and BitConverter reads a float in host byte order from the first
                        // four bytes after it.
                        for (int i = 0; i < packet.Payload.Length; i = i + BrimeriaDataPackageConfiguration.SampleReadingSize)
                        {
                            var sample = new byte[BrimeriaDataPackageConfiguration.SampleReadingSize];
                            Array.Copy(packet.Payload, i, sample, 0, BrimeriaDataPackageConfiguration.SampleReadingSize);
                            byte id = sample[0];
                            float value = BitConverter.ToSingle(sample.Skip(1).ToArray(), 0);
                            sampleResponse.Readings.Add(new SampleReading(id, value));

                        }
                    }

                    OnNotifyDataEvent(sampleResponse);

                }
                catch (PacketValidationException exc)
                {
                    Logger.Error(exc, "Error on DataStreamReader");
                }
                catch (Exception exc)
                {
                    Logger.Fatal(exc, "Fatal exception on DataStreamReader");
                    OnNotifyErrorEvent("STREAMING_STOPPED");
                    streaming = false;
                }
                // Blocks here between reads while capture is paused.
                captureRunning.Wait();
            }
            // After the loop ends the pipe is closed and a halt request is sent, so the device
            // stops streaming even when the loop ended on an error. A halt that fails, as when the
            // device is gone, is logged.
            closePipe();
            try
            {
                StopStream();
            }
            catch (Exception exc)
            {
                Logger.Error(exc, "Error on DataStreamReader");
            }
        }

        public override IBrimeRiaResponse Read(IBrimeRiaRequest request = null)
        {
            throw new NotSupportedException();
        }

    }
}
