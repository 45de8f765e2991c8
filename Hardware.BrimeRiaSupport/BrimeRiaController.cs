using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Timers;
using AnalogDevices.Csa;
using AnalogDevices.Csa.Evaluation;
using AnalogDevices.Csa.Exceptions;
using AnalogDevices.Csa.Hardware;
using AnalogDevices.Csa.Hardware.Enumerations;
using AnalogDevices.Csa.Hardware.Exceptions;
using AnalogDevices.Csa.Hardware.Interfaces;
using AnalogDevices.Csa.Hardware.Settings;
using AnalogDevices.Csa.Logging;
using AnalogDevices.Csa.Transactions;
using Hardware.BrimeRiaSupport.Api.Models;
using Hardware.BrimeRiaSupport.Api.Domain;
using Hardware.BrimeRiaSupport.Api.Factories;
using System.Threading;
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Models.Requests;
using Hardware.BrimeRiaSupport.Api.Models.Responses;
using Hardware.BrimeRiaSupport.Helpers;

namespace Hardware.BrimeRiaSupport
{
    /// <summary>
    /// This class is a representation of a BrimeRia board requiring a serial port connection.
    /// </summary>
    public sealed class BrimeRiaController : ISerialPortProvider, IBrimeRiaAPI
    {
        /// <summary>
        /// Handler names registered with the protocol handler manager; a handler that is absent
        /// from this list is not offered by this controller.
        /// </summary>
        private static readonly string[] SupportedHandlers = new[]
        {
            "SpiRead",
            "SpiWrite",
            "SpiWriteRead",
            "I2cWriteRead",
            "GpioDirection",
            "GpioWrite",
            "FirmwareLoad",
            "FirmwareCheck",
            "BrimeRiaCustomCommand",
        };

        /// <summary>
        /// Holds write/read timeout pairs pushed by OverrideTimeout, so nested overrides unwind in
        /// reverse order.
        /// </summary>
        private readonly Stack<int> savedTimeouts = new Stack<int>();
        /// <summary>
        /// Guards port, lock count and state fields; it is separate from the Monitor on this
        /// instance, which provides the exclusive device lock.
        /// </summary>
        private readonly object syncObj = new object();
        private readonly IEvalSystemComparer systemComparer = new SimpleEvalSystemComparer();
        private readonly List<object> quikEvalBoards = new List<object>(5);
        private readonly List<object> otherBoards = new List<object>(5);

        private readonly string hardwareId; // Hardware ID
        private IComponentInfo controllerComponentInfo; // System information
        private SerialPort port;
        /// <summary>
        /// Reentrant lock depth. The port is opened when the depth goes from 0 to 1 and closed when
        /// it returns to 0.
        /// </summary>
        private int lockCnt;
        private ControllerAttachmentState attachmentState;
        private IEvalSystemInfo systemInfo;
        private IOperationMonitor statusMonitor = new SimpleOperationMonitor();
        private IProtocolHandlerManager handlerManager;
        private bool disposed;
        private SerialPortConfiguration settings;

        /// <summary>
        /// Gets the native output buffer size.
        /// </summary>
        public int NativeBufferSize { get; private set; } = 128;

        internal BrimeRiaController(SerialPort port, string hardwareId, ITransactionBroker broker, SerialPortConfiguration settings)
        {
            Throw.IfArgNull(() => port);
            Throw.IfArgNullOrWhitespace(() => hardwareId);
            Throw.IfArgNull(() => broker);
            Throw.IfArgNull(() => settings);
            this.port = port;
            this.hardwareId = hardwareId;
            this.settings = settings;

            // Until RefreshSystemInfo runs, the system info describes a placeholder ProSwift
            // device with a no-error status and zeroed fields.
            string deviceName = BrimeRiaBoards.ProSwift.ToString();
            var deviceInfoResponse = new DeviceInfoResponse(new BrimeriaStatusResponse(BrimeRiaStatusCodes.NO_ERROR), deviceName, 0, "0");

            systemInfo = BrimeRiaSystemInfoBuilder.BuildSystemInfo(deviceName, deviceInfoResponse,
                Enumerable.Empty<string>(), Enumerable.Empty<string>());

            // The first component is taken as the controller's own component; this throws if the
            // built system has no components.
            controllerComponentInfo = systemInfo.Components.Select(comp => comp.Info).First();
            handlerManager = new ProtocolHandlerManager(this, Assembly.GetExecutingAssembly().GetName().Name, broker, SupportedHandlers);
            this.port.WriteTimeout = 1000;
            this.port.ReadTimeout = 1000;
            // Sets the initial attachment state without forcing detach; a change from the default
            // state raises AttachmentStateChanged here.
            RefreshAttachedState(false);
        }

