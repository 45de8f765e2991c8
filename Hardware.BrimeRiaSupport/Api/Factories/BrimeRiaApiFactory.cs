using System.IO.Ports;
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Domain;
using Hardware.BrimeRiaSupport.Api.Domain.RequestHandlers;
using Hardware.BrimeRiaSupport.Api.Domain.RequestWriters;
using Hardware.BrimeRiaSupport.Api.Domain.ResponseReaders;
using Hardware.BrimeRiaSupport.Api.Models;
using Hardware.BrimeRiaSupport.Api.Models.Requests;
using Hardware.BrimeRiaSupport.Api.Models.Responses;
using Hardware.BrimeRiaSupport.Helpers;

namespace Hardware.BrimeRiaSupport.Api.Factories
{
    /// <summary>
    ///     Factory class for the <see cref="IBrimeRiaAPI" />.
    /// </summary>
    public static class BrimeRiaApiFactory
    {
        /// <summary>
        ///     Instantiates a new instance of a <see cref="IBrimeRiaAPI" /> using the provided logger and pipe. 
        /// </summary>
        /// <param name="logger"><see cref="IBrimeRiaLogger"/> for logging. </param>
        /// <param name="pipe">
        ///     <see cref="IBrimeRiaPipe"/> representing the object and object members used to physically 
        ///     communicate to the brimeria hardware.
        /// </param>
        /// <returns><see cref="IBrimeRiaAPI"/> to be used for communicating to a M3W. </returns>
        public static IBrimeRiaAPI Create(IBrimeRiaLogger logger, IBrimeRiaPipe pipe)
        {
            // Null argument checks for the logger and the pipe args.
            Throw.IfArgNull(() => logger);
            // Both arguments are checked before any handler is built, so a null fails here rather
            // than inside a handler constructor.
            Throw.IfArgNull(() => pipe);

            // Create our response parser.
            IBrimeRiaResponseParser parser = new BasicResponseParser();

            // Create each of the handlers responsible for processing the various request and response messages.
            // Note they will all share a common pipe object.
            IBrimeRiaRequestHandler getDeviceInfoHandler = CreateGetDeviceInfoHandler(logger, parser, pipe);
            // Every handler gets its own writer and reader, but all of them share the single
            // parser and pipe created above.
            IBrimeRiaRequestHandler flashLedHandler = CreateFlashLedHandler(logger, parser, pipe);
            IBrimeRiaRequestHandler resetHandler = CreateResetHandler(logger, parser, pipe);
            IBrimeRiaRequestHandler configureHandler = CreateConfigureHandler(logger, parser, pipe);
            IBrimeRiaRequestHandler sampleHandler = CreateSampleHandler(logger, parser, pipe);
            IBrimeRiaRequestHandler dataStreamHandler = CreateDataStreamHandler(logger, parser, pipe);
            IBrimeRiaRequestHandler haltDataStreamHandler = CreateHaltDataStreamHandler(logger, parser, pipe);
            IBrimeRiaRequestHandler getFirmwareVersionHandler = CreateGetFirmwareVersionHandler(logger, parser, pipe);
            // The provider constructor takes these handlers by position, so the argument order
            // below must match its parameter list.
            IBrimeRiaRequestHandler readSensorsHandler = CreateReadSensorsHandler(logger, parser, pipe);

            // Create the actual API Provider.
            return new BrimeRiaApiProvider(getDeviceInfoHandler, flashLedHandler, resetHandler, configureHandler,
                                              sampleHandler, dataStreamHandler, haltDataStreamHandler,
                                              getFirmwareVersionHandler, readSensorsHandler);
        }

        /// <summary>
        ///     Instantiates a new instance of a <see cref="IBrimeRiaAPI" /> using the provided logger and serial port. 
        /// </summary>
        /// <param name="logger"><see cref="IBrimeRiaLogger"/> for logging. </param>
        /// <param name="serialPort"> <see cref="SerialPort"/> that will be whose read/write methods will be 
        ///     used to communication with the measure ware.</param>
        /// <param name="settings"><see cref="BrimeRiaPipeSettings"/> object that describes the settings to configure the 
        ///     <see cref="BrimeRiaSerialPortPipe"/> to be used with the <see cref="BrimeRiaApiProvider"/> created with this
        ///     factory method.</param>
        /// <returns><see cref="IBrimeRiaAPI"/> to be used for communicating to a M3W. </returns>
        public static IBrimeRiaAPI Create(IBrimeRiaLogger logger, SerialPort serialPort, BrimeRiaPipeSettings settings = null)
        {
            // Null argument checks.
            Throw.IfArgNull(() => logger);
            // The settings argument is not checked; null is passed to the pipe as given.
            Throw.IfArgNull(() => serialPort);

            // Wrapping the port in a pipe lets this overload reuse the pipe-based Create,
            // including its null checks and handler wiring.
            IBrimeRiaPipe pipe = new BrimeRiaSerialPortPipe(logger, serialPort, settings);
            return Create(logger, pipe);
        }

        /// <summary>
        /// Device info has its own handler type, unlike firmware version and read sensors, which
        /// use the generic BasicRequestHandler.
        /// </summary>
        private static IBrimeRiaRequestHandler CreateGetDeviceInfoHandler(IBrimeRiaLogger logger,
                                                                             IBrimeRiaResponseParser parser,
                                                                             IBrimeRiaPipe pipe)
        {
            // Create the writer and reader.
            var writer = new BasicRequestWriter<DeviceInfoRequest>(logger, pipe);
            // The device-info reader needs the shared parser to turn raw pipe data into a typed
            // response.
            var reader = new GetDeviceInfoResponseReader(logger, parser, pipe);

            // Create the handler.
            return new GetDeviceInfoRequestHandler(logger, pipe, writer, reader);
        }

