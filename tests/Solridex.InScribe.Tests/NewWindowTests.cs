using Solridex.InScribe.Windows.Shortcuts;
using Xunit;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// The rules of the view models behind the windows the main window opens (the shortcut key
    /// list), as far as they touch no WPF type. The windows themselves run only on Windows, as do
    /// the main window's refreshes (MainWindow.Handlers.NewTranscriptionTransfersAndMarks.cs) that fill the new transcription window's
    /// lists on the user's choice; that window's view model holds no rule of its own.
    /// </summary>
    public class NewWindowTests
    {
        [Fact]
        public void TheShortcutListsDescriptionColumnGrowsWithItsTextSize()
        {
            // The rows' widths: 250 at the default size, 150 more at the largest.
            Assert.Equal(250.0, ShortcutFactory.CalculateColumnWidth(null, 250, 150));
            Assert.Equal(250.0, ShortcutFactory.CalculateColumnWidth(ShortcutFactory.DEFAULT_FONT_SIZE, 250, 150));
            Assert.Equal(400.0, ShortcutFactory.CalculateColumnWidth(ShortcutFactory.MAX_FONT_SIZE, 250, 150));
            Assert.Equal(300.0, ShortcutFactory.CalculateColumnWidth(16, 250, 150));
            Assert.True(ShortcutFactory.CalculateColumnWidth(ShortcutFactory.MIN_FONT_SIZE, 250, 150) < 250.0);
        }
    }
}
