/*
 * The device command set as one method per command. Queries return typed responses, control
 * commands return BasicResponse, and Configure, Sample and DataStream take a request object.
 */
using Hardware.BrimeRiaSupport.Api.Models.Requests;
using Hardware.BrimeRiaSupport.Api.Models.Responses;

namespace Hardware.BrimeRiaSupport.Api.Contracts
{
    public interface IBrimeRiaAPI
    {
        DeviceInfoResponse GetDeviceInfo();
        ReadFirmwareVersionResponse GetFirmwareVersion();
        ReadSensorsResponse ReadSensors();
        BasicResponse FlashLed();
        BasicResponse Reset();
        BasicResponse Configure(ConfigureRequest request);
        SampleResponse Sample(SampleRequest request);
        DataStreamResponse DataStream(DataStreamRequest request);
        BasicResponse HaltDataStream();
    }
}
