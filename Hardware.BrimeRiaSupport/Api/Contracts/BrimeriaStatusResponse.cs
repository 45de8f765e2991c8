/*
 * Splits a raw status byte into an error flag in bit 7, an alert flag in bit 6, and a status code
 * in the low six bits. For example, 0xC1 gives HasError true, HasAlert true and BOOTLOADER_MODE.
 */
namespace Hardware.BrimeRiaSupport.Api.Contracts
{
    public struct BrimeriaStatusResponse
    {
        private byte _status;

        public BrimeriaStatusResponse(byte status)
        {
            _status = status;
        }

        public BrimeriaStatusResponse(BrimeRiaStatusCodes statusCode)
        {
            _status = (byte)statusCode;
        }

        public bool HasError => (_status & 0x80) != 0;

        public bool HasAlert => (_status & 0x40) != 0;

        /// <summary>
        /// A value with no enum member, such as 0x05, still casts, and it prints as the number.
        /// </summary>
        public BrimeRiaStatusCodes StatusCode => (BrimeRiaStatusCodes)(_status & 0x3F);

        public override string ToString()
        {
            return $"Error:{HasError}, Alert:{HasAlert}, Status:{StatusCode}";
        }
    }
}
