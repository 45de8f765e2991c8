/*
 * A response has an overall status and the packets read from the device.
 */
using System.Collections.Generic;

namespace Hardware.BrimeRiaSupport.Api.Contracts
{
    public interface IBrimeRiaResponse
    {
        BrimeriaStatusResponse StatusResponse { get; }
        List<Packet> Packets { get; }
    }
}
