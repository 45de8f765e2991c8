/*
 * One received unit: its status, command code and payload bytes.
 */
namespace Hardware.BrimeRiaSupport.Api.Contracts
{
    public class Packet
    {
        public byte[] Payload { get; set; }
        public BrimeriaStatusResponse StatusResponse { get; set; }
        public string CommandCode { get; set; }
    }
}