        /// <summary>
        /// Creates a controller on a new port set up as the console program sets up its ports (code
        /// page 437, one stop bit), with the port name as its hardware ID.
        /// </summary>
        public static BrimeRiaController Create(string portName, ITransactionBroker broker, SerialPortConfiguration settings)
        {
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            var port = new SerialPort(portName, settings.BaudRate, settings.Parity)
            {
                Encoding = System.Text.Encoding.GetEncoding(437),
                StopBits = StopBits.One,
            };
            return new BrimeRiaController(port, portName, broker, settings);
        }

        ~BrimeRiaController()
        {
            // Finalizer path: disposing is false, so the port is not closed here, but the fields
            // are still cleared.
            this.Dispose(false);
        }

        /// <summary>
        /// Raised when the controller changes attachment state.
        /// </summary>
        public event EventHandler<AttachmentEventArgs> AttachmentStateChanged;

        /// <summary>
        /// Raised when the system information is refreshed and found to be different than the current system information.
        /// </summary>
        /// <remarks>Routines handling this event may call <see cref="RefreshSystemInfo()"/> for more detailed information.</remarks>
        public event EventHandler SystemInfoChanged;

        /// <summary>
        /// Gets the attachment category.
        /// </summary>
        public ControllerAttachmentCategory AttachmentCategory
        {
            get { return ControllerAttachmentCategory.Physical; }
        }

        /// <summary>
        /// Gets the attachment state.
        /// </summary>
        /// <remarks>Any locks to the device are considered to be volatile and ignored.</remarks>
        public ControllerAttachmentState AttachmentState
        {
            get
            {
                lock (this.syncObj)
                {
                    // Every read re-checks the OS port list, so this getter can close the port and
                    // raise AttachmentStateChanged.
                    this.RefreshAttachedState(false);
                    return this.attachmentState;
                }
            }
        }

