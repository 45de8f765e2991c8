namespace Hardware.BrimeRiaSupport.Api.Models.Requests
{
    using Brimeria.Contracts;

    /// <summary>
    /// Holds a request of type T together with a BrimeriaValidationResult.
    /// </summary>
    public class CreateRequestResult<T> where T : BaseRequest
    {
        public T Request { get; set; }

        public BrimeriaValidationResult BrimeriaValidationResult { get; set; }
    }
}
