/*
 * Single-letter command codes that a request carries in its Code property.
 */
namespace Hardware.BrimeRiaSupport.Api.Contracts
{
    public static class BrimeRiaCommandCodes
    {
        public const string GetDeviceInfo = "i";
        public const string FlashLed = "f";
        public const string Reset = "r";
        public const string Configure = "c";
        public const string Update = "u";
        public const string Sample = "m";
        public const string DataStream = "s";
        public const string HaltDataStream = "h";
        public const string ReadFirmwareVersion = "j";
        public const string ReadSensors = "e";
        public const string StartFlashingMode = "l";

        /// <summary>
        /// Same "l" code as StartFlashingMode, so a request under either name sends the same code
        /// to the device.
        /// </summary>
        public const string FlashBoardRequest = "l";
        public const string FlashingSendHeader = "t";
        public const string FlashingSendPayload = "p";
    }
}
