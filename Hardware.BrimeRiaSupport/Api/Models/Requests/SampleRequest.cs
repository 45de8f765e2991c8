namespace Hardware.BrimeRiaSupport.Api.Models.Requests
{
    using Hardware.BrimeRiaSupport.Api.Contracts;
    using System;

    /// <summary>
    /// Describes a sample request to a BrimeRia Hardware device.
    /// </summary>
    public class SampleRequest : BaseRequest
    {
        /// <summary>
        /// Gets the number of samples.
        /// </summary>
        public int Samples { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SampleRequest"/> class.
        /// </summary>
        /// <param name="samples">The sample count.</param>
        public SampleRequest(int samples) : base(BrimeRiaCommandCodes.Sample)
        {
            this.Samples = samples;
            // BitConverter uses the machine's byte order, so on little-endian hardware 10 becomes
            // 0A 00 00 00.
            this.Payload = BitConverter.GetBytes(samples);
        }
    }
}
