namespace Hardware.BrimeRiaSupport.Api.Models.Requests
{
    using Hardware.BrimeRiaSupport.Api.Contracts;

    /// <summary>
    /// Base BrimeRia Request.
    /// </summary>
    public abstract class BaseRequest : IBrimeRiaRequest
    {
        /// <summary>
        /// Only the first byte of the code's extended ASCII encoding is sent, and an empty code
        /// makes the pipe throw.
        /// </summary>
        public BaseRequest(string code)
        {
            this.Code = code;
        }

        /// <summary>
        /// Gets the command code which always precedes other parameters.
        /// This can also be thought of as an operation code (opcode).
        /// </summary>
        public string Code { get; }

        public byte[] Payload { get; set; }
    }
}
