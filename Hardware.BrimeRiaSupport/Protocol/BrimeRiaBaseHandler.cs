using System.Diagnostics.CodeAnalysis;
using System.IO.Ports;
using AnalogDevices.Csa.Transactions;
using Hardware.BrimeRiaSupport.Helpers;

namespace Hardware.BrimeRiaSupport.Protocol
{
    /// <summary>
    /// Base Fwl Protocol Handler
    /// </summary>
    [ContextName(nameof(BrimeRiaBaseHandler))]
    public abstract class BrimeRiaBaseHandler : AnalogDevices.Csa.Hardware.ProtocolHandler
    {
        /// <summary>
        /// Gets the port.
        /// </summary>
        /// <value>The port.</value>
        protected SerialPort Port { get; set; }

        /// <summary>
        /// Ons the locked.
        /// </summary>
        protected override void OnLocked()
        {
            // The port comes from the controller's ISerialPortProvider while the handler holds the
            // lock; without that interface the handler cannot run.
            if (!Controller.TryGetInterface(out AnalogDevices.Csa.Hardware.Interfaces.ISerialPortProvider provider))
            {
                Throw.ProtocolException("Could not get the Firmware Loader Object");
            }
            Port = provider.Port;
        }

        /// <summary>
        /// Creates the validators.
        /// </summary>
        protected override void CreateValidators()
        {
        }

        /// <summary>
        /// Called when [unlocking].
        /// </summary>
        protected override void OnUnlocking()
        {
            // Drops the port reference so it is not used after the controller unlock.
            Port = null;
        }
    }
}
