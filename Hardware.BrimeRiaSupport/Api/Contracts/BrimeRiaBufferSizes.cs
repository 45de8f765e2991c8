/*
 * Upper limits in bytes for input and output buffers: 128 and 256.
 */
namespace Hardware.BrimeRiaSupport.Api.Contracts
{
    public static class BrimeRiaBufferSizes
    {
        public const int MaxInputByteBuffer = 128;
        public const int MaxOutputByteBuffer = 256;
    }
}
