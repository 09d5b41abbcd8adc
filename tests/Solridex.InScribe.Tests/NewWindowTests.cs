using System;
using System.Collections.ObjectModel;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.NewTranscription;
using Solridex.InScribe.Windows.Shortcuts;
using Solridex.WpfPatterns.Commands;
using Xunit;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// The rules of the view models behind the windows the main window opens (new transcription,
    /// shortcut key list), as far as they touch no WPF type. The windows themselves only run on
    /// Windows.
    /// </summary>
    public class NewWindowTests
    {
        [Fact]
        public void ChoosingAnotherClientOrAuthorRefreshesTheListsThatDependOnIt()
        {
            var clinic = new ClientViewModel { Id = new Uri("http://clients.example/1"), Code = "CLINIC" };
            var hospital = new ClientViewModel { Id = new Uri("http://clients.example/2"), Code = "HOSP" };
            var kim = new AuthorViewModel { Id = new Uri("http://clients.example/2/Users/DRK"), DisplayName = "Kim" };
            var newTranscription = new NewTranscriptionViewModel { Clients = new ObservableCollection<ClientViewModel> { clinic, hospital } };
            newTranscription.SelectedClient = clinic;

            // The main window's refreshes: the client's authors and locations, and the document
            // types of the client and author.
            var clientRefreshes = 0;
            var userRefreshes = 0;
            newTranscription.RefreshClientListsCommand = new ActionCommand(_ => clientRefreshes++);
            newTranscription.RefreshUserListsCommand = new ActionCommand(_ => userRefreshes++);

            newTranscription.SelectedClient = hospital;
            Assert.Equal((1, 0), (clientRefreshes, userRefreshes));

            newTranscription.SelectedAuthor = kim;
            Assert.Equal((1, 1), (clientRefreshes, userRefreshes));

            // The same client or author again keeps the lists.
            newTranscription.SelectedClient = hospital;
            newTranscription.SelectedAuthor = kim;
            Assert.Equal((1, 1), (clientRefreshes, userRefreshes));
        }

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
