/*
 * Queries device information through the inherited open-write-read-close sequence. The typed
 * reader builds a DeviceInfoResponse from the reply.
 */
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Models.Requests;
using Hardware.BrimeRiaSupport.Api.Models.Responses;

namespace Hardware.BrimeRiaSupport.Api.Domain.RequestHandlers
{
    public class GetDeviceInfoRequestHandler : BasicRequestHandler<DeviceInfoRequest, DeviceInfoResponse>
    {
        public GetDeviceInfoRequestHandler(IBrimeRiaLogger logger, IBrimeRiaPipe pipe,
            IBrimeRiaRequestWriter<DeviceInfoRequest> writer,
            IBrimeRiaResponseReader<DeviceInfoResponse> reader)
            : base(logger, pipe, writer, reader)
        {
        }
    }
}
