namespace Hardware.BrimeRiaSupport.Api.Domain
{
    using System;
    using Hardware.BrimeRiaSupport.Api.Contracts;
    using Hardware.BrimeRiaSupport.Api.Models.Requests;
    using Hardware.BrimeRiaSupport.Api.Models.Responses;
    using Hardware.BrimeRiaSupport.Helpers;

    /// <summary>
    /// Provides a common contract interface to a BrimeRia hardware device.
    /// </summary>
    /// <seealso cref="Hardware.BrimeRiaSupport.Api.Contracts.IBrimeRiaAPI" />
    public class BrimeRiaApiProvider : IBrimeRiaAPI
    {
        /// <summary>
        /// Each handler serves only its matching method. The constructor parameters all share one
        /// type, so swapped arguments still compile.
        /// </summary>
        private readonly IBrimeRiaRequestHandler getDeviceInfoHandler;
        private readonly IBrimeRiaRequestHandler flashLedHandler;
        private readonly IBrimeRiaRequestHandler resetHandler;
        private readonly IBrimeRiaRequestHandler configureHandler;
        private readonly IBrimeRiaRequestHandler sampleHandler;
        private readonly IBrimeRiaRequestHandler dataStreamHandler;
        private readonly IBrimeRiaRequestHandler haltDataStreamHandler;
        private readonly IBrimeRiaRequestHandler getFirmwareVersionHandler;
        private readonly IBrimeRiaRequestHandler readSensorsHandler;

        /// <summary>
        /// Initializes a new instance of the <see cref="BrimeRiaApiProvider" /> class.
        /// </summary>
        public BrimeRiaApiProvider(IBrimeRiaRequestHandler getDeviceInfoHandler,
            IBrimeRiaRequestHandler flashLedHandler,
            IBrimeRiaRequestHandler resetHandler,
            IBrimeRiaRequestHandler configureHandler,
            IBrimeRiaRequestHandler sampleHandler,
            IBrimeRiaRequestHandler dataStreamHandler,
            IBrimeRiaRequestHandler haltDataStreamHandler,
            IBrimeRiaRequestHandler getFirmwareVersionHandler,
            IBrimeRiaRequestHandler readSensorsHandler)
        {
            // Handlers are not null-checked here; a null handler throws only when Process first
            // uses it.
            this.getDeviceInfoHandler = getDeviceInfoHandler;
            this.flashLedHandler = flashLedHandler;
            this.resetHandler = resetHandler;
            this.configureHandler = configureHandler;
            this.sampleHandler = sampleHandler;
            this.dataStreamHandler = dataStreamHandler;
            this.haltDataStreamHandler = haltDataStreamHandler;
            this.getFirmwareVersionHandler = getFirmwareVersionHandler;
            this.readSensorsHandler = readSensorsHandler;
        }

        /// <summary>
        /// Gets the BrimeRia device information.
        /// </summary>
        /// <returns></returns>
        public DeviceInfoResponse GetDeviceInfo()
        {
            return this.Process<DeviceInfoRequest, DeviceInfoResponse>(this.getDeviceInfoHandler);
        }

        /// <summary>
        /// Flashes the BrimeRia LED.
        /// </summary>
        /// <returns></returns>
        public BasicResponse FlashLed()
        {
            return this.Process<FlashLedRequest, BasicResponse>(this.flashLedHandler);
        }

        /// <summary>
        /// Resets the BrimeRia device.
        /// </summary>
        /// <returns></returns>
        public BasicResponse Reset()
        {
            return this.Process<ResetRequest, BasicResponse>(this.resetHandler);
        }

        /// <summary>
        /// Configures the BrimeRia Device
        /// </summary>
        public BasicResponse Configure(ConfigureRequest request)
        {
            return this.Process<ConfigureRequest, BasicResponse>(this.configureHandler, request);
        }

        /// <summary>
        /// Performs a bulk operation to Configures the BrimeRia Device
        /// </summary>
        public BasicResponse BulkConfigure(ConfigureRequest request)
        {
            // Uses the same handler and path as Configure.
            return this.Process<ConfigureRequest, BasicResponse>(this.configureHandler, request);
        }

        /// <summary>
        /// Performs the specified number of sample reads.
        /// </summary>
        /// <returns></returns>
        public SampleResponse Sample(SampleRequest request)
        {
            // The request is passed on as given; Samples is not range-checked here, so zero or
            // negative counts are not rejected.
            return this.Process<SampleRequest, SampleResponse>(this.sampleHandler, request);
        }

        /// <summary>
        /// Sends a data stream request to the BrimeRia device.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        public DataStreamResponse DataStream(DataStreamRequest request)
        {
            return this.Process<DataStreamRequest, DataStreamResponse>(this.dataStreamHandler, request);
        }

        /// <summary>
        /// Sends a request to halt the BrimeRia device's data stream.
        /// </summary>
        /// <returns></returns>
        public BasicResponse HaltDataStream()
        {
            return this.Process<HaltDataStreamRequest, BasicResponse>(this.haltDataStreamHandler);
        }

        /// <summary>
        /// A null handler throws. With no request, a new TRequest is made through its public
        /// parameterless constructor, so SampleRequest and ConfigureRequest, which have none, must
        /// be passed in.
        /// </summary>
        private TResponse Process<TRequest, TResponse>(IBrimeRiaRequestHandler handler, IBrimeRiaRequest request = null)
            where TRequest : IBrimeRiaRequest
            where TResponse : class, IBrimeRiaResponse
        {
            Throw.IfArgNull(() => handler);

            if (request == null)
            {
                request = Activator.CreateInstance<TRequest>();
            }

            // The cast throws InvalidCastException if the handler returns a different response
            // type; a null reply comes back as null.
            return (TResponse)handler.ProcessRequest(request);
        }

        public ReadFirmwareVersionResponse GetFirmwareVersion()
        {
            // No request is passed, so every call creates a new ReadFirmwareVersionRequest.
            return Process<ReadFirmwareVersionRequest, ReadFirmwareVersionResponse>(this.getFirmwareVersionHandler);
        }

        public ReadSensorsResponse ReadSensors()
        {
            return Process<ReadSensorsRequest, ReadSensorsResponse>(this.readSensorsHandler);
        }
    }
}
