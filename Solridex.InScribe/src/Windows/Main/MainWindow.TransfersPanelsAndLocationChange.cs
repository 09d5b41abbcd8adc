using Solridex.Core;
using Solridex.InScribe.Controls;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Properties;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Localization;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Storage;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.Subsystems.Training;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Authors;
using Solridex.ShadowSync.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow : RibbonWindow, IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink,
        IEditorSink, IFootPedalSubsystemSink, IHotKeySubsystemSink, IJobSubsystemSink, IJumpSubsystemSink,
        IOperationSubsystemSink, ISessionSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink
    {
        async Task ITransferSubsystemSink.DownloadedJobAsync(Subsystems.Job.Job job)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "DownloadedJobAsync");
            try
            {
                MainWindowViewModel.ProgressPercent = 0;

                var session = SessionSubsystem.GetCurrentSession();
                var cancellationToken = CancellationToken.None;

                await JobSubsystem.AddJobAsync(job, cancellationToken);

                // Job is registered with the job subsystem before it is persisted for the session,
                // so by the time storage holds it the job is already among the loaded jobs.
                await StorageSubsystem.SaveJobForSessionAsync(job, session);

                // The list entry may not exist yet; when it does, it is refreshed so its displayed
                // fields match the newly downloaded job.
                var availableJobViewModel =
                    MainWindowViewModel.AvailableJobs.FirstOrDefault(i => i.LocalId == job.LocalId);
                if (availableJobViewModel != null)
                {
                    ViewModelFactory.RefreshAvailableJobViewModel(availableJobViewModel, JobSubsystem,
                        DatabaseSubsystem, TransferSubsystem, TrainingSubsystem,
                        MainWindowViewModel.ShowDocumentTypesByDescription);
                }

                // Activation uses the session token, so ending the session cancels a selection
                // that is still in progress.
                var activateCancellationToken = GetSessionCancellationToken();
                // A downloaded job becomes current only when nothing is selected; otherwise the
                // user's current job is left alone and only a status line is shown.
                if (JobSubsystem.GetCurrentJob() == null)
                {
                    var operation = new Operation
                    {
                        Description = "Selecting Job..."
                    };

                    try
                    {
                        await OperationSubsystem.StartOperationAsync(operation, activateCancellationToken);
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0,
                            "DownloadJobsFinished failed to start the operation: {0}", ex);
                        // If the operation never started there is nothing to complete, so the
                        // method leaves without activating the job.
                        return;
                    }

                    try
                    {
                        await JobSubsystem.ActivateJobAsync(job, activateCancellationToken);

                        OperationSubsystem.UpdateOperationStatus(operation, "Job Selected.");
                    }
                    catch (OperationCanceledException)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "DownloadedJob activate cancelled.");
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "DownloadedJob activate cancelled: {0}", ex);
                    }

                    try
                    {
                        await OperationSubsystem.CompleteOperationAsync(operation);
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0,
                            "Download failed to complete the operation: {0}", ex);
                        return;
                    }
                }
                else
                {
                    OperationSubsystem.UpdateStatus("Downloaded Job.");
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Builds the status text from the upload count. Failed together with a count of 0 means
        /// nothing was uploaded, while a count greater than 0 means only some jobs went up. A null
        /// result gives the generic message.
        /// </summary>
        private string GetUploadResultStatusMessage(UploadResult uploadResult)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetUploadResultStatusMessage");
            try
            {
                if (uploadResult != null)
                {
                    switch (uploadResult.Status)
                    {
                        case UploadResultStatus.Completed:
                            switch (uploadResult.NumberOfUploads)
                            {
                                case 0:
                                    return "There were no jobs ready to be uploaded.";

                                case 1:
                                    return "Uploaded 1 job.";

                                default:
                                    return string.Format(
                                        "Uploaded {0} jobs.",
                                        uploadResult.NumberOfUploads);
                            }

                        case UploadResultStatus.Failed:
                            switch (uploadResult.NumberOfUploads)
                            {
                                case 0:
                                    return "All jobs failed to upload. Please try again.";

                                case 1:
                                    return "Uploaded 1 job, but some jobs failed to upload. Please try again. ";

                                default:
                                    return string.Format(
                                        "Uploaded {0} jobs, but some jobs failed to upload. Please try again.",
                                        uploadResult.NumberOfUploads);
                            }

                        default:
                            return "Unable to update upload status.";
                    }
                }

                return "Unable to update upload status.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// A Completed result with a null DownloadedJobs is treated as a failure. Null results and
        /// unknown statuses also give the failed text.
        /// </summary>
        private string GetDownloadResultStatusMessage(DownloadResult downloadResult)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetDownloadResultStatusMessage");

            try
            {
                if (downloadResult != null)
                {
                    switch (downloadResult.Status)
                    {
                        case DownloadResultStatus.Completed:
                            if (downloadResult.DownloadedJobs != null)
                            {
                                // Count() enumerates the sequence once to pick the singular or
                                // plural text.
                                var downloadCount = downloadResult.DownloadedJobs.Count();
                                switch (downloadCount)
                                {
                                    case 0:
                                        return LocalizationSubsystem.Current.MainWindow.CommandBindings.GetNextNoJobs;

                                    case 1:
                                        return LocalizationSubsystem.Current.MainWindow.CommandBindings.GetNextGotOne;

                                    default:
                                        return
                                            string.Format(
                                                LocalizationSubsystem.Current.MainWindow.CommandBindings.GetNextGotSome,
                                                downloadCount);
                                }
                            }
                            else
                            {
                                return LocalizationSubsystem.Current.MainWindow.CommandBindings.GetNextFailed;
                            }
                        case DownloadResultStatus.MaxReached:
                            return LocalizationSubsystem.Current.MainWindow.CommandBindings.GetNextTooMany;

                        case DownloadResultStatus.Stopped:
                            return LocalizationSubsystem.Current.MainWindow.CommandBindings.GetNextDownloadsStopped;

                        case DownloadResultStatus.Failed:
                            return LocalizationSubsystem.Current.MainWindow.CommandBindings.GetNextFailed;

                        default:
                            return LocalizationSubsystem.Current.MainWindow.CommandBindings.GetNextFailed;
                    }
                }

                return LocalizationSubsystem.Current.MainWindow.CommandBindings.GetNextFailed;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Completes once DownloadsStopped becomes true or the token is cancelled; the loop checks
        /// the flag again after each change notification because the notification alone does not
        /// guarantee the value.
        /// </summary>
        public async Task WaitForDownloadedStoppedAsync(CancellationToken waitCancellationToken)
        {
            while ((MainWindowViewModel.DownloadsStopped == false) && !waitCancellationToken.IsCancellationRequested)
            {
                await MainWindowViewModel.PropertyChangedAsync("DownloadsStopped", waitCancellationToken);
            }
        }

        /// <summary>
        /// Races the download against the DownloadsStopped flag. Whichever finishes first cancels
        /// the other, and that one is then awaited so it is not left running. Exceptions are
        /// logged, not rethrown.
        /// </summary>
        private async Task DoDownloadsAsync(Session session, CancellationToken sessionCancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "DoDownloadsAsync");
            try
            {
                var waitCancellationTokenSource = new CancellationTokenSource();
                var waitCancellationToken = waitCancellationTokenSource.Token;

                var downloadCancellationTokenSource = new CancellationTokenSource();
                var downloadCancellationToken = downloadCancellationTokenSource.Token;
                // The download stops either when the session is cancelled or when DownloadsStopped
                // is raised.
                var linkedCancellationTokenSource =
                    CancellationTokenSource.CreateLinkedTokenSource(sessionCancellationToken,
                        downloadCancellationToken);

                var cancellationToken = linkedCancellationTokenSource.Token;

                var waitTask = WaitForDownloadedStoppedAsync(waitCancellationToken);
                var downloadTask = TransferSubsystem.DownloadMoreJobsAsync(cancellationToken);
                // When downloads are stopped first, downloadTask is cancelled but never awaited
                // here, so any fault it raises afterwards does not reach this method.
                if (await Task.WhenAny(downloadTask, waitTask) == downloadTask)
                {
                    waitCancellationTokenSource.Cancel();
                    await downloadTask;
                }
                else
                {
                    downloadCancellationTokenSource.Cancel();
                    await waitTask;
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DoDownloads: {0}", ex);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Only jobs that have a transcription ID are reported to the server. Jobs without one are
        /// only removed and archived locally.
        /// </summary>
        private async Task InvalidateJobAsync(Subsystems.Job.Job job, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "InvalidateJobAsync");
            try
            {
                var proxy = GetProxy();
                var currentSession = SessionSubsystem.GetCurrentSession();
                var workItem = ModelFactory.CreateWorkItem(job);
                if (job.TranscriptionID.HasValue)
                {
                    if (job.EditMediaURL != null)
                    {
                        workItem.IsInvalidated = true;
                        await proxy.PutWorkItemAsync(
                            workItem, job.EditMediaURL,
                            currentSession.Token, cancellationToken);
                    }
                    else
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0,
                            "Unable to invalidate transcription, Edit Media URL is empty.");
                        // Throwing here skips the removal and archive below, so the job stays
                        // loaded locally whenever the server could not be told.
                        throw new ArgumentNullException("Edit Media URL is empty");
                    }
                }

                // The job is removed and archived only after the server call succeeded, so a
                // failed PUT leaves the job in place.
                await JobSubsystem.RemoveJobAsync(job, cancellationToken);
                await StorageSubsystem.ArchiveActiveJobAsync(job, currentSession);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Returns the job after currentJob in loaded order and wraps around to the first one.
        /// Returns null when that would be currentJob again, for example when it is the only loaded
        /// job.
        /// </summary>
        private Subsystems.Job.Job GetNextActiveJob(Subsystems.Job.Job currentJob)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetNextActiveJob");
            try
            {
                var loadedJobs = JobSubsystem.GetLoadedJobs();
                Subsystems.Job.Job nextJob;
                if (currentJob != null)
                {
                    // If currentJob is not loaded, IndexOf returns -1, and Skip(0) then picks the
                    // first job.
                    var currentIndex = Array.IndexOf(loadedJobs, currentJob);
                    nextJob = loadedJobs.Skip(currentIndex + 1).FirstOrDefault() ?? loadedJobs.FirstOrDefault();
                }
                else
                {
                    nextJob = loadedJobs.FirstOrDefault();
                }

                if (nextJob == currentJob)
                {
                    return null;
                }

                return nextJob;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Walks the displayed list order, not the loaded order, and starts after the current job.
        /// If nothing undone follows it, or that entry is not a loaded job, it falls back to the
        /// first incomplete job, which may be currentJob itself.
        /// </summary>
        private Subsystems.Job.Job GetNextIncompleteJob(Subsystems.Job.Job currentJob)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GextNextIncompleteJob");
            try
            {
                var availableJobViewModels = MainWindowViewModel.AvailableJobs;
                var incompleteJobs = JobSubsystem.GetIncompleteJobs();

                Subsystems.Job.Job nextJob;

                if (currentJob != null)
                {
                    var currentIndex =
                        availableJobViewModels.FindIndex(i => i.LocalId == currentJob.LocalId);

                    var nextAvailableJobViewModel =
                        availableJobViewModels.Skip(currentIndex + 1).Where(i => !i.IsDone)
                            .FirstOrDefault();

                    if (nextAvailableJobViewModel == null ||
                        !JobSubsystem.TryGetJob(nextAvailableJobViewModel.LocalId, out nextJob))
                    {
                        nextJob = incompleteJobs.FirstOrDefault();
                    }
                }
                else
                {
                    nextJob = incompleteJobs.FirstOrDefault();
                }

                return nextJob;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// At most one upload pass runs at a time. A caller that arrives during a pass awaits the
        /// same result instead of starting another.
        /// </summary>
        private async Task<UploadResult> DoUploadsAsync(Session session, CancellationToken cancellationToken)
        {
            // The check and the assignment below have no lock, so this guard holds only while
            // callers stay on one thread, such as the UI dispatcher.
            if (__uploadTaskCompletionSource != null)
            {
                return await __uploadTaskCompletionSource.Task;
            }

            traceSource.TraceEvent(TraceEventType.Start, 0, "DoUploadsAsync");

            try
            {
                __uploadTaskCompletionSource = new TaskCompletionSource<UploadResult>();
                try
                {
                    var didFail = false;
                    var uploadedJobCount = 0;

                    try
                    {
                        // ToArray takes a snapshot, so removing jobs inside the loop does not
                        // change the sequence being iterated. Locked jobs and jobs already
                        // uploading are skipped.
                        var uploadingJobs =
                            JobSubsystem.GetLoadedJobs()
                                .Where(i => i.IsDone && !i.IsLocked && !TransferSubsystem.IsUploadingJob(i))
                                .ToArray();

                        foreach (var uploadingJob in uploadingJobs)
                        {
                            if (await TransferSubsystem.UploadJobAsync(uploadingJob, cancellationToken))
                            {
                                uploadedJobCount++;

                                // The job is archived before it is removed, so an uploaded job is
                                // stored before it leaves the loaded list.
                                await StorageSubsystem.ArchiveActiveJobAsync(uploadingJob, session);
                                await JobSubsystem.RemoveJobAsync(uploadingJob, cancellationToken);
                            }
                            else
                            {
                                // A failed upload does not stop the loop; later jobs are still
                                // attempted and the pass reports Failed with the partial count.
                                didFail = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DoUploads: {0}", ex);
                        didFail = true;
                    }

                    var uploadResult = new UploadResult
                    {
                        NumberOfUploads = uploadedJobCount,
                        Status = didFail ? UploadResultStatus.Failed : UploadResultStatus.Completed
                    };

                    // Waiters that joined during the pass receive the same result as this caller.
                    __uploadTaskCompletionSource.TrySetResult(uploadResult);
                    return uploadResult;
                }
                catch (Exception ex)
                {
                    __uploadTaskCompletionSource.TrySetException(ex);
                    throw;
                }
                finally
                {
                    // Cleared on every exit, including faults, so the next call starts a fresh
                    // pass instead of getting a finished or faulted task.
                    __uploadTaskCompletionSource = null;
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Returns whatever SelectedAuthor holds once the dialog closes. If the dialog was
        /// dismissed, this may be the previous selection or null.
        /// </summary>
        public async Task<AuthorViewModel> AskForAuthorAsync(AuthorListViewModel authorListViewModel,
            CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForAuthorsAsync");
            try
            {
                await new AuthorListWindow
                {
                    AuthorListViewModel = authorListViewModel,
                    Owner = this,
                    WindowStartupLocation =
                        WindowStartupLocation.CenterOwner,
                    Language = this.Language
                }
                    .ShowDialogAsync(authorListViewModel, cancellationToken);

                return authorListViewModel.SelectedAuthor;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Null widths are assumed to mean the layout default for each panel.
        /// </summary>
        private void ResetListPanelWidthsToDefault()
        {
            var viewModel = MainWindowViewModel.WindowConfiguration;
            viewModel.AssociatesPanelWidth = null;
            viewModel.AuthorizersPanelWidth = null;
            viewModel.CommentTagsPanelWidth = null;
            viewModel.CommentsPanelWidth = null;
        }

        /// <summary>
        /// When the setting is on, the focused panel is given the -1 width and the other panels are
        /// minimized. After a dispatcher pass the panel is pinned to its measured width and the -1
        /// moves to the comments panel. This relies on the layout having been updated in between.
        /// </summary>
        private async Task MaximizeTranscriptionCCPanel(TranscriptionCCsControl control)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "MaximizeTranscriptionCCPanel");
            try
            {
                SessionSubsystem.GetCurrentSession();
                // Comparing to true treats a null setting as off.
                if (SettingsSubsystem.GetInScribeUserSettingsWithDefaults().ResizeListPanelsOnFocus == true)
                {
                    MainWindowViewModel.WindowConfiguration.AuthorizersPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                    MainWindowViewModel.WindowConfiguration.AssociatesPanelWidth = -1;
                    MainWindowViewModel.WindowConfiguration.CommentTagsPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                    MainWindowViewModel.WindowConfiguration.CommentsPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                    await Dispatcher.InvokeAsync(() =>
                    {
                        // The measured width comes from the window's own trancriptionCCsControl
                        // field, not from the control argument.
                        MainWindowViewModel.WindowConfiguration.AssociatesPanelWidth =
                            trancriptionCCsControl.ActualWidth;
                        MainWindowViewModel.WindowConfiguration.CommentsPanelWidth = -1;
                    });
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Same two-step resize as the CC panel, applied to the comment tags panel.
        /// </summary>
        private async Task MaximizeCommentTagsPanel(CommentTagsControl control)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "MaximizeCommentTagsPanel");
            try
            {
                SessionSubsystem.GetCurrentSession();
                if (SettingsSubsystem.GetInScribeUserSettingsWithDefaults().ResizeListPanelsOnFocus == true)
                {
                    MainWindowViewModel.WindowConfiguration.AuthorizersPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                    MainWindowViewModel.WindowConfiguration.AssociatesPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                    MainWindowViewModel.WindowConfiguration.CommentTagsPanelWidth = -1;
                    MainWindowViewModel.WindowConfiguration.CommentsPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                    await Dispatcher.InvokeAsync(() =>
                    {
                        MainWindowViewModel.WindowConfiguration.CommentTagsPanelWidth =
                            commentTagsControl.ActualWidth;
                        MainWindowViewModel.WindowConfiguration.CommentsPanelWidth = -1;
                    });
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Same two-step resize as the CC panel, applied to the authorizers panel.
        /// </summary>
        private async Task MaximizeAuthorizersPanelAsync(AdditionalAuthenticatorsControl control)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "MaximizeAuthorizersPanel");
            try
            {
                SessionSubsystem.GetCurrentSession();
                if (SettingsSubsystem.GetInScribeUserSettingsWithDefaults().ResizeListPanelsOnFocus == true)
                {
                    MainWindowViewModel.WindowConfiguration.AuthorizersPanelWidth = -1;
                    MainWindowViewModel.WindowConfiguration.AssociatesPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                    MainWindowViewModel.WindowConfiguration.CommentTagsPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                    MainWindowViewModel.WindowConfiguration.CommentsPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                    await Dispatcher.InvokeAsync(() =>
                    {
                        MainWindowViewModel.WindowConfiguration.AuthorizersPanelWidth =
                            additionalAuthenticatorsControl.ActualWidth;
                        MainWindowViewModel.WindowConfiguration.CommentsPanelWidth = -1;
                    });
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Only one step is needed because the comments panel already keeps the -1 width at the
        /// end.
        /// </summary>
        private Task MaximizeCommentsPanelAsync(CommentsControl control)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "MaximizeCommentsPanel");
            try
            {
                SessionSubsystem.GetCurrentSession();
                if (SettingsSubsystem.GetInScribeUserSettingsWithDefaults().ResizeListPanelsOnFocus == true)
                {
                    MainWindowViewModel.WindowConfiguration.AuthorizersPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                    MainWindowViewModel.WindowConfiguration.AssociatesPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                    MainWindowViewModel.WindowConfiguration.CommentTagsPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                    MainWindowViewModel.WindowConfiguration.CommentsPanelWidth = -1;
                }

                return Task.CompletedTask;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// This sets the same widths as the comments case, so the comments panel gets the -1 width
        /// even though another control has focus.
        /// </summary>
        private Task MaximizeDiscreteDataPanel(DiscreteDataControl control)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "MaximizeDiscreteDataPanel");
            try
            {
                SessionSubsystem.GetCurrentSession();
                if (SettingsSubsystem.GetInScribeUserSettingsWithDefaults().ResizeListPanelsOnFocus == true)
                {
                    MainWindowViewModel.WindowConfiguration.AuthorizersPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                    MainWindowViewModel.WindowConfiguration.AssociatesPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                    MainWindowViewModel.WindowConfiguration.CommentTagsPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                    MainWindowViewModel.WindowConfiguration.CommentsPanelWidth = -1;
                }

                return Task.CompletedTask;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        // An older repeat of MainWindow.ContentChangeHandler's LocationChangeInformation (string
        // formats, no IContentChangeInformation); that fuller copy is the one built.
#if OLDER_LOCATION_CHANGE_INFORMATION
        private class LocationChangeInformation
        {
            public Uri OldLocation { get; set; }
            public Uri NewLocation { get; set; }
            public string OldContentFormat { get; set; }
            public string NewContentFormat { get; set; }
            public bool ShouldUpdateContentFormat { get; set; }
            public Uri RequiredLocationForDocumentType { get; set; }
        }
#endif

        /// <summary>
        /// The new location and content format start out equal to the old ones and
        /// ShouldUpdateContentFormat starts as false, so callers must fill them in.
        /// RequiredLocationForDocumentType stays null unless the job's client maps its document
        /// type to a location.
        /// </summary>
        private LocationChangeInformation CreateLocationChangeInformation(Subsystems.Job.Job job, Uri oldLocation)
        {
            var locationChangeInformation = new LocationChangeInformation
            {
                OldLocation = oldLocation,
                NewLocation = job.Location,
                OldContentFormat = job.TranscriptionContentType,
                NewContentFormat = job.TranscriptionContentType,
                ShouldUpdateContentFormat = false
            };

            IEnumerable<ClientDocumentTypeLocation> clientDocumentTypeLocations;
            if (job.DocumentType != null &&
                DatabaseSubsystem.TryGetClientDocumentTypeLocationsForClient(job.Client,
                    out clientDocumentTypeLocations))
            {
                // If the document type is listed more than once, the first matching entry is used.
                var possibleLocation = clientDocumentTypeLocations.FirstOrDefault(i => i.DocumentType == job.DocumentType);
                if (possibleLocation != null)
                {
                    locationChangeInformation.RequiredLocationForDocumentType = possibleLocation.Location;
                }
            }

            return locationChangeInformation;
        }

        /// <summary>
        /// The model is updated first, so that the list entry refreshes from the new location.
        /// </summary>
        private void ApplyLocationToJob(Uri location, Subsystems.Job.Job job)
        {
            job.Location = location;

            var availableJobViewModel =
                MainWindowViewModel.AvailableJobs.Where(i => i.LocalId == job.LocalId)
                    .FirstOrDefault();
            if (availableJobViewModel != null)
            {
                ViewModelFactory.RefreshAvailableJobViewModel(availableJobViewModel, JobSubsystem, DatabaseSubsystem, TransferSubsystem,
                    TrainingSubsystem, MainWindowViewModel.ShowDocumentTypesByDescription);
            }
        }
    }
}
