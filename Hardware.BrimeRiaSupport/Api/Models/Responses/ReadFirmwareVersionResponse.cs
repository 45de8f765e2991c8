using Hardware.BrimeRiaSupport.Api.Contracts;

namespace Hardware.BrimeRiaSupport.Api.Models.Responses
{
    /// <summary>
    ///     Response object containing the application firmware version
    /// </summary>
    public class ReadFirmwareVersionResponse : BaseResponse
    {
        /// <param name="statusResponse">Object for determining communication and execution result</param>
        public ReadFirmwareVersionResponse(BrimeriaStatusResponse statusResponse) : base(statusResponse)
        {
        }

        /// <summary>
        ///     Overloaded constructor
        /// </summary>
        public ReadFirmwareVersionResponse()
        {}

        /// <summary>
        /// Overloaded constructor
        /// </summary>
        /// <param name="statusResponse">Object for determining communication and execution result</param>
        /// <param name="name">Like BrimeRia</param>
        /// <param name="batteryVoltage">Voltage in volts e.g 3.7</param>
        /// <param name="boardFirmwareVersion">Firmware version e.g 1.2.3</param>
        public ReadFirmwareVersionResponse(BrimeriaStatusResponse statusResponse, string name, float batteryVoltage, string boardFirmwareVersion) : this(statusResponse)
        {
            // Chains to the status constructor first, so the base status is set before these
            // fields.
            Name = name;
            BatteryVoltage = batteryVoltage;
            BoardFirmwareVersion = boardFirmwareVersion;
        }

        /// <summary>
        ///     Gets name of the device
        /// </summary>
        public string Name { get; protected set; }
        /// <summary>
        ///     Gets voltage of the battery
        /// </summary>
        public float BatteryVoltage { get; protected set; }
        /// <summary>
        ///     Gets firmware version of the MCU
        /// </summary>
        public string BoardFirmwareVersion { get; protected set; }
    }
}
