using System;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe.Windows.Progress;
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
    }
}
