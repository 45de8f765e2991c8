namespace Hardware.BrimeRiaSupport.Api.Domain
{
    /// <summary>
    /// CRC-16/CCITT-FALSE (polynomial 0x1021, initial value 0xFFFF) over the packet bytes.
    /// </summary>
    public static class Crc16Algorithm
    {
        /// <summary>
        /// Computes the checksum of the data as two bytes, high byte first.
        /// </summary>
        public static byte[] ComputeChecksumBytes(byte[] data)
        {
            ushort crc = 0xFFFF;
            foreach (var value in data)
            {
                crc ^= (ushort)(value << 8);
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
                }
            }

            return new[] { (byte)(crc >> 8), (byte)crc };
        }
    }
}
