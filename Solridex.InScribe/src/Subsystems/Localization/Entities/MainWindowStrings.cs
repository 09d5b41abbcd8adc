namespace Solridex.InScribe.Subsystems.Localization.Entities
{
    /// <summary>
    /// The main window's title and the texts of its commands.
    /// </summary>
    public class MainWindowStrings
    {
        public string Title { get; } = "InScribe";

        public CommandBindingStrings CommandBindings { get; } = new CommandBindingStrings();
    }
}
