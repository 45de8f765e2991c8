/*
 * Handles firmware loading by exposing the firmware path, a forced-reload flag and a version as
 * scriptable properties, and reporting whether a reload happened through ITransactionResult<bool>.
 * The controller's serial port is held only between locking and unlocking. OnLocked takes it from
 * the controller's ISerialPortProvider, and OnUnlocking drops it again. The serial port settings
 * are taken once, in the constructor.
 */
using System;
using System.IO.Ports;
using System.Linq;
using AnalogDevices.Csa;
using AnalogDevices.Csa.Config;
using AnalogDevices.Csa.Dialogs;
using AnalogDevices.Csa.Exceptions;
using AnalogDevices.Csa.Hardware;
using AnalogDevices.Csa.Hardware.Exceptions;
using AnalogDevices.Csa.Hardware.Interfaces;
using AnalogDevices.Csa.Hardware.Protocol;
using AnalogDevices.Csa.Hardware.Settings;
using AnalogDevices.Csa.Settings;
using AnalogDevices.Csa.Transactions;

namespace Hardware.BrimeRiaSupport.Protocol
{
    [ContextName(typeof(IFirmwareLoadHandler))]
    public class BrimeRiaFirmwareLoadHandler : ProtocolHandler, IFirmwareLoadHandler
    {
        private readonly IMessageBoxService messageBoxService;
        private bool wasReloaded;
        private SerialPortConfiguration settings;
        private string firmwarePath = string.Empty;

        public BrimeRiaFirmwareLoadHandler(IMessageBoxService messageBoxService, ConfigurationSettingsManager settingsManager)
        {
            messageBoxService.AssertNotNull(nameof(messageBoxService));
            settingsManager.AssertNotNull(nameof(settingsManager));

            this.messageBoxService = messageBoxService;
            // FirstOrDefault leaves settings null when no SerialPortConfiguration provider is
            // registered.
            this.settings = settingsManager.Providers.OfType<SerialPortConfiguration>().FirstOrDefault();
        }

        [TransactionProperties(IsScriptable = true, ScriptOrder = 0)]
        public string FirmwarePath
        {
            get { return firmwarePath; }
            set{ firmwarePath = value; }
        }

        [TransactionProperties(IsScriptable = true, ScriptOrder = 1)]
        public bool ForceReload { get; set; }

        [TransactionProperties(IsScriptable = true, ScriptOrder = 2)]
        public string Version { get; set; }

        /// <summary>
        /// This is an explicit implementation, so the result is reachable only through the
        /// interface. It returns wasReloaded, which stays false until something sets it.
        /// </summary>
        bool ITransactionResult<bool>.Result
        {
            get { return this.wasReloaded; }
        }

        private SerialPort Port { get; set; }

        protected override void OnLocked()
        {
            ISerialPortProvider serialPortProvider;
            // Locking fails with a protocol exception when the controller offers no serial port
            // provider, so Port is never left unassigned after a successful lock.
            if (base.Controller.TryGetInterface(out serialPortProvider) == false)
                throw new Exception<ProtocolExceptionArgs>(new ProtocolExceptionArgs(), "Could not get the Firmware Loader Object");

            this.Port = serialPortProvider.Port;
        }

        protected override void CreateValidators()
        {
        }

        protected override void OnUnlocking()
        {
            // Clearing the reference stops the port from being used after the lock is released.
            // The port itself is not closed here.
            this.Port = null;
        }
    }
}
