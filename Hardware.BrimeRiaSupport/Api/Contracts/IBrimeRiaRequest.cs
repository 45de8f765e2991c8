/*
 * A request is a command code plus a settable byte payload.
 */
namespace Hardware.BrimeRiaSupport.Api.Contracts
{
    public interface IBrimeRiaRequest
    {
        string Code { get; }
        byte[] Payload { get; set; }
    }
}
