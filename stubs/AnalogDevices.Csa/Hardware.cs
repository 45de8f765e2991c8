// Stand-in for the maker's evaluation framework: the hardware side of its plug-in contract
// (controllers, protocol handlers, status, exceptions and serial port settings).
using System;
using System.IO.Ports;
using AnalogDevices.Csa.Hardware.Enumerations;
using AnalogDevices.Csa.Transactions;

namespace AnalogDevices.Csa.Hardware
{
    /// <summary>
    /// A piece of hardware the host drives.
    /// </summary>
    public interface IController
    {
        bool TryGetInterface<T>(out T target) where T : class;
    }

    /// <summary>
    /// A handler that works on a controller between Lock and Unlock.
    /// </summary>
    public abstract class ProtocolHandler
    {
        protected ProtocolHandler()
        {
            this.CreateValidators();
        }

        /// <summary>
        /// The controller the host hands this handler.
        /// </summary>
        public IController Controller { get; set; }

        public void Lock()
        {
            this.OnLocked();
        }

        public void Unlock()
        {
            this.OnUnlocking();
        }

        protected abstract void OnLocked();

        protected abstract void OnUnlocking();

        protected abstract void CreateValidators();
    }

    public interface IProtocolHandlerManager
    {
    }

    /// <summary>
    /// Knows which handlers a controller offers; the host asks it for them, which nothing here does.
    /// </summary>
    public class ProtocolHandlerManager : IProtocolHandlerManager
    {
        public ProtocolHandlerManager(IController controller, string contextName, ITransactionBroker broker, string[] supportedHandlers)
        {
        }
    }

    /// <summary>
    /// What a controller is doing, and the last failure it reported.
    /// </summary>
    public interface IOperationMonitor
    {
        void UpdateOperationState(ControllerOperationState state, string message);

        Exception PostOperationException(Exception exception, string message);
    }

    public class SimpleOperationMonitor : IOperationMonitor
    {
        public ControllerOperationState State { get; private set; }

        public string Message { get; private set; }

        public Exception LastException { get; private set; }

        public void UpdateOperationState(ControllerOperationState state, string message)
        {
            this.State = state;
            this.Message = message;
        }

        /// <summary>
        /// Records the exception with its message and returns it, for the caller to throw.
        /// </summary>
        public Exception PostOperationException(Exception exception, string message)
        {
            this.LastException = exception;
            this.Message = message;
            return exception;
        }
    }

    public class AttachmentEventArgs : EventArgs
    {
        public AttachmentEventArgs(ControllerAttachmentState state, IController controller)
        {
            this.State = state;
            this.Controller = controller;
        }

        public ControllerAttachmentState State { get; }

        public IController Controller { get; }
    }
}

namespace AnalogDevices.Csa.Hardware.Enumerations
{
    public enum ControllerAttachmentState
    {
        Detached,
        Attached
    }

    public enum ControllerAttachmentCategory
    {
        Physical
    }

    public enum ControllerOperationState
    {
        Ready,
        Loading
    }

    public enum HardwareExceptionSource
    {
        Controller
    }

    public enum HardwareErrorRecoveryAction
    {
        Reload
    }
}

namespace AnalogDevices.Csa.Hardware.Exceptions
{
    /// <summary>
    /// Describes a hardware failure: where it came from, how to recover, and its code.
    /// </summary>
    public class HardwareExceptionArgs
    {
        public HardwareExceptionSource Source { get; private set; }

        public HardwareErrorRecoveryAction RecoveryAction { get; private set; }

        public int Code { get; private set; }

        protected void InitHardwareException(HardwareExceptionSource source, HardwareErrorRecoveryAction recoveryAction, int code)
        {
            this.Source = source;
            this.RecoveryAction = recoveryAction;
            this.Code = code;
        }

        public override string ToString()
        {
            return $"Source:{this.Source}, Recovery:{this.RecoveryAction}, Code:{this.Code}";
        }
    }

    /// <summary>
    /// Describes a failure of a protocol handler.
    /// </summary>
    public class ProtocolExceptionArgs
    {
    }
}

namespace AnalogDevices.Csa.Hardware.Interfaces
{
    /// <summary>
    /// A controller that talks through a serial port.
    /// </summary>
    public interface ISerialPortProvider : IController
    {
        SerialPort Port { get; }
    }
}

namespace AnalogDevices.Csa.Hardware.Protocol
{
    public interface IFirmwareLoadHandler : ITransactionResult<bool>
    {
    }

    public interface IFirmwareCheckHandler : ITransactionResult<bool>
    {
    }
}

namespace AnalogDevices.Csa.Hardware.Settings
{
    /// <summary>
    /// The serial settings a controller's port is opened with.
    /// </summary>
    public class SerialPortConfiguration : AnalogDevices.Csa.Settings.ISettingsProvider
    {
        public int BaudRate { get; set; } = 115200;

        public Parity Parity { get; set; } = Parity.None;

        public StopBits StopBits { get; set; } = StopBits.One;

        /// <summary>
        /// Applies the baud rate, parity and stop bits to the port and reports its output buffer
        /// size.
        /// </summary>
        public void UpdatePortSettings(SerialPort port, out int bufferSize)
        {
            port.BaudRate = this.BaudRate;
            port.Parity = this.Parity;
            port.StopBits = this.StopBits;
            bufferSize = port.WriteBufferSize;
        }
    }
}
