namespace Hardware.BrimeRiaSupport.Api.Models.Responses
{
    using System.Linq;
    using Hardware.BrimeRiaSupport.Api.Contracts;
    using Hardware.BrimeRiaSupport.Api.Domain;
    using Hardware.BrimeRiaSupport.Helpers;

    /// <summary>
    /// Describes a Device Info Response from a BrimeRia Hardware device.
    /// </summary>
    public class DeviceInfoResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceInfoResponse" /> class.
        /// </summary>
        /// <param name="statusResponse">The status response.</param>
        public DeviceInfoResponse(BrimeriaStatusResponse statusResponse) : base(statusResponse)
        {
        }

        /// <summary>
        /// Name and FirmwareVersion stay null and BatteryVoltage stays 0 until a subclass sets
        /// them.
        /// </summary>
        public DeviceInfoResponse() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceInfoResponse" /> class.
        /// </summary>
        /// <param name="statusResponse">The status response.</param>
        /// <param name="name">The BrimeRia Device Name.</param>
        /// <param name="batteryVoltage">BrimeRia Device battery voltage.</param>
        /// <param name="firmwareVersion">BrimeRia Device FW version.</param>
        public DeviceInfoResponse(BrimeriaStatusResponse statusResponse, string name, float batteryVoltage, string firmwareVersion) : this(statusResponse)
        {
            // The status-only constructor runs first, so StatusResponse is set before these
            // values. The setters are protected, so only this type or a subclass can change them
            // afterwards.
            this.Name = name;
            this.BatteryVoltage = batteryVoltage;
            this.FirmwareVersion = firmwareVersion;
        }

        /// <summary>
        /// Gets the BrimeRia device name.
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// Gets the BrimeRia device battery voltage.
        /// </summary>
        public float BatteryVoltage { get; protected set; }

        /// <summary>
        /// Gets the BrimeRia device FW version.
        /// </summary>
        public string FirmwareVersion { get; protected set; }

    }
}
