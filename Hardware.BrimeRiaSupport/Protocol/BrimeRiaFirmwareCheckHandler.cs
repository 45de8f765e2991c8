using AnalogDevices.Csa.Exceptions;
using AnalogDevices.Csa.Hardware.Exceptions;
using AnalogDevices.Csa.Transactions;
using System.IO.Ports;

namespace Hardware.BrimeRiaSupport.Protocol
{
    /// <summary>
    /// BrimeRia Firmware Check Handler, checks if the firmware is valid
    /// A firmware path must be supplied
    /// </summary>
    [ContextName(typeof(AnalogDevices.Csa.Hardware.Protocol.IFirmwareCheckHandler))]
    public class BrimeRiaFirmwareCheckHandler : AnalogDevices.Csa.Hardware.ProtocolHandler, AnalogDevices.Csa.Hardware.Protocol.IFirmwareCheckHandler
    {
        /// <summary>
        /// Result reports this flag; nothing shown here sets it to true, so the result stays false.
        /// </summary>
        private bool isMatch = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="BrimeRiaFirmwareCheckHandler"/> class.
        /// </summary>
        public BrimeRiaFirmwareCheckHandler()
        {
        }

        /// <summary>
        /// Gets or sets the firmware path.
        /// </summary>
        [TransactionProperties(IsScriptable = true, ScriptOrder = 0)]
        public string FirmwarePath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [exact match].
        /// </summary>
        /// <value><c>true</c> if [exact match]; otherwise, <c>false</c>.</value>
        [TransactionProperties(IsScriptable = true, ScriptOrder = 1)]
        public bool ExactMatch { get; set; }

        /// <summary>
        /// This is unused in the BrimeRia class as the version is included inline with the firmware load.
        /// </summary>
        [TransactionProperties(IsScriptable = true, ScriptOrder = 2)]
        public string Version { get; set; }

        /// <summary>
        /// Gets a value indicating whether the version matched.
        /// </summary>
        bool AnalogDevices.Csa.Transactions.ITransactionResult<bool>.Result
        {
            get { return this.isMatch; }
        }

        /// <summary>
        /// Gets the port.
        /// </summary>
        /// <value>The port.</value>
        private SerialPort Port { get; set; }

        /// <summary>
        /// Ons the locked.
        /// </summary>
        protected override void OnLocked()
        {
            // Takes the controller's serial port while locked, and throws a protocol exception if
            // the controller does not expose ISerialPortProvider.
            if (!Controller.TryGetInterface(out AnalogDevices.Csa.Hardware.Interfaces.ISerialPortProvider provider))
            {
                throw new Exception<ProtocolExceptionArgs>(new ProtocolExceptionArgs(), "Could not get the Firmware Loader Object");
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
            // Drops the port reference on unlock so it is not held past the lock.
            Port = null;
        }
    }
}
