/*
 * Runs the main window's commands for the current transcription, each handler taking the session,
 * the job and the operation whose status it sets. Most handlers save the job to disk before
 * anything reads it, such as a rendering, a clone, a count or a completion. On failure they set a
 * failure status on the operation and rethrow, while cancellation passes through untouched.
 * Invalidate and repool pick the next job while the leaving job is still loaded, then activate it
 * through ActivateJobAndScrollAsync, which ignores null. The author and location handlers receive
 * the old value from the list's commit and compare it with what the job now holds; when the change
 * is declined, they put the old value back and save again.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Win32;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.AppendTranscription;
using Solridex.InScribe.Windows.Authors;
using Solridex.InScribe.Windows.CopyTranscription;
using Solridex.InScribe.Spellcheck;
using Solridex.InScribe.Windows.SplitTranscription;
using Solridex.InScribe.Windows.TranscriptionPreview;
using ActionCommand = Solridex.WpfPatterns.Commands.ActionCommand;
using Session = Solridex.InScribe.Subsystems.Session.Session;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The commands of a transcription's life (MainWindow.CommandBindings): saving, previewing, locking,
    /// copying and splitting, giving it up (invalidate, repool), checking and completing it,
    /// moving between jobs, recovering its content, its counts, details and notes, and the
    /// author, location and document type lists of its demographics.
    /// </summary>
    public partial class MainWindow
    {
        #region Save, Editor, Preview, Lock

        private async Task OnSaveAsync(Session session, Job job, bool isJobNotDone, Operation operation)
        {
            // The first catch lets cancellation through without a status, so a cancelled save is
            // not reported as a failure; real failures get the failure status and are rethrown, so
            // the caller of the operation still sees them.
            try
            {
                await SaveJobToDiskAsync(job);
                OperationSubsystem.UpdateOperationStatus(operation, "Saved.");
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, "Unable to Save Job.");
                throw;
            }
        }

        /// <summary>
        /// The job is saved first, then the editor reloads its content in place.
        /// </summary>
        private async Task OnFixEditorLagAsync(Job job, bool isJobNotDone, Operation operation)
        {
            try
            {
                // The save comes before the reload, so the job on disk holds the latest text
                // whatever the reload does to the editor.
                await SaveJobToDiskAsync(job);
                await editorControl.FixSlownessAsync();
                OperationSubsystem.UpdateOperationStatus(operation, "Editor Reloaded.");
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, "Unable to Fix Editor Lag.");
                throw;
            }
        }

        /// <summary>
        /// The service renders the job as it stands with its template; the preview window shows it
        /// (refreshing renders it again) and the rendering is deleted when the window closes.
        /// </summary>
        private async Task OnPreviewTranscriptionAsync(Session session, Job job, Operation operation)
        {
            // This token is taken once and is used by every rendering, including refreshes started
            // from the preview window after this operation has ended.
            CancellationToken cancellationToken = GetJobCancellationToken();
            var previewStrings = LocalizationSubsystem.Current.TranscriptionPreviewWindow;
            try
            {
                // The company user supplies the previews address that each rendering is posted to;
                // without it nothing can be rendered, so the operation fails here.
                if (!DatabaseSubsystem.TryGetCompanyUser(session.Identity, out CompanyUser companyUser))
                {
                    throw new InvalidOperationException("Unable to access company user from local database");
                }

                IProxy proxy = GetProxy();
                // Holds the latest rendering. Both the render closure and the clean-up after the
                // window closes read this variable, so each sees the newest rendering and not the
                // first one.
                TranscriptionPreviewContainer preview = null;
                // CanPrint is true only when the job has pool settings and their CanPrint is true;
                // a missing value counts as false.
                var viewModel = new TranscriptionPreviewViewModel
                {
                    PreviewType = TranscriptionPreviewType.PreviewWithTemplate,
                    ViewWithTemplate = true,
                    CanPrint = job.PoolSettings != null && job.PoolSettings.CanPrint.GetValueOrDefault()
                };

                // Each rendering replaces the one before, which the service need keep no longer.
                Func<Task> renderFunction = async () =>
                {
                    // The job is saved only while it is still the current job; once the user has
                    // moved to another job, a refresh renders this one as it was last saved.
                    if (JobSubsystem.GetCurrentJob() == job)
                    {
                        await SaveJobToDiskAsync(job);
                    }

                    // The old rendering is deleted only after the new one has come back. If the
                    // refresh throws, preview still points to the old rendering, which is then
                    // deleted when the window closes. If the refresh returns null, preview becomes
                    // null, the old rendering is deleted, and Address becomes null.
                    TranscriptionPreviewContainer previous = preview;
                    preview = await RefreshTranscriptionPreviewAsync(companyUser.TranscriptionPreviewsURL, job, proxy, session, cancellationToken);
                    // A null Address means the service gave no rendering; the first render and
                    // RunPreviewRefreshAsync both read it as failure.
                    viewModel.Address = preview?.TranscriptionPreviewContentURL;
                    if (previous != null)
                    {
                        // A failure to delete the old rendering throws out of the closure,
                        // although the new rendering is already in place and shown.
                        await proxy.DeleteTranscriptionPreviewAsync(previous.TranscriptionPreviewURL, session.Token, cancellationToken);
                    }
                };
                // The task is discarded because RunPreviewRefreshAsync catches the render's
                // exceptions itself and turns them into a status message in the window.
                viewModel.RefreshPreviewCommand = new ActionCommand(_ => _ = RunPreviewRefreshAsync(viewModel, renderFunction));

                // The first render runs inside the operation, so a failure here reaches the catch
                // below and is reported on the operation.
                await renderFunction();
                // Without a rendering no window is opened, and the operation ends with the failure
                // status instead of throwing.
                if (viewModel.Address == null)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, previewStrings.RefreshFailed);
                    return;
                }

                // The window stays open after the operation ends.
                PreviewTranscriptionSettings previewSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults().PreviewTranscriptionSettings;
                // The window is queued on the dispatcher and not awaited, so the operation
                // finishes while the window is still open. Failures in the window are only logged,
                // because nothing awaits this task. The finally block deletes whichever rendering
                // preview holds when the window closes.
                _ = Dispatcher.InvokeAsync(async () =>
                {
                    try
                    {
                        await ShowTranscriptionPreviewAsync(viewModel, previewSettings, cancellationToken);
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "The transcription preview failed: {0}", ex);
                    }
                    finally
                    {
                        await DeleteTranscriptionPreviewAsync(preview, proxy, session);
                    }
                });
                OperationSubsystem.UpdateOperationStatus(operation, previewStrings.RefreshComplete);
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, previewStrings.RefreshFailed);
                throw;
            }
        }

        private async Task RunPreviewRefreshAsync(TranscriptionPreviewViewModel viewModel, Func<Task> renderFunction)
        {
            // While IsLoading is true the window shows the refresh status; the finally block
            // clears IsLoading on every path out of the render.
            var previewStrings = LocalizationSubsystem.Current.TranscriptionPreviewWindow;
            viewModel.IsLoading = true;
            viewModel.StatusMessage = previewStrings.RefreshStatus;
            try
            {
                await renderFunction();
                // Success is judged by Address and not by the absence of an exception, because a
                // render can complete and still leave Address null.
                viewModel.StatusMessage = viewModel.Address != null ? previewStrings.RefreshComplete : previewStrings.RefreshFailed;
            }
            catch (OperationCanceledException)
            {
                // A cancelled refresh clears the message instead of showing a failure.
                viewModel.StatusMessage = null;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "Refreshing the transcription preview failed: {0}", ex);
                viewModel.StatusMessage = previewStrings.RefreshFailed;
            }
            finally
            {
                viewModel.IsLoading = false;
            }
        }

        /// <summary>
        /// Every failure is logged and swallowed, because this runs as clean-up after the window
        /// has closed. The delete uses CancellationToken.None so that a cancelled job token does
        /// not cut it short.
        /// </summary>
        private async Task DeleteTranscriptionPreviewAsync(TranscriptionPreviewContainer preview, IProxy proxy, Session session)
        {
            try
            {
                if (preview?.TranscriptionPreviewURL != null)
                {
                    await proxy.DeleteTranscriptionPreviewAsync(preview.TranscriptionPreviewURL, session.Token, CancellationToken.None);
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "Deleting the transcription preview failed: {0}", ex);
            }
        }

        /// <summary>
        /// A locked job stays here when the finished jobs are uploaded; locking again frees it.
        /// </summary>
        private async Task OnLockTranscriptionAsync(Job job)
        {
            // The flag toggles, and the job is saved at once so the lock state is kept on disk.
            job.IsLocked = !job.IsLocked;
            await SaveJobToDiskAsync(job);
            OperationSubsystem.UpdateStatus(job.IsLocked ? "Transcription Locked." : "Transcription Unlocked.");
        }

        #endregion

        #region Copy and Split

        /// <summary>
        /// The three copy commands differ only in the kind of copy passed on; JobCopyOptions.For
        /// turns that kind and the tag choice into what the clone takes.
        /// </summary>
        private Task OnCopyTranscriptionAsync(Session session, Job job, Operation operation)
        {
            return CopyJobAsync(session, job, CopyTranscriptionType.Transcription, operation);
        }

        private Task OnCopyDictationAsync(Session session, Job job, Operation operation)
        {
            return CopyJobAsync(session, job, CopyTranscriptionType.Dictation, operation);
        }

        private Task OnCopyDictationAndHeaderAsync(Session session, Job job, Operation operation)
        {
            return CopyJobAsync(session, job, CopyTranscriptionType.DictationAndHeader, operation);
        }

        /// <summary>
        /// A new job from the current one, with what the kind of copy takes; a job with tags asks
        /// whether they go along. The copy becomes the current job.
        /// </summary>
        private async Task CopyJobAsync(Session session, Job job, CopyTranscriptionType copyType, Operation operation)
        {
            // The session token covers both the dialog and adding the new job.
            CancellationToken cancellationToken = GetSessionCancellationToken();
            try
            {
                bool withTags = false;
                // A job with null or empty Tags skips the question and is copied without tags.
                if (job.Tags != null && job.Tags.Count > 0)
                {
                    var viewModel = new CopyTranscriptionViewModel { CopyTranscriptionType = copyType, HasTags = true };
                    CopyTranscriptionAction? action = await AskForCopyTranscriptionActionAsync(viewModel, cancellationToken);
                    // A null action means the dialog was dismissed; nothing is saved or cloned.
                    if (action == null)
                    {
                        OperationSubsystem.UpdateOperationStatus(operation, "Copy Cancelled.");
                        return;
                    }
                    // Any action other than CopyWithTags copies without tags.
                    withTags = action == CopyTranscriptionAction.CopyWithTags;
                }

                // The original is saved before it is cloned, so the copy starts from the same
                // content the disk holds.
                await SaveJobToDiskAsync(job);
                Job copy = await job.CloneAsync(JobCopyOptions.For(copyType, withTags));
                await AddNewJobAsync(copy, session, cancellationToken);
                OperationSubsystem.UpdateOperationStatus(operation, "Copy Created.");
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, "Unable to Copy.");
                throw;
            }
        }

        /// <summary>
        /// What follows the caret moves into a new job of the same dictation and classification;
        /// the rest stays in this one.
        /// </summary>
        private async Task OnSplitTranscriptionAsync(Session session, Job job, Operation operation)
        {
            CancellationToken cancellationToken = GetSessionCancellationToken();
            try
            {
                // A false answer means the user cancelled; the editor and the job are left
                // untouched.
                if (!await AskForSplitTranscriptionActionAsync(new SplitTranscriptionViewModel(), cancellationToken))
                {
                    OperationSubsystem.UpdateOperationStatus(operation, "Split Cancelled.");
                    return;
                }

                // SplitTranscription gives the text after the caret, and null becomes empty. An
                // empty tail still makes a split job, but one whose HasTranscription is false.
                string splitContent = editorControl.SplitTranscription() ?? string.Empty;
                // The original is flagged and saved with the tail already removed, before the
                // clone is made from it.
                job.WasSplit = true;
                await SaveJobToDiskAsync(job);

                Job split = await job.CloneAsync(CloneOptions.Split);
                split.IsSplit = true;
                split.HasTranscription = splitContent.Length > 0;
                // The stream starts with the UTF-8 preamble followed by the text's bytes; for
                // "abc" that is the 3-byte preamble plus 3 bytes, 6 in all. This matches the
                // encoding with preamble that LoadDocumentFromJobAsync hands the editor.
                var encoding = new UTF8Encoding(true);
                using (var stream = new MemoryStream(encoding.GetPreamble().Concat(encoding.GetBytes(splitContent)).ToArray()))
                {
                    // The split job takes the tail as its document. The stream is disposed once
                    // the job has loaded it.
                    await split.LoadDocumentAsync(stream);
                }

                await AddNewJobAsync(split, session, cancellationToken);
                OperationSubsystem.UpdateOperationStatus(operation, "Transcription Split.");
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, "Unable to Split Transcription.");
                throw;
            }
        }

        /// <summary>
        /// A job made here (a copy, a split) joins the loaded jobs, is stored for the session and
        /// becomes current.
        /// </summary>
        private async Task AddNewJobAsync(Job job, Session session, CancellationToken cancellationToken)
        {
            // The order is to load the job, then store it for the session, then activate it, so
            // the job becomes current only after it has been stored.
            await JobSubsystem.AddJobAsync(job, cancellationToken);
            await StorageSubsystem.SaveJobForSessionAsync(job, session);
            await ActivateJobAndScrollAsync(job, cancellationToken);
        }

        #endregion

        #region Invalidate, Repool, Check In

        private async Task OnInvalidateTranscriptionAsync(Session session, Job job, bool isJobNotDone, bool canInvalidate, Operation operation)
        {
            try
            {
                // Nothing is touched until the user answers Yes; any other answer ends the command
                // with a cancelled status.
                if (MessageBox.Show(this, "Invalidate this transcription? It will be removed from your jobs.", "Invalidate",
                    MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, "Invalidate Cancelled.");
                    return;
                }

                CancellationToken cancellationToken = GetSessionCancellationToken();
                // The next job is picked while this job is still loaded, so it is found from this
                // job's place in the list. It is null when this was the only unfinished job, and
                // activating null does nothing.
                Job nextJob = GetNextJobBesides(job);
                await InvalidateJobAsync(job, cancellationToken);
                await ActivateJobAndScrollAsync(nextJob, cancellationToken);
                OperationSubsystem.UpdateOperationStatus(operation, "Transcription Invalidated.");
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, "Unable to Invalidate Transcription.");
                throw;
            }
        }

        /// <summary>
        /// The transcription goes back to the pool for someone else to take.
        /// </summary>
        private async Task OnRepoolTranscriptionAsync(Session session, Job job, int transcriptionId, Operation operation)
        {
            try
            {
                // The question names the transcription ID so the user can tell which one goes back
                // to the pool.
                if (MessageBox.Show(this, string.Format("Return transcription {0} to the pool? It will be removed from your jobs.", transcriptionId), "Repool",
                    MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, "Repool Cancelled.");
                    return;
                }

                CancellationToken cancellationToken = GetSessionCancellationToken();
                // As with invalidate, the successor is chosen before the check-in removes this job
                // from the loaded jobs.
                Job nextJob = GetNextJobBesides(job);
                await CheckInJobAsync(job, session, cancellationToken);
                await ActivateJobAndScrollAsync(nextJob, cancellationToken);
                OperationSubsystem.UpdateOperationStatus(operation, "Transcription Returned to the Pool.");
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, "Unable to Repool Transcription.");
                throw;
            }
        }

        /// <summary>
        /// The job's work item is checked back in to the service; the job leaves the loaded jobs
        /// and is archived, where finding an existing transcription can take up its content again.
        /// </summary>
        private async Task CheckInJobAsync(Job job, Session session, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(CheckInJobAsync));
            try
            {
                // A job without an edit address has no work item to check in, but it is still
                // removed and archived.
                if (job.EditMediaURL != null)
                {
                    await GetProxy().CheckInWorkItemAsync(job.EditMediaURL, session.Token, cancellationToken);
                }

                // The job leaves the loaded jobs before it is archived for the session.
                await JobSubsystem.RemoveJobAsync(job, cancellationToken);
                await StorageSubsystem.ArchiveActiveJobAsync(job, session);
            }
            finally
            {
                // The Stop event sits in finally, so every Start is paired with a Stop even when
                // the check-in throws.
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region Spell Check and Completion

        private async Task OnSpellcheckAsync(Job job, bool isJobNotDone, Operation operation)
        {
            try
            {
                await SpellcheckFactory.SpellCheckAsync(editorControl, this, SessionSubsystem, SettingsSubsystem);
                OperationSubsystem.UpdateOperationStatus(operation, "Spellcheck Completed.");
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, "Unable to Execute Spellcheck.");
                throw;
            }
        }

        /// <summary>
        /// An unfinished job is completed once it passes the checks and the user agrees (the job
        /// subsystem asks this window) and is queued for the upload; the final counts show where
        /// the company gives them, and the next unfinished job becomes current. A finished job not yet uploaded is opened
        /// again.
        /// </summary>
        private async Task OnCompleteTranscriptionAsync(Session session, Job job, Operation operation)
        {
            CancellationToken cancellationToken = GetSessionCancellationToken();
            try
            {
                // Completing a finished job reopens it and goes no further; the save, the checks
                // and the queuing apply only to unfinished jobs.
                if (job.IsDone)
                {
                    await JobSubsystem.UncompleteJobAsync(job, cancellationToken);
                    OperationSubsystem.UpdateOperationStatus(operation, "Transcription Reopened.");
                    return;
                }

                // The job is saved first so the completion checks work from its latest content.
                await SaveJobToDiskAsync(job);
                // False means the checks failed or the user declined; the job stays unfinished and
                // stays current.
                if (!await JobSubsystem.CompleteJobAsync(job, cancellationToken))
                {
                    OperationSubsystem.UpdateOperationStatus(operation, "Transcription Not Completed.");
                    return;
                }

                // A completed job waits for the upload; queuing it dates it and refreshes its row.
                await JobSubsystem.QueueJobAsync(job, cancellationToken);

                // Counts are shown only when the company user's settings exist and ShowFinalCounts
                // is true; a null value counts as false.
                if (DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(session.Identity, out CompanyUserSettings companyUserSettings)
                    && companyUserSettings.ShowFinalCounts == true)
                {
                    await GetMTCountsAsync(job, false, session, cancellationToken);
                }

                // When no other unfinished job exists, the completed job stays current.
                Job nextJob = GetNextIncompleteJob(job);
                if (nextJob != null && nextJob != job)
                {
                    await ActivateJobAndScrollAsync(nextJob, cancellationToken);
                }

                OperationSubsystem.UpdateOperationStatus(operation, "Transcription Completed.");
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, "Unable to Complete Transcription.");
                throw;
            }
        }

        #endregion

        #region Next and Previous

        private Task OnSelectNextJobAsync(ObservableCollection<AvailableJobViewModel> availableJobs, Job job, Operation operation)
        {
            // Moving forward and moving back share SelectAdjacentJobAsync and differ only in how
            // the neighbouring job is found.
            return SelectAdjacentJobAsync(GetNextActiveJob(job), operation);
        }

        private Task OnSelectPreviousJobAsync(ObservableCollection<AvailableJobViewModel> availableJobs, Job job, Operation operation)
        {
            return SelectAdjacentJobAsync(GetPreviousActiveJob(job), operation);
        }

        /// <summary>
        /// The job before currentJob in loaded order, going round to the last one, as
        /// GetNextActiveJob (MainWindow.TransfersPanelsAndLocationChange) goes forward; null when that would be currentJob again.
        /// </summary>
        private Job GetPreviousActiveJob(Job currentJob)
        {
            // Loaded [A, B, C]: from B (index 1) the result is A, and from A (index 0) it wraps to
            // C. A job not in the list (index -1) also gives C. With only [A] and A current, the
            // last job is A itself, so the result is null.
            Job[] loadedJobs = JobSubsystem.GetLoadedJobs();
            int currentIndex = Array.IndexOf(loadedJobs, currentJob);
            Job previousJob = currentIndex > 0 ? loadedJobs[currentIndex - 1] : loadedJobs.LastOrDefault();
            return previousJob == currentJob ? null : previousJob;
        }

        private async Task SelectAdjacentJobAsync(Job adjacentJob, Operation operation)
        {
            // A null neighbour means there is no other job to go to; the status says so, and
            // nothing is activated.
            if (adjacentJob == null)
            {
                OperationSubsystem.UpdateOperationStatus(operation, "No Other Job.");
                return;
            }

            await ActivateJobAndScrollAsync(adjacentJob, GetSessionCancellationToken());
            OperationSubsystem.UpdateOperationStatus(operation, "Job Selected.");
        }

        /// <summary>
        /// The unfinished job that comes after this one, for when this one leaves; null when
        /// there is none other.
        /// </summary>
        private Job GetNextJobBesides(Job job)
        {
            // GetNextIncompleteJob can return the job itself when it is the only unfinished one;
            // that case becomes null so the caller does not reactivate a job that is leaving.
            Job nextJob = GetNextIncompleteJob(job);
            return nextJob == job ? null : nextJob;
        }

        private async Task ActivateJobAndScrollAsync(Job job, CancellationToken cancellationToken)
        {
            // Null is accepted and ignored, so callers can pass a possibly missing next job
            // straight through.
            if (job == null)
            {
                return;
            }

            await JobSubsystem.ActivateJobAsync(job, cancellationToken);
            // The job is scrolled into view only after activation has completed.
            ScrollAvailableJobIntoView(job);
        }

        #endregion

        #region Content Recovery

        /// <summary>
        /// An archived copy of this transcription (kept when it was checked in or uploaded
        /// before) gives its content back, once the user picks it by its date.
        /// </summary>
        private async Task OnFindExistingTranscriptionAsync(Session session, Job job, bool isJobNotDone, int transcriptionId, Operation operation)
        {
            try
            {
                // For each archived copy that the storage offers, the user is asked only when that
                // copy has a document, because && skips the question otherwise. A Yes accepts the
                // copy, and the wait uses the job token.
                Job found = await StorageSubsystem.FindArchivedJobAsync(session, transcriptionId,
                    (candidate, archiveDate) => candidate.HasDocument && MessageBox.Show(this,
                        string.Format("A copy of transcription {0} archived on {1:d} was found. Load its content into this job?", transcriptionId, archiveDate),
                        "Find Existing Transcription", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes,
                    GetJobCancellationToken());
                // Null means no archived copy with a document was found or accepted; the job is
                // left unchanged.
                if (found == null)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, "No Existing Transcription Found.");
                    return;
                }

                await LoadDocumentFromJobAsync(found, job);
                OperationSubsystem.UpdateOperationStatus(operation, "Existing Transcription Loaded.");
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, "Unable to Find Existing Transcription.");
                throw;
            }
        }

        /// <summary>
        /// The content of a job file the user picks (as the storage keeps them) replaces the
        /// current job's.
        /// </summary>
        private async Task OnLoadJobFromDiskAsync(Job job, bool isJobNotDone, Operation operation)
        {
            try
            {
                // The dialog lists .enc and .job files and opens in the current session's folder.
                var dialog = new OpenFileDialog
                {
                    Filter = "InScribe Jobs|*.enc;*.job",
                    InitialDirectory = StorageSubsystem.GetFolderPathForSession(SessionSubsystem.GetCurrentSession())
                };
                // ShowDialog returns a nullable bool; false and null both count as cancelled.
                if (dialog.ShowDialog(this) != true)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, "Load Cancelled.");
                    return;
                }

                // Only the document of the loaded job is used; its other fields do not reach the
                // current job.
                Job loaded = await StorageSubsystem.GetTrainingJobForUserAsync(dialog.FileName);
                await LoadDocumentFromJobAsync(loaded, job);
                OperationSubsystem.UpdateOperationStatus(operation, "Job Content Loaded.");
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, "Unable to Load Job Content.");
                throw;
            }
        }

        private async Task LoadDocumentFromJobAsync(Job source, Job job)
        {
            using (var stream = new MemoryStream())
            {
                // SaveDocumentAsync leaves the stream's position at the end. Without rewinding it,
                // the editor would read nothing.
                await source.SaveDocumentAsync(stream);
                stream.Seek(0, SeekOrigin.Begin);
                // The editor content type comes from the target job's transcription content type,
                // not the source's, so the content loads as this job's format.
                await editorControl.LoadDocumentAsync(stream, job.TranscriptionContentType.GetEditorContentType(), new UTF8Encoding(true));
            }

            // The ASR flag is read back from the editor after loading. The job is marked modified
            // so the replaced content counts as an edit, and then it is saved.
            MainWindowViewModel.IsASR = editorControl.IsASR;
            job.IsModified = true;
            await SaveJobToDiskAsync(job);
        }

        /// <summary>
        /// The transcription ID this one is to be appended to when it is uploaded.
        /// </summary>
        private async Task OnAppendByTIDAsync(Session session, Job job, bool isJobNotDone, Operation operation)
        {
            // The dialog opens with any append ID already set; a null answer leaves the job's
            // value as it was.
            var viewModel = new AppendTranscriptionViewModel { TranscriptionID = job.AppendTranscriptionID };
            int? transcriptionId = await AskForAppendTranscriptionAsync(viewModel, GetJobCancellationToken());
            if (transcriptionId == null)
            {
                OperationSubsystem.UpdateOperationStatus(operation, "Append Cancelled.");
                return;
            }

            // Only the ID is stored and saved here.
            job.AppendTranscriptionID = transcriptionId;
            await SaveJobToDiskAsync(job);
            OperationSubsystem.UpdateOperationStatus(operation, string.Format("Transcription will be appended to {0}.", transcriptionId));
        }

        #endregion

        #region Counts, Details, Notes

        /// <summary>
        /// The service counts the job as it stands: characters or lines, as the company counts.
        /// </summary>
        private async Task OnGetCharacterCountAsync(Session session, Job job, Operation operation)
        {
            try
            {
                // The job is saved first so the service counts its latest content.
                await SaveJobToDiskAsync(job);
                await GetMTCountsAsync(job, true, session, GetJobCancellationToken());
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, "Unable to Count Characters.");
                throw;
            }
        }

        private async Task OnShowDictationDetailsAsync(Session session, Job job)
        {
            await ShowDictationDetailsAsync(session, job, GetJobCancellationToken());
        }

        /// <summary>
        /// The MT notes of the job's template, even where the user chose to hide them.
        /// </summary>
        private async Task OnShowMTNotesAsync(Job job, MTNotesEntry mtNotesEntry, Operation operation)
        {
            // The true argument shows the notes even where the user has hidden them.
            await ShowMTNotesAsync(mtNotesEntry, true, GetJobCancellationToken());
        }

        #endregion

        #region Demographics

        private Task OnClearPatientLetterAsync(Job job, bool isJobNotDone, Operation operation)
        {
            // The letter is cleared on the job only; this handler does not save the job to disk.
            job.PatientLetter = null;
            OperationSubsystem.UpdateOperationStatus(operation, "Patient Letter Cleared.");
            return Task.CompletedTask;
        }

        /// <summary>
        /// The document types show by description or by code as the ribbon's check box says, in
        /// the lists and the jobs; the choice is kept in the settings.
        /// </summary>
        private async Task OnListDocumentTypesByDescriptionChangedAsync(Session session)
        {
            await UpdateDocumentTypesDisplayAsync();
        }

        /// <summary>
        /// The author list's commit hands the author the job had before.
        /// </summary>
        private async Task OnAuthorChangedAsync(Session session, Job job, bool isJobNotDone, Operation operation, object parameter)
        {
            // A null parameter gives a null old author. ChangeAuthorAsync then treats any author
            // on the job as a change.
            Uri oldAuthor = parameter == null ? null : ConvertRoutedEventParameterToUri(parameter);
            await ChangeAuthorAsync(session, job, oldAuthor, operation);
        }

        /// <summary>
        /// The job takes its new author once the user confirms what goes with it (the prompt the
        /// user asked for, signers, document type, format and template); declined, the old author
        /// comes back.
        /// </summary>
        private async Task ChangeAuthorAsync(Session session, Job job, Uri oldAuthor, Operation operation)
        {
            var strings = LocalizationSubsystem.Current.MainWindow.CommandBindings;
            // Without a client or an author, or when the author is unchanged, the change is only
            // traced; no status is set and nothing is saved.
            if (job.Client == null || job.Author == null || job.Author == oldAuthor)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "Ignoring unnecessary author change");
                return;
            }

            IProxy proxy = GetProxy();
            CancellationToken cancellationToken = GetJobCancellationToken();
            User userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
            // Labels.Dictator names the author in the prompts when it is set and not blank;
            // otherwise the default label is used. For example, with Labels null, the default
            // label appears in "Change ..." and the failure status.
            string dictatorLabel = string.IsNullOrWhiteSpace(MainWindowViewModel.Labels?.Dictator)
                ? LocalizationSubsystem.Current.GlobalStrings.DefaultAuthorLabel
                : MainWindowViewModel.Labels.Dictator;

            AuthorChangeInformation authorChange;
            try
            {
                // When the change information cannot be built, the old author is put back before
                // the exception leaves. This catch lies outside the try below, so no operation
                // status is set.
                authorChange = CreateAuthorChangeInformation(job, oldAuthor);
            }
            catch (Exception)
            {
                ApplyAuthorToJob(oldAuthor, job);
                throw;
            }

            try
            {
                // The job is saved with the new author before any question is asked; declining
                // below saves it again with the old one.
                await SaveJobToDiskAsync(job);

                // The Yes/No question appears only when the AuthorFieldChanged prompt setting is
                // true; null or false counts as confirmed. Because of ||, ConfirmAuthorChangeAsync
                // runs only after this first confirmation.
                bool confirmed = userSettings.PromptSettings?.AuthorFieldChanged != true
                    || MessageBox.Show(this, string.Format("Are you sure you want to change the {0}?", dictatorLabel), "Change " + dictatorLabel,
                        MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
                if (!confirmed || !await ConfirmAuthorChangeAsync(authorChange, job, userSettings, dictatorLabel, proxy, session, cancellationToken))
                {
                    // Reverting is followed by a save, so the copy on disk no longer holds the new
                    // author written above.
                    ApplyAuthorToJob(oldAuthor, job);
                    await SaveJobToDiskAsync(job);
                    OperationSubsystem.UpdateOperationStatus(operation, "Author Change Cancelled.");
                    return;
                }

                await ApplyAuthorChangeToJobAsync(authorChange, job, userSettings, proxy, session, cancellationToken);
                // The author is set only after the change has been applied to the job's other
                // fields, and then the job is saved.
                ApplyAuthorToJob(authorChange.NewAuthor, job);
                await SaveJobToDiskAsync(job);
                OperationSubsystem.UpdateOperationStatus(operation, "Author Updated.");
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, "Unable to Change " + dictatorLabel + ".");
                throw;
            }
        }

        /// <summary>
        /// A clinician of the job's client, found by name, goes into the transcription at the
        /// caret.
        /// </summary>
        private async Task OnInsertAuthorAsync(Session session, Job job, bool isJobNotDone, Operation operation)
        {
            // The dialog gets its own collection built from the window's authors, so its list is
            // separate from MainWindowViewModel.Authors.
            var viewModel = new AuthorListViewModel { AllAuthors = new ObservableCollection<AuthorViewModel>(MainWindowViewModel.Authors) };
            AuthorViewModel author = await AskForAuthorAsync(viewModel, GetJobCancellationToken());
            if (author == null)
            {
                OperationSubsystem.UpdateOperationStatus(operation, "Insert Author Cancelled.");
                return;
            }

            // The name goes in at the caret; the job is not saved here.
            editorControl.InsertText(author.FullName);
            OperationSubsystem.UpdateOperationStatus(operation, "Author Inserted.");
        }

        /// <summary>
        /// The location list's commit hands the location the job had before. A document type tied
        /// to another location keeps it; where the user wants the template of the new location,
        /// the format and template follow as confirmed.
        /// </summary>
        private async Task OnLocationChangedAsync(Session session, Job job, bool isJobNotDone, Operation operation, object parameter)
        {
            // As with the author, a null parameter gives a null old location.
            Uri oldLocation = parameter == null ? null : ConvertRoutedEventParameterToUri(parameter);
            // Without a client, or with the location unchanged, the call is only traced and
            // returns with no status.
            if (job.Client == null || job.Location == oldLocation)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "Ignoring unnecessary call to OnLocationChangedAsync");
                return;
            }

            IProxy proxy = GetProxy();
            CancellationToken cancellationToken = GetJobCancellationToken();
            try
            {
                LocationChangeInformation locationChange = CreateLocationChangeInformation(job, oldLocation);
                await SaveJobToDiskAsync(job);

                // A document type tied to location X keeps the job at X: choosing Y shows the
                // message and puts the old location back. The job is saved again so the disk holds
                // the old location too.
                if (locationChange.RequiredLocationForDocumentType != null && locationChange.RequiredLocationForDocumentType != locationChange.NewLocation)
                {
                    MessageBox.Show(this, "The document type of this transcription requires another location.", "Change Location", MessageBoxButton.OK, MessageBoxImage.Information);
                    ApplyLocationToJob(oldLocation, job);
                    await SaveJobToDiskAsync(job);
                    OperationSubsystem.UpdateOperationStatus(operation, "Location Change Cancelled.");
                    return;
                }

                // A null setting counts as false, so by default only the location changes and the
                // format and template stay as they are.
                bool followTemplate = SettingsSubsystem.GetInScribeUserSettingsWithDefaults().GetDocumentTemplateOnLocationChange == true;
                // The format is checked before the template, and the template only once the format
                // is accepted. Declining either puts the old location back.
                if (followTemplate
                    && (!await CheckForJobFormatChangeAsync(locationChange, job, proxy, session, cancellationToken)
                        || !await CheckForJobTemplateChangeAsync(locationChange, job, proxy, session, cancellationToken)))
                {
                    ApplyLocationToJob(oldLocation, job);
                    await SaveJobToDiskAsync(job);
                    OperationSubsystem.UpdateOperationStatus(operation, "Location Change Cancelled.");
                    return;
                }

                if (followTemplate)
                {
                    // The new content is applied only when following the template and after both
                    // checks have passed.
                    await ApplyContentChangeToJobAsync(locationChange, job, proxy, session, cancellationToken);
                }

                // The new location is set last and saved with the rest of the change.
                ApplyLocationToJob(locationChange.NewLocation, job);
                await SaveJobToDiskAsync(job);
                OperationSubsystem.UpdateOperationStatus(operation, "Location Updated.");
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, "Unable to Change Location.");
                throw;
            }
        }

        #endregion
    }
}
