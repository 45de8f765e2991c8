namespace Hardware.BrimeRiaSupport.Api.Contracts
{
    /// <summary>
    /// Status values fit in the six bits kept by BrimeriaStatusResponse, so ERROR_UNDEFINED
    /// (0x3F) is the largest.
    /// </summary>
    public enum BrimeRiaStatusCodes
    {
        NO_ERROR = 0x00,
        NO_FIRMWARE = 0x28,
        BOOTLOADER_MODE = 0x01,
        BOOT_ERROR = 0x02,
        WRONG_COMMAND_ID = 0x10,
        INVALID_PACKET_STRUCTURE = 0x11,
        CRC_CHECK_FAILED = 0x12,
        SET_CONFIG_FAILED = 0x20,
        START_MEASUREMENT_FAILED = 0x21,
        READ_DATA_FAILED = 0x22,
        STOP_MEASUREMENT_FAILED = 0x23,
        ERROR_UNDEFINED = 0x3F,
    }
}
