namespace Solridex.InScribe.Subsystems.Localization.Entities
{
    /// <summary>
    /// Every text the program shows in one language, grouped by where it is shown. Window code
    /// binds to the members by path, so they are properties.
    /// </summary>
    public class LocalizedStrings
    {
        public GlobalStrings GlobalStrings { get; } = new GlobalStrings();

        public MainWindowStrings MainWindow { get; } = new MainWindowStrings();

        public OptionsWindowStrings OptionsWindow { get; } = new OptionsWindowStrings();

        public NewTranscriptionWindowStrings NewTranscriptionWindow { get; } = new NewTranscriptionWindowStrings();

        public TranscriptionPreviewWindowStrings TranscriptionPreviewWindow { get; } = new TranscriptionPreviewWindowStrings();
    }
}
