namespace Solridex.InScribe.Windows.Shortcuts
{
    /// <summary>
    /// Builds the shortcut key list window's content. For now only its font sizes, which the user
    /// settings use as the default of ShortcutSettings.FontSize and the main window as the limits
    /// of the larger/smaller commands.
    /// </summary>
    public static class ShortcutFactory
    {
        public const double DEFAULT_FONT_SIZE = 12;
        public const double MIN_FONT_SIZE = 8;
        public const double MAX_FONT_SIZE = 24;
    }
}
