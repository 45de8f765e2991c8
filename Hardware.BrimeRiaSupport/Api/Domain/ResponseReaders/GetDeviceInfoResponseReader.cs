/*
 * Reads a device-info response and handles it by status. On NO_ERROR, the first packet's payload
 * is split into segments for name, firmware version and hardware version. On NO_FIRMWARE, constant
 * values are used. Any other status yields a response that carries only the status.
 */
using System.Collections.Generic;
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Models.Responses;
using JetBrains.Annotations;

namespace Hardware.BrimeRiaSupport.Api.Domain.ResponseReaders
{
    public class GetDeviceInfoResponseReader : BaseResponseReader<DeviceInfoResponse>
    {
        public GetDeviceInfoResponseReader([NotNull] IBrimeRiaLogger logger, [NotNull] IBrimeRiaResponseParser parser, [NotNull] IBrimeRiaPipe pipe)
            : base(logger, parser, pipe)
        {
        }

        public override IBrimeRiaResponse Read(IBrimeRiaRequest request = null)
        {
            var response = ReadBase();

            IBrimeRiaResponse deviceInfoResponse;

            if (response.StatusResponse.StatusCode == BrimeRiaStatusCodes.NO_ERROR)
            {
                //    CODE:A_11:SCB32:F2.1:
                List<string> segments = Parser.ParseSegments(response.Packets[0].Payload);
                string deviceName = segments[0];           // PRO 1001
                float firmwareVersion = Parser.ParseFloat(segments[1]);    // 0.007
                string hardwareVersion = segments[2];      // R3.01
                deviceInfoResponse = new DeviceInfoResponse(response.StatusResponse, deviceName, firmwareVersion, hardwareVersion);
            }
            else if (response.StatusResponse.StatusCode == BrimeRiaStatusCodes.NO_FIRMWARE)
            {
                // No payload is parsed on this path; the name, firmware version 0 and hardware
                // string are constants.
                deviceInfoResponse = new DeviceInfoResponse(response.StatusResponse, "DEVICE PRO 1001", 0, "00.00");
            }
            else
            {
                deviceInfoResponse = new DeviceInfoResponse(response.StatusResponse);
            }

            Logger.Debug("Response deserialized.");

            return deviceInfoResponse;
        }
    }
}
