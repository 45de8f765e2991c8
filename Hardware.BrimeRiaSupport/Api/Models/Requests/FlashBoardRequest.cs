using Hardware.BrimeRiaSupport.Api.Contracts;

namespace Hardware.BrimeRiaSupport.Api.Models.Requests
{
    /// <summary>
    /// Flash Board Request.
    /// </summary>
    public class FlashBoardRequest : BaseRequest
    {
        /// <summary>
        /// Gets or sets the file path of the file to be flashed.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FlashBoardRequest"/> class.
        /// </summary>
        /// <param name="filePath">The file path of the file to be flashed.</param>
        public FlashBoardRequest(string filePath): base(BrimeRiaCommandCodes.FlashBoardRequest)
        {
            // Uses the same code "l" as StartFlashingModeRequest. FilePath is not copied into
            // Payload, so the pipe does not send it.
            this.FilePath = filePath;
        }
    }
}
