using AnalogDevices.Csa.Hardware.Exceptions;
using AnalogDevices.Csa.Hardware.Enumerations;

namespace Hardware.BrimeRiaSupport
{
    /// <summary>
    /// A basic description of a hardware exception.
    /// </summary>
    public class BrimeRiaHardwareExceptionArgs : HardwareExceptionArgs
    {
        /// <summary>
        /// Create a default representation of a BrimeRia hardware exception.
        /// </summary>
        public BrimeRiaHardwareExceptionArgs()
        {
            // Every BrimeRia hardware fault reports the controller as its source, asks for a
            // reload to recover, and carries -1 as its code.
            this.InitHardwareException(
                HardwareExceptionSource.Controller,
                HardwareErrorRecoveryAction.Reload,
                -1);
        }
    }
}
