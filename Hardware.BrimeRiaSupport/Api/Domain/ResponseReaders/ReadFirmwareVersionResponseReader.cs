/*
 * Reads a firmware-version response and builds a ReadFirmwareVersionResponse from it. It parses
 * the same three payload segments as the device-info reader: name, firmware version and hardware
 * version. NO_FIRMWARE gives constant values with version 0, and any other non-OK status gives a
 * response that holds only the status.
 */
using System.Collections.Generic;
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Models.Responses;
using JetBrains.Annotations;

namespace Hardware.BrimeRiaSupport.Api.Domain.ResponseReaders
{
    public class ReadFirmwareVersionResponseReader : BaseResponseReader<DeviceInfoResponse>
    {
        public ReadFirmwareVersionResponseReader([NotNull] IBrimeRiaLogger logger, [NotNull] IBrimeRiaResponseParser parser, [NotNull] IBrimeRiaPipe pipe)
            : base(logger, parser, pipe)
        {
        }

        public override IBrimeRiaResponse Read(IBrimeRiaRequest request = null)
        {
            var response = ReadBase();

            IBrimeRiaResponse readFirmwareVersionResponse;

            if (response.StatusResponse.StatusCode == BrimeRiaStatusCodes.NO_ERROR)
            {
                //    CODE:A_11:SCB32:F2.1:
                List<string> segments = Parser.ParseSegments(response.Packets[0].Payload);
                string deviceName = segments[0];           // PRO 1001
                float firmwareVersion = Parser.ParseFloat(segments[1]);    // 0.007
                string hardwareVersion = segments[2];      // R3.01
                readFirmwareVersionResponse = new ReadFirmwareVersionResponse(response.StatusResponse, deviceName, firmwareVersion, hardwareVersion);
            }
            else if (response.StatusResponse.StatusCode == BrimeRiaStatusCodes.NO_FIRMWARE)
            {
                // No payload is read on this path; every field value is a constant.
                readFirmwareVersionResponse = new ReadFirmwareVersionResponse(response.StatusResponse,
                    "DEVICE PRO 1001", 0, "00.00");
            }
            else
            {
                readFirmwareVersionResponse = new ReadFirmwareVersionResponse(response.StatusResponse);
            }

            Logger.Debug("Response deserialized.");

            return readFirmwareVersionResponse;
        }
    }
}
