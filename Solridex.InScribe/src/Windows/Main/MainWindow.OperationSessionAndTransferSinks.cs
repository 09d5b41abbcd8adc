/*
 * Reacts to callbacks from the operation, session, settings and transfer subsystems on behalf of
 * the main window. Operation callbacks animate one status text block through a single storyboard
 * kept in _operationStoryboard; each new animation stops the previous one first.
 * _operationDidReplacePulsingText records whether a status message has replaced the pulsing
 * operation description, so completion knows whether it still has to fade that text out. Session
 * start runs inside an operation and completes it before starting session work or throwing.
 * Transfer callbacks report local job ids, limit further downloads, show progress and pick a job
 * to activate after downloads finish.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Controls.Ribbon;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Diagnostics;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Subsystems.Analytics;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Localization;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Storage;
using Solridex.InScribe.Subsystems.Training;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.Model;
using Solridex.Core;
using Solridex.DataFlow;
using Solridex.InScribe.Subsystems;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Microsoft.Win32;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RibbonWindow, IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink,
        IEditorSink, IFootPedalSubsystemSink, IHotKeySubsystemSink, IJobSubsystemSink, IJumpSubsystemSink,
        IOperationSubsystemSink, ISessionSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink
    {
        #region Public Methods

        /// <summary>
        /// Stops any running status animation, then starts a new one that sets the text to the
        /// operation description at time zero and fades opacity from 0 to 1 over the first half
        /// second. From 0.5 seconds on, opacity pulses between 1 and 0.5 forever. The work is
        /// synchronous, so the returned task is already complete.
        /// </summary>
        public Task StartingOperationAsync(OperationSubsystem operationSubsystem, Operation operation)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "StartingOperationAsync");
            try
            {
                // The previous storyboard may still be pulsing forever or waiting to swap its
                // text, so it is halted here. Stop must name the same element that was passed to
                // Begin, and clearing the field keeps later calls from stopping a storyboard that
                // has already been replaced.
                if (_operationStoryboard != null)
                {
                    _operationStoryboard.Stop(textBlockOperationText);
                    _operationStoryboard = null;
                }
                // Reset for the new operation, so CompletingOperationAsync fades the description
                // out unless an operation status message arrives first.
                _operationDidReplacePulsingText = false;
                DoubleAnimation upAnimation = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromSeconds(.5)));
                upAnimation.EasingFunction = new PowerEase() { EasingMode = EasingMode.EaseOut };
                Storyboard.SetTargetProperty(upAnimation, new PropertyPath(UIElement.OpacityProperty));
                DoubleAnimation downAnimation = new DoubleAnimation(1.0, 0.5, new Duration(TimeSpan.FromSeconds(.5)));
                // The pulse starts exactly when the fade-in ends, at full opacity. With auto
                // reverse it runs 1.0 to 0.5 from 0.5 to 1.0 seconds, back to 1.0 by 1.5 seconds,
                // and repeats.
                downAnimation.BeginTime = TimeSpan.FromSeconds(0.5);
                downAnimation.RepeatBehavior = RepeatBehavior.Forever;
                downAnimation.AutoReverse = true;
                downAnimation.EasingFunction = new PowerEase() { EasingMode = EasingMode.EaseIn };
                Storyboard.SetTargetProperty(downAnimation, new PropertyPath(UIElement.OpacityProperty));
                StringAnimationUsingKeyFrames textAnimation = new StringAnimationUsingKeyFrames();
                textAnimation.KeyFrames.Add(new DiscreteStringKeyFrame(operation.Description, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0))));
                Storyboard.SetTargetProperty(textAnimation, new PropertyPath(TextBlock.TextProperty));
                Storyboard upDownTextStoryboard = new Storyboard();
                upDownTextStoryboard.Children.Add(upAnimation);
                upDownTextStoryboard.Children.Add(downAnimation);
                upDownTextStoryboard.Children.Add(textAnimation);
                _operationStoryboard = upDownTextStoryboard;
                // Passing true makes the storyboard controllable, which the later
                // Stop(textBlockOperationText) calls need in order to have any effect on it.
                upDownTextStoryboard.Begin(textBlockOperationText, true);
                return Task.FromResult(0);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion Public Methods

        #region IOperationSubsystemSink Members
        /// <summary>
        /// A general status message does not set _operationDidReplacePulsingText, so the current
        /// operation still fades its own text out when it completes.
        /// </summary>
        void IOperationSubsystemSink.UpdatedStatus(OperationSubsystem operationSubsystem, string status)
        {
            FadeOutOldStatusMessageThenFadeInNewStatusMessageWithFadeOut(status);
        }
        /// <summary>
        /// Setting the flag makes CompletingOperationAsync skip its fade-out, so this message keeps
        /// its full ten-second timeline.
        /// </summary>
        void IOperationSubsystemSink.UpdatedOperationStatus(OperationSubsystem operationSubsystem, Operation operation, string status)
        {
            FadeOutOldStatusMessageThenFadeInNewStatusMessageWithFadeOut(status);
            _operationDidReplacePulsingText = true;
        }

        /// <summary>
        /// Fades the current text to transparent over 0.5 seconds. With a non-null status, it then
        /// swaps in the status at 0.5 seconds, fades it up between 0.5 and 1.0 seconds, fades it
        /// down between 10 and 10.5 seconds, and clears the text at 10.5 seconds. A null status
        /// only fades out and leaves the text unchanged. The new storyboard replaces
        /// _operationStoryboard, so the next call can stop it.
        /// </summary>
        private void FadeOutOldStatusMessageThenFadeInNewStatusMessageWithFadeOut(string status)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "UpdatedOperationStatusAsync");
            try
            {
                if (_operationStoryboard != null)
                {
                    _operationStoryboard.Stop(textBlockOperationText);
                    _operationStoryboard = null;
                }
                // The animations only change Opacity and Text, so a block that was not visible
                // would never show the message.
                textBlockOperationText.Visibility = Visibility.Visible;
                // With only a To value, the fade starts from the current opacity, which may be
                // partway through the pulse. For example, from 0.7 it goes smoothly to 0.
                DoubleAnimation fade = new DoubleAnimation(0.0, new Duration(TimeSpan.FromSeconds(0.5)));
                fade.RepeatBehavior = new RepeatBehavior(1.0);
                Storyboard.SetTargetProperty(fade, new PropertyPath(UIElement.OpacityProperty));
                Storyboard fadeStoryboard = new Storyboard();
                fadeStoryboard.Children.Add(fade);
                if (status != null)
                {
                    StringAnimationUsingKeyFrames swapText = new StringAnimationUsingKeyFrames();
                    swapText.KeyFrames.Add(new DiscreteStringKeyFrame(status, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.5))));
                    // Key times count from the start of the storyboard. The status appears at 0.5
                    // seconds, as the old text reaches zero opacity, and is emptied at 10.5
                    // seconds, after the fade-down that begins at 10 seconds has finished.
                    swapText.KeyFrames.Add(new DiscreteStringKeyFrame(string.Empty, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.5 + 10))));
                    Storyboard.SetTargetProperty(swapText, new PropertyPath(TextBlock.TextProperty));
                    DoubleAnimation upAnimation = new DoubleAnimation(1.0, new Duration(TimeSpan.FromSeconds(.5)));
                    upAnimation.BeginTime = TimeSpan.FromSeconds(0.5);
                    Storyboard.SetTargetProperty(upAnimation, new PropertyPath(UIElement.OpacityProperty));
                    DoubleAnimation downAnimation = new DoubleAnimation(0.0, new Duration(TimeSpan.FromSeconds(.5)));
                    downAnimation.BeginTime = TimeSpan.FromSeconds(10);
                    Storyboard.SetTargetProperty(downAnimation, new PropertyPath(UIElement.OpacityProperty));
                    fadeStoryboard.Children.Add(swapText);
                    fadeStoryboard.Children.Add(upAnimation);
                    fadeStoryboard.Children.Add(downAnimation);
                }
                _operationStoryboard = fadeStoryboard;
                fadeStoryboard.Begin(textBlockOperationText, true);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// If no operation status message replaced the pulsing description, passing null fades the
        /// description out without showing new text. Otherwise the running message animation is
        /// left alone.
        /// </summary>
        public Task CompletingOperationAsync(OperationSubsystem operationSubsystem, Operation operation)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "CompletingOperationAsync");
            try
            {
                if (!_operationDidReplacePulsingText)
                {
                    FadeOutOldStatusMessageThenFadeInNewStatusMessageWithFadeOut(null);
                }
                return Task.FromResult(0);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        /// <summary>
        /// Adds each active job from storage to the job subsystem one at a time, then builds view
        /// models from every job the job subsystem holds, not only those just added. The token
        /// reaches only AddJobAsync, so the storage query itself is not cancelled by it.
        /// </summary>
        private async Task<List<AvailableJobViewModel>> GetUnfinishedJobsForSessionAsync(Session session, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetUnfinishedJobsForSessionAsync");
            try
            {
                IEnumerable<Job> jobs = await StorageSubsystem.GetActiveJobsForUserAsync(session);
                foreach (Job job in jobs)
                {
                    await JobSubsystem.AddJobAsync(job, cancellationToken);
                }
                return JobSubsystem.GetLoadedJobs()
                    .Select(i => ViewModelFactory.CreateAvailableJobViewModel(
                        i,
                        JobSubsystem,
                        DatabaseSubsystem,
                        TransferSubsystem,
                        TrainingSubsystem, MainWindowViewModel.ShowDocumentTypesByDescription))
                    .ToList();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }

        }

        /// <summary>
        /// Files older than the cutoff are passed to the purge, which is midnight fourteen days
        /// before today's date, together with DateTime.MinValue as the archived-before bound.
        /// </summary>
        private void PurgeJobsForSession(Session session)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "PurgeJobsForSession");
            try
            {
                var archivedBefore = DateTime.MinValue;
                var modifiedBefore = DateTime.Today.AddDays(-14);
                // The purge runs on the thread pool and is not awaited, so it does not block
                // session start, and its failures are not seen here.
                var _ = Task.Run(() => StorageSubsystem.PurgeArchivedJobs(session, archivedBefore, modifiedBefore));
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// A null session throws before any operation starts. Setup failures and cancellations are
        /// caught, reported as the operation status and flagged. The operation is then completed
        /// whether or not setup succeeded, and only after that does a flagged failure throw.
        /// Session work starts only after a clean setup.
        /// </summary>
        public async Task StartedSessionAsync(SessionSubsystem subsystem, Session session)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "StartSessionAsync");
            try
            {
                var cancellationTokenSource = new CancellationTokenSource();
                var cancellationToken = cancellationTokenSource.Token;
                if (session == null)
                {
                    throw new InvalidOperationException("StartSessionAsync with null session");
                }
                var operation = new Operation()
                {
                    Description = "Starting session...",
                };
                try
                {
                    // If the operation cannot start, the session is not set up at all. The caught
                    // exception is only traced and is not attached to the one thrown.
                    await OperationSubsystem.StartOperationAsync(operation, cancellationToken);
                }
                catch (Exception e)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Start Session failed to start the operation: {0}", e);
                    throw new InvalidOperationException("Unable to start session operation");
                }
                // Holding the failure in a flag defers the throw until after
                // CompleteOperationAsync, so the status display is finished even when setup fails.
                bool startFailed = false;
                traceSource.TraceEvent(TraceEventType.Start, 0, "OnSessionStarted");
                try
                {
                    __sessionContainer.Fill(session);
                    MainWindowViewModel.IsSessionTrainingMode = session.IsTrainingMode;
                    MainWindowViewModel.SystemName = session.SystemName;
                    MainWindowViewModel.ApplicationTitle = LocalizationSubsystem.Current.MainWindow.Title;
                    MainWindowViewModel.DownloadsStopped = false;
                    // A null user name throws here and ends up in the general catch below as
                    // "Session Start Failed."
                    MainWindowViewModel.SessionUserName = session.UserName.ToUpperInvariant();
                    MainWindowViewModel.SessionUserId = session.UserId;
                    CompanyUserSettings userSettings;
                    // When no company user settings are found, the session is marked invalid and
                    // CanViewPool keeps whatever value it had before.
                    if (DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(session.Identity, out userSettings))
                    {
                        MainWindowViewModel.IsSessionValid = true;
                        MainWindowViewModel.CanViewPool = userSettings.CanViewPool;
                    }
                    else
                    {
                        MainWindowViewModel.IsSessionValid = false;
                    }
                    // The job list is replaced with a new collection rather than edited in place,
                    // and the background purge is started only after the unfinished jobs have been
                    // loaded.
                    var unfinishedJobs = await GetUnfinishedJobsForSessionAsync(session, cancellationToken);
                    MainWindowViewModel.AvailableJobs = new ObservableCollection<AvailableJobViewModel>(unfinishedJobs);
                    PurgeJobsForSession(session);
                    // A missing zoom setting falls back to 1.0. The value goes to both the view
                    // model and the editor control, so the two stay in step.
                    double zoomLevel = SettingsSubsystem.GetInScribeUserSettingsWithDefaults().EditorZoomLevel ?? 1.0;
                    MainWindowViewModel.ZoomLevel = zoomLevel;
                    editorControl.ZoomLevel = zoomLevel;
                    OperationSubsystem.UpdateOperationStatus(operation, "Session Started.");
                }
                catch (System.OperationCanceledException)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "SessionStart Cancelled.");
                    OperationSubsystem.UpdateOperationStatus(operation, "Session Start Cancelled.");
                    startFailed = true;
                }
                catch (Exception e)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Session Start Exception: {0}", e);
                    OperationSubsystem.UpdateOperationStatus(operation, "Session Start Failed.");
                    startFailed = true;
                }
                finally
                {
                    traceSource.TraceEvent(TraceEventType.Stop, 0, "OnSessionStarted");
                }
                try
                {
                    // If completing the operation fails, that exception is thrown instead of any
                    // setup failure flagged above.
                    await OperationSubsystem.CompleteOperationAsync(operation);
                }
                catch (Exception e)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Session Start failed to complete the operation: {0}", e);
                    throw new InvalidOperationException("Session Start failed to complete the operation");
                }
                if (startFailed)
                {
                    throw new InvalidOperationException("Start Failed");
                }

                // Session work is given the session-wide token from GetSessionCancellationToken,
                // not the local token used during setup.
                await StartSessionWorkAsync(session, GetSessionCancellationToken());
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Empties the session container, clears loaded jobs, unregisters hot keys, stops the six
        /// timers and resets the session fields of the view model. Each step checks for null, so a
        /// missing subsystem, timer or view model skips only that step.
        /// </summary>
        public async Task CloseSessionAsync(SessionSubsystem subsystem, Session session)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "CloseSessionAsync");
            try
            {
                __sessionContainer.Empty();
                if (JobSubsystem != null)
                {
                    var cancellationTokenSource = new CancellationTokenSource();
                    var cancellationToken = cancellationTokenSource.Token;
                    await JobSubsystem.ClearJobsAsync(cancellationToken);
                }
                if (HotKeySubsystem != null)
                    HotKeySubsystem.UnregisterHotKeys();
                poolTimer?.Stop();
                downloadJobsTimer?.Stop();
                saveJobTimer?.Stop();
                removeJobsTimer?.Stop();
                feedbackCountTimer?.Stop();
                recentJobTimer?.Stop();
                if (MainWindowViewModel != null)
                {
                    MainWindowViewModel.IsSessionValid = false;
                    MainWindowViewModel.SessionUserName = null;
                    MainWindowViewModel.SessionUserId = null;
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Nothing is prepared before a session starts, so an already completed task is returned.
        /// </summary>
        public Task StartingSessionAsync(SessionSubsystem subsystem, Session session)
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// Loading and saving settings both run the same view model update, so either event leaves
        /// the window showing the current values.
        /// </summary>
        Task ISettingsSubsystemSink.SettingsLoadedAsync(SettingsSubsystem settingsSubsystem, Subsystems.Settings.Entities.Settings settings)
        {
            OnUpdateMainWindowViewModelForSettingsChanged(settings);
            return Task.FromResult(0);
        }

        Task ISettingsSubsystemSink.SettingsSavedAsync(SettingsSubsystem settingsSubsystem, Subsystems.Settings.Entities.Settings settings)
        {
            OnUpdateMainWindowViewModelForSettingsChanged(settings);
            return Task.FromResult(0);
        }

        private void OnUpdateMainWindowViewModelForSettingsChanged(Subsystems.Settings.Entities.Settings settings)
        {
            // With no user settings, the defaults are 2-second rewind and fast-forward, with no
            // toggle play and no global pedals, and the pool count shows. Orders show as a grid,
            // never as a tab.
            if (settings.InScribeUser == null)
            {
                MainWindowViewModel.RewindIntervalInSeconds = 2;
                MainWindowViewModel.FastForwardIntervalInSeconds = 2;
                MainWindowViewModel.UseToggleForFootPedalPlay = false;
                MainWindowViewModel.UseGlobalFootPedals = false;
                MainWindowViewModel.HidePoolCount = false;
                if (MainWindowViewModel.ShowOrders)
                {
                    MainWindowViewModel.IsOrderGridVisible = true;
                    MainWindowViewModel.IsOrderTabVisible = false;
                }
                else
                {
                    MainWindowViewModel.IsOrderGridVisible = false;
                    MainWindowViewModel.IsOrderTabVisible = false;
                }
            }
            else
            {
                // Each nullable user setting falls back to the same default used when there is no
                // user at all. For example, a null rewind interval gives 2 seconds.
                var user = settings.InScribeUser;
                var playback = user.PlaybackSettings;
                MainWindowViewModel.RewindIntervalInSeconds = playback.RewindIntervalInSeconds ?? 2;
                MainWindowViewModel.FastForwardIntervalInSeconds = playback.FastForwardIntervalInSeconds ?? 2;
                MainWindowViewModel.UseToggleForFootPedalPlay = user.UseToggleForFootPedalPlay ?? false;
                MainWindowViewModel.UseGlobalFootPedals = user.UseGlobalFootPedals ?? false;
                MainWindowViewModel.HidePoolCount = user.HidePoolCount ?? false;
                // While orders are shown, exactly one of grid or tab is visible. UseOrdersTab true
                // shows the tab; false or null shows the grid.
                if (MainWindowViewModel.ShowOrders)
                {
                    MainWindowViewModel.IsOrderGridVisible = !(user.UseOrdersTab ?? false);
                    MainWindowViewModel.IsOrderTabVisible = user.UseOrdersTab ?? false;
                }
                else
                {
                    MainWindowViewModel.IsOrderGridVisible = false;
                    MainWindowViewModel.IsOrderTabVisible = false;
                }
            }
        }

        #region ITransferSubsystemSink Members

        /// <summary>
        /// Combines the remote ids of loaded jobs, skipping jobs without one, with the recent job
        /// ids. Duplicates are not removed, so a job found in both lists appears twice.
        /// </summary>
        IEnumerable<Uri> ITransferSubsystemSink.GetLocalWorkItems()
        {
            var jobsWithLocalResource = JobSubsystem.GetLoadedJobs()
                .Where(i => i.RemoteId != null)
                .Select(i => i.RemoteId)
                .ToList();
            var activeRecentJobs = JobSubsystem.GetRecentJobs();
            var ids = new List<Uri>();
            ids.AddRange(jobsWithLocalResource);
            ids.AddRange(activeRecentJobs);
            return ids;
        }

        /// <summary>
        /// Returns false when there is no session, user or company user settings. Below
        /// MaximumIncompleteLocalWorkItemCount it always permits fetching. Below
        /// MaximumLocalWorkItemCount it permits fetching only when countDownloadedJobs is zero. For
        /// example, with limits 3 and 5 and 4 jobs loaded, it returns true for a count of 0 and
        /// false for a count of 2.
        /// </summary>
        bool ITransferSubsystemSink.ShouldFetchMoreJobs(int countDownloadedJobs)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "MainWindow.ShouldFetchMoreJobs()");
            try
            {
                Session session = SessionSubsystem.GetCurrentSession();
                if (session == null)
                {
                    traceSource.TraceEvent(TraceEventType.Information, 0, "No session");
                    return false;
                }
                CompanyUser user;
                if (!DatabaseSubsystem.TryGetCompanyUser(session.Identity, out user))
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to get user for session");
                    return false;
                }
                CompanyUserSettings settings;
                if (!DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(user.Id, out settings))
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to get company user settings");
                    return false;
                }
                // The count covers every job the job subsystem holds, whether or not it came from
                // this download.
                int loadedJobs = JobSubsystem.GetLoadedJobs().Length;
                if (loadedJobs < settings.MaximumIncompleteLocalWorkItemCount)
                {
                    traceSource.TraceEvent(TraceEventType.Information, 0, "Permitted");
                    return true;
                }
                else if (loadedJobs < settings.MaximumLocalWorkItemCount
                    && countDownloadedJobs == 0)
                {
                    traceSource.TraceEvent(TraceEventType.Information, 0, "Permitted");
                    return true;
                }
                else
                {
                    traceSource.TraceEvent(TraceEventType.Information, 0, "Loaded jobs({0}) limit reached ({1})", loadedJobs, settings.MaximumLocalWorkItemCount);
                    return false;
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Resets and shows the progress bar before the first DownloadProgressUpdate arrives.
        /// </summary>
        Task ITransferSubsystemSink.StartingDownloadsAsync()
        {
            MainWindowViewModel.ProgressPercent = 0.0;
            MainWindowViewModel.IsProgressActive = true;
            return Task.FromResult(0);
        }

        /// <summary>
        /// Hides progress, then, if any jobs arrived, chooses one to activate. With no current job,
        /// it takes the best high-priority download, or else the first loaded job. With a current
        /// job, it switches only when the prompt setting is on, a download outranks the current job
        /// and the user answers Yes. Any error while choosing means no job is activated.
        /// </summary>
        async Task ITransferSubsystemSink.FinishedDownloadsAsync(List<Job> downloadedJobs)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "FinishedDownloadsAsync");
            try
            {
                MainWindowViewModel.ProgressPercent = 0.0;
                MainWindowViewModel.IsProgressActive = false;
                if (downloadedJobs != null && downloadedJobs.Count > 0)
                {
                    Job currentJob = JobSubsystem.GetCurrentJob();
                    // choose a new job after downloading
                    Job jobToActivate;
                    try
                    {
                        SessionSubsystem.GetCurrentSession();
                        var settings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                        // Keeps only downloads whose priority is below LowPriority, treating a
                        // null priority as LowPriority, which excludes it. The lowest number comes
                        // first. For example, among priorities 5, null and 2, with LowPriority
                        // greater than both, the job with priority 2 is chosen.
                        var bestDownloadedJob =
                            downloadedJobs
                                .Where(i => i.Priority.GetValueOrDefault((int)PriorityLevel.LowPriority) < (int)PriorityLevel.LowPriority)
                                .OrderBy(j => j.Priority)
                                .FirstOrDefault();
                        var firstAvailableJob = JobSubsystem.GetLoadedJobs().FirstOrDefault();
                        if (currentJob == null)
                        {
                            if (bestDownloadedJob != null)
                            {
                                jobToActivate = bestDownloadedJob;
                            }
                            else
                            {
                                // This may be a job that was already loaded before this download,
                                // and it is null when nothing is loaded.
                                jobToActivate = firstAvailableJob;
                            }
                        }
                        else if (settings.PromptSettings.HighPriorityJobRecieved.GetValueOrDefault()
                            && bestDownloadedJob != null
                            && bestDownloadedJob.Priority < currentJob.Priority)
                        {
                            if (MessageBox.Show(string.Format(LocalizationSubsystem.Current.MainWindow.CommandBindings.GetNextHighPriority, currentJob.Priority),
                                                LocalizationSubsystem.Current.MainWindow.CommandBindings.GetNextHighPriorityCaption,
                                                MessageBoxButton.YesNo,
                                                MessageBoxImage.Question) == MessageBoxResult.Yes)
                            {
                                jobToActivate = bestDownloadedJob;
                            }
                            else
                            {
                                jobToActivate = null;
                            }
                        }
                        else
                        {
                            jobToActivate = null;
                        }
                    }
                    catch (Exception e)
                    {
                        traceSource.TraceEvent(TraceEventType.Error, 0, "FinishedDownloadsAsync Exception: {0}", e);
                        jobToActivate = null;
                    }
                    // Activation runs inside its own operation. If the operation cannot start,
                    // nothing is activated. Once it has started, it is always completed, even
                    // after a cancellation or failure.
                    if (jobToActivate != null)
                    {
                        var cancellationToken = GetSessionCancellationToken();
                        var operation = new Operation()
                        {
                            Description = "Selecting Job...",
                        };
                        try
                        {
                            await OperationSubsystem.StartOperationAsync(operation, cancellationToken);
                        }
                        catch (Exception e)
                        {
                            traceSource.TraceEvent(TraceEventType.Warning, 0, "DownloadJobsFinished failed to start the operation: {0}", e);
                            return;
                        }
                        try
                        {
                            // If deactivating the current job throws, the new job is not
                            // activated, and the failure is only traced.
                            if (currentJob != null)
                            {
                                await JobSubsystem.DeactivateJobAsync(cancellationToken);
                            }
                            await JobSubsystem.ActivateJobAsync(jobToActivate, cancellationToken);
                            OperationSubsystem.UpdateOperationStatus(operation, "Job Selected.");
                        }
                        catch (OperationCanceledException)
                        {
                            traceSource.TraceEvent(TraceEventType.Warning, 0, "DownloadJobsFinished cancelled.");
                        }
                        catch (Exception e)
                        {
                            traceSource.TraceEvent(TraceEventType.Warning, 0, "DownloadJobsFinished Failed: {0}", e);
                        }
                        try
                        {
                            await OperationSubsystem.CompleteOperationAsync(operation);
                        }
                        catch (Exception e)
                        {
                            traceSource.TraceEvent(TraceEventType.Warning, 0, "DownloadJobsFinished failed to complete the operation: {0}", e);
                        }
                    }
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        Task ITransferSubsystemSink.DownloadingJobAsync(Job job)
        {
            OperationSubsystem.UpdateStatus("Downloading Job");
            return Task.FromResult(0);
        }

        /// <summary>
        /// The cast to double avoids integer division, which would give 0 until the transfer
        /// finished. For example, 512 of 2048 bytes gives 0.25, a fraction rather than a
        /// percentage.
        /// </summary>
        void ITransferSubsystemSink.DownloadProgressUpdate(Job job, int transferredBytes, int totalBytes)
        {
            MainWindowViewModel.ProgressPercent = ((double)transferredBytes / totalBytes);
        }

        #endregion
    }
}
