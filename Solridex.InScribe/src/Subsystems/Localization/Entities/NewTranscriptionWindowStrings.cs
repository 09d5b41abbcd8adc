/*
 * Fixed English texts for creating a new transcription: Status while it runs, then Created,
 * Cancelled or Error as its outcome.
 */
namespace Solridex.InScribe.Subsystems.Localization.Entities
{
    /// <summary>
    /// Status texts of the new transcription window and its operation.
    /// </summary>
    public class NewTranscriptionWindowStrings
    {
        public string Cancelled { get; } = "New transcription cancelled.";

        public string Created { get; } = "New transcription created.";

        public string Error { get; } = "Unable to create the new transcription.";

        /// <summary>
        /// The underscore names pair the item refreshed with the outcome; each reports only a
        /// failed refresh.
        /// </summary>
        public string RefreshClient_Error { get; } = "Unable to refresh the client.";

        public string RefreshUser_Error { get; } = "Unable to refresh the user.";

        public string Status { get; } = "Creating a new transcription...";
    }
}
