using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.NewTranscription;
using Solridex.InScribe.Windows.Progress;
using Solridex.InScribe.Windows.Shortcuts;
using Solridex.WpfPatterns.Commands;
using Xunit;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// The rules of the view models behind the windows the main window opens (new transcription,
    /// progress, shortcut key list, problem list, QA feedback, patient details), as far as they
    /// touch no WPF type. The windows themselves only run on Windows.
    /// </summary>
    public class NewWindowTests
    {
        [Fact]
        public void ChoosingAnotherClientOrAuthorNarrowsTheListsToThatChoice()
        {
            var clinic = new ClientViewModel { Id = new Uri("http://clients.example/1"), Code = "CLINIC" };
            var hospital = new ClientViewModel { Id = new Uri("http://clients.example/2"), Code = "HOSP" };
            var jones = new AuthorViewModel { Id = new Uri("http://clients.example/1/Users/DRJ"), DisplayName = "Jones" };
            var lee = new AuthorViewModel { Id = new Uri("http://clients.example/2/Users/DRL"), DisplayName = "Lee" };
            var kim = new AuthorViewModel { Id = new Uri("http://clients.example/2/Users/DRK"), DisplayName = "Kim" };
            var authors = new Dictionary<ClientViewModel, AuthorViewModel[]> { [clinic] = new[] { jones }, [hospital] = new[] { lee, kim } };
            var locations = new Dictionary<ClientViewModel, string> { [clinic] = "Main Street Office", [hospital] = "North Wing" };
            var documentTypes = new Dictionary<AuthorViewModel, string> { [jones] = "Follow-up", [lee] = "Discharge", [kim] = "Consult" };

            var newTranscription = new NewTranscriptionViewModel { Clients = new ObservableCollection<ClientViewModel> { clinic, hospital } };
            newTranscription.SelectedClient = clinic;
            var clientRefreshes = 0;
            // The main window's refreshes: the client's authors and locations, then the document
            // types of the client and author.
            newTranscription.RefreshClientListsCommand = new ActionCommand(_ =>
            {
                clientRefreshes++;
                newTranscription.SelectedAuthor = null;
                newTranscription.Authors = new ObservableCollection<AuthorViewModel>(authors[newTranscription.SelectedClient]);
                newTranscription.Locations = new ObservableCollection<LocationViewModel> { new LocationViewModel { Name = locations[newTranscription.SelectedClient] } };
                newTranscription.SelectedAuthor = newTranscription.Authors.First();
                newTranscription.SelectedLocation = newTranscription.Locations.First();
                newTranscription.RefreshUserListsCommand.Execute(null);
            });
            newTranscription.RefreshUserListsCommand = new ActionCommand(_ =>
            {
                newTranscription.DocumentTypes = newTranscription.SelectedAuthor == null
                    ? new ObservableCollection<DocumentTypeViewModel>()
                    : new ObservableCollection<DocumentTypeViewModel> { new DocumentTypeViewModel { Title = documentTypes[newTranscription.SelectedAuthor] } };
                newTranscription.SelectedDocumentType = newTranscription.DocumentTypes.FirstOrDefault();
            });

            newTranscription.SelectedClient = hospital;

            Assert.Equal(new[] { lee, kim }, newTranscription.Authors);
            Assert.Same(lee, newTranscription.SelectedAuthor);
            Assert.Equal("North Wing", Assert.Single(newTranscription.Locations).Name);
            Assert.Equal("Discharge", newTranscription.SelectedDocumentType.Title);

            newTranscription.SelectedAuthor = kim;

            Assert.Equal("Consult", Assert.Single(newTranscription.DocumentTypes).Title);
            Assert.Equal("North Wing", newTranscription.SelectedLocation.Name);

            // The same client again keeps the lists and the author chosen.
            newTranscription.SelectedClient = hospital;
            Assert.Equal(1, clientRefreshes);
            Assert.Same(kim, newTranscription.SelectedAuthor);
        }

        [Fact]
        public async Task ACancelRequestEndsTheProgressDialogAndStopsTheTaskOnlyWhenTheTaskCanBeCancelled()
        {
            // As the main window backs up with progress: whichever ends first, the task or the
            // dialog, decides; a dialog that ends with a cancel request cancels the task.
            var progress = new ProgressViewModel { Caption = "Please Wait", Message = "Backing up", CanCancel = true };
            var work = new CancellationTokenSource();
            var workTask = Task.Delay(Timeout.Infinite, work.Token);
            var progressTask = progress.WaitUntilDoneAsync(CancellationToken.None);

            progress.RequestCancel();

            Assert.Same(progressTask, await Task.WhenAny(workTask, progressTask));
            Assert.True(progress.IsCancelRequested);
            work.Cancel();
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => workTask);

            // A task that can't be cancelled, or one that has already ended, keeps its dialog.
            var uncancellable = new ProgressViewModel { CanCancel = false };
            uncancellable.RequestCancel();
            Assert.False(uncancellable.IsDone);
            Assert.False(uncancellable.IsCancelRequested);

            var ended = new ProgressViewModel { CanCancel = true, IsDone = true };
            ended.RequestCancel();
            Assert.False(ended.IsCancelRequested);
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
