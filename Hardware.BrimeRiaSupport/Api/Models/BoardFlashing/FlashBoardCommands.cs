/*
 * Five flashing step kinds, numbered 0 to 4 in declaration order.
 */
namespace Hardware.BrimeRiaSupport.Api.Models.BoardFlashing
{
    public enum FlashBoardCommands
    {
        CMD_MASS_ERASE,
        CMD_WRITE,
        CMD_DECRYPT,
        CMD_SECURITY,
        CMD_RUN
    }
}
