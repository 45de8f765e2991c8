/*
 * Read takes the request it answers, with null as the default. BasicRequestHandler passes the
 * request it just wrote.
 */
namespace Hardware.BrimeRiaSupport.Api.Contracts
{
    public interface IBrimeRiaResponseReader
    {
        IBrimeRiaResponse Read(IBrimeRiaRequest request = null);
    }

    public interface IBrimeRiaResponseReader<TResponse> : IBrimeRiaResponseReader
        where TResponse : IBrimeRiaResponse
    {
    }
}
