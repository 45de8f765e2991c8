/*
 * The generic writer adds no members. Its type argument only lets handler constructors demand a
 * writer for their own request type.
 */
namespace Hardware.BrimeRiaSupport.Api.Contracts
{
    public interface IBrimeRiaRequestWriter
    {
        void Write(IBrimeRiaRequest request);
    }

    public interface IBrimeRiaRequestWriter<TRequest> : IBrimeRiaRequestWriter
        where TRequest : IBrimeRiaRequest
    {
    }
}
