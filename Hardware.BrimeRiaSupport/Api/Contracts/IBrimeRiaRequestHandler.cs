/*
 * Handlers share the nongeneric entry point, which BaseRequestHandler implements. The generic form
 * adds a typed overload for specific request and response pairs.
 */
namespace Hardware.BrimeRiaSupport.Api.Contracts
{
    public interface IBrimeRiaRequestHandler
    {
        IBrimeRiaResponse ProcessRequest(IBrimeRiaRequest request);
    }

    public interface IBrimeRiaRequestHandler<TRequest, TResponse> : IBrimeRiaRequestHandler
        where TRequest : IBrimeRiaRequest
        where TResponse : IBrimeRiaResponse
    {
        TResponse ProcessRequest(TRequest request);
    }
}
