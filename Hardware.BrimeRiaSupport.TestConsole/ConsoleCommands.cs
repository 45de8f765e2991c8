/*
 * Numbers the commands the test console can run, with None as zero.
 */
namespace Hardware.BrimeRiaSupport.TestConsole
{
    internal enum ConsoleCommands
    {
        None = 0,
        /// <summary>
        /// Members after this count up from 1, so RunFlashLed is 2 and ReadStream is 16.
        /// </summary>
        RunGetDeviceInfo = 1,
        RunFlashLed,
        RunReset,
        RunBulkConfigureForDefaults,
        RunConfigure,
        RunSample,
        RunStream,
        ReadStreamMine,
        RunHaltDataStream,
        SetSerialPort,
        ApplyConfigFile,
        RunGetFirmwareVersion,
        RunReadSensors,
        FlashBoard,
        Exit,
        ReadStream
    }
}