        /// <summary>
        /// Gets the hardware ID.
        /// </summary>
        public string HardwareId
        {
            get
            {
                lock (this.syncObj)
                {
                    return this.hardwareId;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether [is locked].
        /// </summary>
        public bool IsLocked
        {
            get
            {
                lock (this.syncObj)
                {
                    return this.lockCnt > 0;
                }
            }
        }

        /// <summary>
        /// Gets the protocol handler manager.
        /// </summary>
        public IProtocolHandlerManager ProtocolHandlerManager
        {
            get { return this.handlerManager; }
        }

        /// <summary>
        /// Gets the monitor for the current status.
        /// </summary>
        /// <value>The status.</value>
        public IOperationMonitor Status
        {
            get
            {
                lock (this.syncObj)
                {
                    return this.statusMonitor;
                }
            }
        }

        /// <summary>
        /// Gets the comparer used when comparing system infos.
        /// </summary>
        public IEvalSystemComparer SystemComparer
        {
            get { return this.systemComparer; }
        }

        /// <summary>
        /// Gets the system information.
        /// </summary>
        public IEvalSystemInfo SystemInfo
        {
            get
            {
                lock (this.syncObj)
                {
                    return this.systemInfo;
                }
            }
        }

        public IComponentInfo ControllerComponentInfo
        {
            get
            {
                lock (this.syncObj)
                {
                    return this.controllerComponentInfo;
                }
            }
        }

        /// <summary>
        /// Gets the serial port.
        /// </summary>
        public SerialPort Port
        {
            get
            {
                lock (this.syncObj)
                {
                    return this.port;
                }
            }
        }

        /// <summary>
        /// Gets basic BrimeRia board information.
        /// </summary>
        /// <returns></returns>
        public DeviceInfoResponse GetDeviceInfo() => this.RunApiCommand(api => api.GetDeviceInfo(), milliTimeout: 100);

        /// <summary>
        /// Will cause the installed Led to flash.
        /// </summary>
        /// <returns></returns>
        public BasicResponse FlashLed() => this.RunApiCommand(api => api.FlashLed(), milliTimeout: 100);

        /// <summary>
        /// Will cause the BrimeRia device to reset, rebooting any installed hardware.
        /// </summary>
        /// <returns></returns>
        public BasicResponse Reset() => this.RunApiCommand(api => api.Reset(), milliTimeout: 10000);

        /// <summary>
        /// Will apply the specified configuration settings to the target device.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public BasicResponse Configure(ConfigureRequest request) => this.RunApiCommand(api => api.Configure(request));

        /// <summary>
        /// Will request a single sample from the target device.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public SampleResponse Sample(SampleRequest request) => this.RunApiCommand(api => api.Sample(request));

        /// <summary>
        /// Will request the BrimeRia Device to stream sample data to the host.
        /// </summary>
        /// <remarks>Samples are not streamed but rather requested as fast as the device can return them.</remarks>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataStreamResponse DataStream(DataStreamRequest request) => this.RunApiCommand(api => api.DataStream(request));

        /// <summary>
        /// Will instruct the BrimeRia board to stop any active data stream operations.
        /// </summary>
        /// <returns></returns>
        public BasicResponse HaltDataStream() => this.RunApiCommand(api => api.HaltDataStream());

        /// <summary>
        /// Gets the firmware version of the targeted BrimeRia device.
        /// </summary>
        /// <returns></returns>
        public ReadFirmwareVersionResponse GetFirmwareVersion() => this.RunApiCommand(api => api.GetFirmwareVersion());

        /// <summary>
        /// Reads all sensors of the targeted BrimeRia Device.
        /// </summary>
        /// <returns></returns>
        public ReadSensorsResponse ReadSensors() => this.RunApiCommand(api => api.ReadSensors());

        /// <summary>
        /// Flashes the LED on this hardware.
        /// </summary>
        public void Identify()
        {
            this.FlashLed();
        }

        /// <summary>
        /// Tries to Get an Interface object 
        /// </summary>
        /// <typeparam name="T">The type of interface</typeparam>
        /// <param name="target">the reference to assign the instance to</param>
        /// <returns>True if successfull</returns>
        public bool TryGetInterface<T>(out T target)
            where T : class
        {
            target = default(T);
            // Check to see if we are being asked for a Serial Port Provider object
            if (typeof(T).IsAssignableFrom(typeof(ISerialPortProvider)) || typeof(T).IsAssignableFrom(typeof(IBrimeRiaAPI)))
            {
                // Return this object typecast into the target type
                target = this as T;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Requests that the controller refresh it's information about the system, including firmware versioning and daughter boards.
        /// </summary>
        public void RefreshSystemInfo()
        {
            bool sendSystemInfoChanged = false;
            // Locks for 100 ms; GetDeviceInfo below locks again on the same thread, which works
            // because both Monitor and lockCnt are reentrant.
            this.Lock(100);
            try
            {
                Status.UpdateOperationState(ControllerOperationState.Loading, "Operation: Refresh System Info");
                this.OverrideTimeout(100);

                var deviceInfo = this.GetDeviceInfo();

                var newSystemInfo = BrimeRiaSystemInfoBuilder.BuildSystemInfo(hardwareId, deviceInfo, quikEvalBoards, otherBoards);
                // System info is replaced only when the comparer reports a difference, so
                // listeners are not notified for an identical refresh.
                sendSystemInfoChanged = !this.SystemComparer.IsMatch(newSystemInfo, this.systemInfo);
                if (sendSystemInfoChanged)
                {
                    systemInfo = newSystemInfo;
                    controllerComponentInfo = this.systemInfo.Components.Select(comp => comp.Info).First();
                }

                Status.UpdateOperationState(ControllerOperationState.Ready, "Operation: Refresh System Info - Success");
            }
            catch (Exception exception)
            {
                // Any failure, including a lock timeout inside GetDeviceInfo, is wrapped as a
                // hardware exception with Reload recovery.
                throw new Exception<HardwareExceptionArgs>(new BrimeRiaHardwareExceptionArgs(), "Exception Refreshing System Info", exception);
            }
            finally
            {
                this.RestoreTimeout();
                this.Unlock();
            }

            // Raised after unlocking so that handlers calling back into the controller do not run
            // while the device is held.
            if (sendSystemInfoChanged)
            {
                this.OnSystemInfoChanged();
            }
        }

        /// <summary>
        /// Locks the hardware for exclusive use by the calling thread. THE CALLING THREAD MUST UNLOCK THE DEVICE OR IT WILL REMAIN LOCKED.
        /// </summary>
        /// <exception cref="TimeoutException">Occurs when the lock cannot be achieved in the allowed time.</exception>
        public void Lock(int milliTimeout)
        {
            // Monitor on this instance gives exclusive device ownership per thread, and the same
            // thread may re-enter. Each successful Lock must be matched by one Unlock.
            if (!Monitor.TryEnter(this, TimeSpan.FromMilliseconds(milliTimeout)))
            {
                throw this.Status.PostOperationException(new TimeoutException("Timed out waiting for device lock"), "Timed out waiting for device lock");
            }
            try
            {
                lock (this.syncObj)
                {
                    if (!this.port.IsOpen)
                    {
                        // Port settings are applied, and the native buffer size updated, only when
                        // the port opens, that is, on the outermost lock.
                        this.settings.UpdatePortSettings(this.port, out int bufferSize);
                        this.NativeBufferSize = bufferSize;
                        this.port.Open();
                        // Discards any bytes already buffered so the first command does not read
                        // stale data.
                        this.port.ReadExisting();
                    }

                    this.lockCnt++;
                }
            }
            catch (Exception exception)
            {
                // Releases the Monitor taken above, because lockCnt was not incremented and Unlock
                // would not release it.
                Monitor.Exit(this);
                Status.PostOperationException(exception, "Operation: Lock Controller - Device not available!");
                throw new Exception<HardwareExceptionArgs>(new BrimeRiaHardwareExceptionArgs(), "Timed out waiting for device lock", exception);
            }
        }

        /// <summary>
        /// Unlocks the hardware for exclusive use by another consumer.
        /// </summary>
        public void Unlock()
        {
            lock (this.syncObj)
            {
                // Returns quietly when unlocked, so extra Unlock calls do nothing. It does not
                // check that the caller owns the Monitor.
                if (!this.IsLocked)
                {
                    return; // No need to unlock if we weren't locked to begin with...
                }

                // Monitor.Exit throws SynchronizationLockException if the calling thread does not
                // hold the device lock.
                Monitor.Exit(this);
                this.lockCnt--;
                try
                {
                    // Closes the port only when the outermost lock is released; close errors are
                    // logged rather than thrown.
                    if (this.lockCnt == 0 && this.port.IsOpen)
                    {
                        this.port.Close();
                    }
                }
                catch (System.IO.IOException ioException)
                {
                    TraceLogger.WriteLine("Error occured while closing BrimeRia Com Port:\r\n{0}", ioException);
                }
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs one API call under the device lock with a temporary port timeout (default 5000 ms),
        /// and throws unless the response status is NO_ERROR.
        /// </summary>
        private TResult RunApiCommand<TResult>(System.Linq.Expressions.Expression<Func<IBrimeRiaAPI, TResult>> apiCommand, int milliTimeout = 5000)
            where TResult : IBrimeRiaResponse
        {
            // Only a direct method call such as api => api.Reset() is accepted; its method name is
            // used in log and error messages.
            if (apiCommand.Body is not System.Linq.Expressions.MethodCallExpression methodCall)
            {
                throw new ArgumentException("The API expression supplied does not resolve to an API method call.");
            }

            var commandName = methodCall.Method.Name;

            this.Lock(100);
            try
            {
                this.OverrideTimeout(milliTimeout);

                var port = this.Port;

                TraceLogger.WriteLine($"Initializing BrimeRia api to execute [{commandName}]...");
                var pipeSettings = new BrimeRiaPipeSettings
                {
                    ConnectionExternallyManaged = true
                };

                // The API is given the already-open port with ConnectionExternallyManaged set, so
                // opening and closing stay with Lock and Unlock.
                var api = BrimeRiaApiFactory.Create(new BrimeRiaBasicLogger(LoggingLevels.Fatal, (level, message) => TraceLogger.WriteLine($"{level}: {message}")), port, pipeSettings);

                TraceLogger.WriteLine($"Executing command [{commandName}]...");
                // The expression is compiled on every call.
                var response = apiCommand.Compile()(api);

                if (response == null)
                {
                    this.ThrowHardwareException($"No response received from a call to {commandName}.");
                }
                else if (response.StatusResponse.StatusCode != BrimeRiaStatusCodes.NO_ERROR)
                {
                    var message = $"Received a response of [{response.StatusResponse.StatusCode}]";

                    this.ThrowHardwareException(message);
                }
                return response;
            }
            catch (Exception exception)
            {
                // Every failure, including the hardware exceptions thrown above, is posted to the
                // status monitor and rethrown as the exception it returns.
                throw this.Status.PostOperationException(exception, $"There was a problem executing [{commandName}].");
            }
            finally
            {
                // Restores timeouts before unlocking, because Unlock can close the port at depth
                // 0.
                this.RestoreTimeout();
                this.Unlock();
            }
        }

        private void ThrowHardwareException(string message)
        {
            throw new Exception<HardwareExceptionArgs>(new BrimeRiaHardwareExceptionArgs(), message);
        }

        private void Dispose(bool disposing)
        {
            lock (this.syncObj)
            {
                try
                {
                    if (disposing && !this.disposed)
                    {
                        // Forcing detach closes an open port and raises AttachmentStateChanged
                        // with Detached if the state changes.
                        this.RefreshAttachedState(true);
                        if (port != null && port.IsOpen)
                            port.Close();
                    }
                }
                catch (System.IO.IOException ioException)
                {
                    TraceLogger.WriteLine($"Error while cleaning up BrimeRia Controller:\r\n{ioException}");
                }
                finally
                {
                    // Cleared on every path, including finalization; later calls that touch port
                    // will throw.
                    this.port = null;
                    this.AttachmentStateChanged = null;
                    this.SystemInfoChanged = null;
                    this.statusMonitor = null;
                    this.handlerManager = null;
                    settings = null;

                    this.disposed = true;
                }
            }
        }

        /// <summary>
        /// Attached means the port name appears, case-insensitively, in the OS port list. A forced
        /// or missing port also closes the port.
        /// </summary>
        private void RefreshAttachedState(bool forceDetach)
        {
            var storedState = ControllerAttachmentState.Detached;
            try
            {
                if (!forceDetach &&
                    SerialPort.GetPortNames().Any(n => this.port.PortName.EqualsOrdinal(n, true)))
                {
                    storedState = ControllerAttachmentState.Attached;
                }
                else
                {
                    if (this.port.IsOpen)
                    {
                        this.port.Close();
                    }
                    storedState = ControllerAttachmentState.Detached;
                }
            }
            catch (Exception e)
            {
                // Errors are only logged; the state then falls back to Detached and the change
                // event may still fire.
                TraceLogger.WriteLine("Issue refreshing attachment state {0}", e);
            }
            finally
            {
                if (storedState != this.attachmentState)
                {
                    this.attachmentState = storedState;

                    // Send the event
                    this.OnAttachmentStateChanged();
                }
            }
        }

        /// <summary>
        /// Pushes write then read, so RestoreTimeout pops read first; every call must be paired
        /// with one RestoreTimeout.
        /// </summary>
        private void OverrideTimeout(int milliTimeout)
        {
            savedTimeouts.Push(this.port.WriteTimeout);
            savedTimeouts.Push(this.port.ReadTimeout);
            this.port.WriteTimeout = this.port.ReadTimeout = milliTimeout;
        }

        private void RestoreTimeout()
        {
            // With fewer than two saved values (no matching override), nothing is restored.
            if (savedTimeouts.Count >= 2)
            {
                port.ReadTimeout = savedTimeouts.Pop();
                port.WriteTimeout = savedTimeouts.Pop();
            }
        }

        /// <summary>
        /// Raises the attachment event.
        /// </summary>
        private void OnAttachmentStateChanged()
        {
            var args = new AttachmentEventArgs(this.attachmentState, this);
            args.Raise(this, ref this.AttachmentStateChanged);
        }

        /// <summary>
        /// Raises the system information event.
        /// </summary>
        private void OnSystemInfoChanged()
        {
            new EventArgs().Raise(this, ref this.SystemInfoChanged);
        }
    }
}
