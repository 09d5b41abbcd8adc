namespace Solridex.InScribe.Subsystems.Localization.Entities
{
    /// <summary>
    /// Status texts of the transcription preview, shared by the prior transcriptions window.
    /// </summary>
    public class TranscriptionPreviewWindowStrings
    {
        public string RefreshComplete { get; } = "Preview refreshed.";

        public string RefreshFailed { get; } = "Unable to refresh the preview.";

        public string RefreshStatus { get; } = "Refreshing the preview...";
    }
}
