/*
 * Holds one flashing command together with its separately set header and payload bytes.
 */
namespace Hardware.BrimeRiaSupport.Api.Models.BoardFlashing
{
    public class FlashBoardCommandModel
    {
        public FlashBoardCommands _cmd { get; set; }

        public byte[] _header { get; set; }

        public byte[] _payload { get; set; }
    }
}