        /// <summary>
        /// Uses the generic handler, typed on request and response, with a fixed-message
        /// BasicRequestWriter.
        /// </summary>
        private static IBrimeRiaRequestHandler CreateGetFirmwareVersionHandler(IBrimeRiaLogger logger,
                                                                                  IBrimeRiaResponseParser parser,
                                                                                  IBrimeRiaPipe pipe)
        {
            // Create the writer.
            var writer = new BasicRequestWriter<ReadFirmwareVersionRequest>(logger, pipe);

            // Create the reader.
            var reader = new ReadFirmwareVersionResponseReader(logger, parser, pipe);

            // Create the handler.
            return new BasicRequestHandler<ReadFirmwareVersionRequest, DeviceInfoResponse>(logger, pipe, writer, reader, false);
        }

        /// <summary>
        /// Same generic pattern as firmware version: a typed writer, a request-specific reader and
        /// BasicRequestHandler.
        /// </summary>
        private static IBrimeRiaRequestHandler CreateReadSensorsHandler(IBrimeRiaLogger logger,
                                                                           IBrimeRiaResponseParser parser,
                                                                           IBrimeRiaPipe pipe)
        {
            // Create the writer and reader.
            var writer = new BasicRequestWriter<ReadSensorsRequest>(logger, pipe);

            // Create the reader.
            var reader = new ReadSensorsResponseReader(logger, parser, pipe);

            // Create the handler.
            return new BasicRequestHandler<ReadSensorsRequest, ReadSensorsResponse>(logger, pipe, writer, reader, false);
        }

        private static IBrimeRiaRequestHandler CreateFlashLedHandler(IBrimeRiaLogger logger,
                                                                        IBrimeRiaResponseParser parser,
                                                                        IBrimeRiaPipe pipe)
        {
            // Flash LED flow is a basic request/response where the response signifies that the flash process has been 
            //initiated and the board will respond when its completed.

            // Create the writer and reader.
            var writer = new BasicRequestWriter<FlashLedRequest>(logger, pipe);
            // Flash, reset and configure all read their reply with the plain BasicResponseReader
            // rather than a request-specific reader.
            var reader = new BasicResponseReader(logger, parser, pipe);

            // Create the handler.
            return new FlashLedRequestHandler(logger, pipe, writer, reader);
        }

        private static IBrimeRiaRequestHandler CreateResetHandler(IBrimeRiaLogger logger,
                                                                     IBrimeRiaResponseParser parser,
                                                                     IBrimeRiaPipe pipe)
        {
            // Create the writer and reader.
            var writer = new BasicRequestWriter<ResetRequest>(logger, pipe);
            // Reset pairs its own handler type with the plain response reader.
            var reader = new BasicResponseReader(logger, parser, pipe);

            // Create the handler.
            return new ResetRequestHandler(logger, pipe, writer, reader);
        }

        /// <summary>
        /// Configure and sample are the only requests with their own writer types instead of
        /// BasicRequestWriter&lt;T&gt;.
        /// </summary>
        private static IBrimeRiaRequestHandler CreateConfigureHandler(IBrimeRiaLogger logger,
                                                                         IBrimeRiaResponseParser parser,
                                                                         IBrimeRiaPipe pipe)
        {
            // Create the writer and reader.
            var writer = new ConfigureRequestWriter(logger, pipe);
            var reader = new BasicResponseReader(logger, parser, pipe);

            // Create the handler.
            return new ConfigureRequestHandler(logger, pipe, writer, reader);
        }

        private static IBrimeRiaRequestHandler CreateSampleHandler(IBrimeRiaLogger logger,
                                                                      IBrimeRiaResponseParser parser,
                                                                      IBrimeRiaPipe pipe)
        {
            // Create the writer and reader.
            var writer = new SampleRequestWriter(logger, pipe);
            // Sample has a custom writer, reader and handler, so all three must stay in step when
            // the sample format changes.
            var reader = new SampleResponseReader(logger, parser, pipe);

            // Create the handler.
            return new SampleRequestHandler(logger, pipe, writer, reader);
        }

        private static IBrimeRiaRequestHandler CreateDataStreamHandler(IBrimeRiaLogger logger,
                                                                          IBrimeRiaResponseParser parser,
                                                                          IBrimeRiaPipe pipe)
        {
            // Create the writer and reader.
            var writer = new BasicRequestWriter<DataStreamRequest>(logger, pipe);
            // Starting a stream uses a fixed-message writer; only the reader and handler are
            // specific to streaming.
            var reader = new DataStreamResponseReader(logger, parser, pipe);

            // Create the handler.
            return new DataStreamRequestHandler(logger, pipe, writer, reader);
        }

        private static IBrimeRiaRequestHandler CreateHaltDataStreamHandler(IBrimeRiaLogger logger,
                                                                              IBrimeRiaResponseParser parser,
                                                                              IBrimeRiaPipe pipe)
        {
            // Create the writer and reader.
            var writer = new BasicRequestWriter<HaltDataStreamRequest>(logger, pipe);
            // Halting has its own reader and handler, separate from the stream-start pair above.
            var reader = new HaltDataStreamResponseReader(logger, parser, pipe);

            // Create the handler.
            return new HaltDataStreamRequestHandler(logger, pipe, writer, reader);
        }
    }
}
