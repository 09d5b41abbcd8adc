/*
 * Runs three DispatcherTimers for the main window. One checks for new dictations at an interval
 * the user sets, one refreshes the QA feedback count every five minutes, and one refreshes the
 * pool count every minute and keeps an open pool window in step. Each Reset method creates its
 * timer on first use and attaches the tick handler once, then stops the timer and starts it again
 * only when the settings allow. A tick that finds no session (or, for feedback, no company user)
 * leaves its timer stopped until the next reset; otherwise a finally block restarts it whether the
 * work succeeded, failed or was cancelled. Both count requests link to the session's cancellation
 * token, and a newer request cancels the one still running.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Session = Solridex.InScribe.Subsystems.Session.Session;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The session's timers that the session activation resets (MainWindow.AutosaveShortcutWindowAndSessionActivation): checking for new
    /// dictations, the QA feedback count and the pool count. Each tick stops its timer while it
    /// runs, so a slow tick is never overlapped, and starts it again after.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The feedback count is polled less often than the pool count. This interval is fixed, not
        /// taken from user or company settings.
        /// </summary>
        private static readonly TimeSpan FEEDBACK_COUNT_INTERVAL = TimeSpan.FromMinutes(5);
        /// <summary>
        /// The pool count is polled every minute, but only while the company settings let the user
        /// view the pool.
        /// </summary>
        private static readonly TimeSpan POOL_COUNT_INTERVAL = TimeSpan.FromMinutes(1);

        #region Download jobs

        /// <summary>
        /// Checks for new dictations at the user's interval when the user asks for it and the
        /// company lets them; otherwise the timer stays stopped.
        /// </summary>
        private void ResetDownloadJobsTimer(User userSettings, CompanyUserSettings companyUserSettings)
        {
            // This Start event pairs with the Stop event in the finally block, so the trace stays
            // balanced on every exit path.
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(ResetDownloadJobsTimer));
            try
            {
                // The timer is created lazily and the handler is attached only here. Repeated
                // resets therefore reuse one timer and never stack duplicate Tick handlers.
                if (downloadJobsTimer == null)
                {
                    downloadJobsTimer = new DispatcherTimer();
                    downloadJobsTimer.Tick += downloadJobsTimer_Tick;
                }

                // The timer is stopped before the settings are checked. If the user or company has
                // since turned checking off, no tick from the old interval is left pending.
                downloadJobsTimer.Stop();

                // A missing duration becomes zero, and zero fails the positive-interval test
                // below. For example, AutoCheckForNewDictations true with no duration leaves the
                // timer stopped; a negative duration does the same.
                TimeSpan interval = userSettings.AutoCheckForNewDictationsDuration ?? TimeSpan.Zero;
                // GetValueOrDefault turns an unset flag into false. All three conditions must
                // hold: the user opts in, the company allows it, and the interval is above zero.
                if (userSettings.AutoCheckForNewDictations.GetValueOrDefault()
                    && companyUserSettings.CanCheckForNewDictations.GetValueOrDefault()
                    && interval > TimeSpan.Zero)
                {
                    // The interval is set only when the timer is about to start, so a stopped
                    // timer may still hold an older interval; nothing reads it while stopped.
                    downloadJobsTimer.Interval = interval;
                    downloadJobsTimer.Start();
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The handler is async void because it is an event handler. Its catch block keeps
        /// exceptions from escaping to the dispatcher.
        /// </summary>
        private async void downloadJobsTimer_Tick(object sender, EventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(downloadJobsTimer_Tick));
            downloadJobsTimer.Stop();
            // The flag defaults to false, so an early return leaves the timer stopped. With no
            // session, polling ends until ResetDownloadJobsTimer runs again.
            bool restart = false;
            try
            {
                Session session = SessionSubsystem.GetCurrentSession();
                if (session == null)
                {
                    return;
                }

                // The flag is set before any awaited work, so a download that throws or is
                // cancelled still restarts the timer in the finally block.
                restart = true;
                // Stopped downloads stay stopped until the user starts them again.
                if (!MainWindowViewModel.DownloadsStopped)
                {
                    // When downloads are stopped the tick does nothing, but restart is already
                    // true, so the timer keeps ticking and downloads resume on the first tick
                    // after the flag clears.
                    await DoDownloadsAsync(session, GetSessionCancellationToken());
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed; the finally block still restarts the
                // timer when a session existed.
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in downloadJobsTimer_Tick: {0}", ex);
            }
            finally
            {
                // Restarting here, after the awaited work, means the next interval is counted from
                // the end of this tick rather than from its start.
                if (restart)
                {
                    downloadJobsTimer.Start();
                }

                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region QA feedback count

        /// <summary>
        /// Unlike the other two resets, this one has no setting to check and always starts the
        /// timer with the fixed five-minute interval.
        /// </summary>
        private void ResetFeedbackCountTimer()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(ResetFeedbackCountTimer));
            try
            {
                if (feedbackCountTimer == null)
                {
                    feedbackCountTimer = new DispatcherTimer();
                    feedbackCountTimer.Tick += feedbackCountTimer_Tick;
                }

                // Stop followed by Start restarts the countdown, so each reset delays the next
                // feedback tick by a full interval.
                feedbackCountTimer.Stop();
                feedbackCountTimer.Interval = FEEDBACK_COUNT_INTERVAL;
                feedbackCountTimer.Start();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The handler only wraps the task-returning method. That method catches request failures
        /// itself, so this catch covers whatever still escapes, such as a failure while getting the
        /// session or company user.
        /// </summary>
        private async void feedbackCountTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                await FeedbackCountTimerTickAsync();
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in feedbackCountTimer_Tick: {0}", ex);
            }
        }

        /// <summary>
        /// Asks the service how much QA feedback has come since the user last viewed theirs; the
        /// count shows on the main window. A count still being asked for is cancelled first.
        /// </summary>
        private async Task FeedbackCountTimerTickAsync()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(FeedbackCountTimerTickAsync));
            // The null-conditional stop and start let the method run even when the feedback timer
            // has not been created.
            feedbackCountTimer?.Stop();
            bool restart = false;
            try
            {
                Session session = SessionSubsystem.GetCurrentSession();
                CompanyUser companyUser;
                // The method returns when there is no session or no company user for the session's
                // identity. Restart is still false, so the timer stays stopped until
                // ResetFeedbackCountTimer runs again.
                if (session == null || !DatabaseSubsystem.TryGetCompanyUser(session.Identity, out companyUser))
                {
                    return;
                }

                // Restart is set before the URL check. A company user without a feedback URL keeps
                // the timer ticking each interval, with each tick returning at once.
                restart = true;
                if (companyUser.QAFeedbackCountsURL == null)
                {
                    return;
                }

                // Any request still in flight from an earlier tick is cancelled first, so only the
                // newest request can write FeedbackCount.
                feedbackCancellationTokenSource?.Cancel();
                // The new source is linked to the session token, so ending the session also
                // cancels this request. It is stored so the next tick can cancel it.
                var cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(GetSessionCancellationToken());
                feedbackCancellationTokenSource = cancellationTokenSource;

                // The request carries the time the user last viewed their feedback, taken from the
                // per-identity settings, as its LastChecked value.
                var asked = new Solridex.ShadowSync.Model.FeedbackCounts
                {
                    LastChecked = SettingsSubsystem.GetTranscriptionistFeedbackView(session.Identity).FeedbackLastViewed
                };

                FeedbackCountsContainer counts = await GetProxy().PostCompanyUserQAFeedbackCountsAsync(
                    asked, companyUser.QAFeedbackCountsURL, session.Token, cancellationTokenSource.Token);
                // A reply without counts or content sets FeedbackCount to null, which clears the
                // shown number. The pool refresh differs: it keeps its last count in that case.
                MainWindowViewModel.FeedbackCount = counts?.Content?.FeedbackCount;
            }
            catch (OperationCanceledException)
            {
                // Cancellation is expected when a newer tick supersedes this request or the
                // session ends, so it is logged as a warning, not as an error.
                traceSource.TraceEvent(TraceEventType.Warning, 0, "The feedback count was cancelled.");
            }
            catch (Exception ex)
            {
                // Any other failure is logged as a warning and leaves FeedbackCount as it was,
                // because the assignment above was never reached.
                traceSource.TraceEvent(TraceEventType.Warning, 0, "The feedback count failed: {0}", ex);
            }
            finally
            {
                if (restart)
                {
                    // The timer restarts only if a session and company user were found, whichever
                    // way the request ended.
                    feedbackCountTimer?.Start();
                }

                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region Pool count

        /// <summary>
        /// The pool count is kept fresh for users who may view the pool; for others the timer
        /// stays stopped.
        /// </summary>
        private void ResetPoolTimer(CompanyUserSettings companyUserSettings)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(ResetPoolTimer));
            try
            {
                if (poolTimer == null)
                {
                    poolTimer = new DispatcherTimer();
                    poolTimer.Tick += poolTimer_Tick;
                }

                // The timer is stopped first so that a user who lost pool access gets no further
                // ticks.
                poolTimer.Stop();
                // An unset CanViewPool counts as false, which leaves the timer stopped.
                if (companyUserSettings.CanViewPool.GetValueOrDefault())
                {
                    poolTimer.Interval = POOL_COUNT_INTERVAL;
                    poolTimer.Start();
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private async void poolTimer_Tick(object sender, EventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(poolTimer_Tick));
            // Stopping the timer here keeps the minute-long interval from firing again while the
            // count and pool refresh are still awaited.
            poolTimer.Stop();
            bool restart = false;
            try
            {
                // With no session the tick returns with restart still false, so pool polling stops
                // until ResetPoolTimer runs again.
                Session session = SessionSubsystem.GetCurrentSession();
                if (session == null)
                {
                    return;
                }

                // Restart is set before the awaits, so a failed count or pool refresh still brings
                // the timer back.
                restart = true;
                // The count is refreshed before the pool window.
                // RefreshTranscriptionistPoolCountAsync catches its own failures, so a failed
                // count does not block the window refresh.
                await RefreshTranscriptionistPoolCountAsync(GetProxy(), session);
                // An open pool window follows the pool as the count does.
                if (poolWindow != null)
                {
                    // poolWindow is read after the first await, so the window is only refreshed if
                    // it is still open at that point.
                    await RefreshPoolAsync(poolWindow.PoolViewModel, session);
                }
            }
            catch (Exception ex)
            {
                // Anything that escapes, such as an exception from RefreshPoolAsync, is logged
                // here and does not stop the restart in finally.
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in poolTimer_Tick: {0}", ex);
            }
            finally
            {
                if (restart)
                {
                    poolTimer.Start();
                }

                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The number of dictations waiting in the pool, shown on the main window. A refresh still
        /// running is cancelled first; a failed one leaves the last count.
        /// </summary>
        private async Task RefreshTranscriptionistPoolCountAsync(IProxy proxy, Session session)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(RefreshTranscriptionistPoolCountAsync));
            try
            {
                CompanyUser companyUser;
                // When there is no company user or no pool URL, the method returns without a
                // request and PoolCount keeps its previous value.
                if (!DatabaseSubsystem.TryGetCompanyUser(session.Identity, out companyUser) || companyUser.PoolCountsURL == null)
                {
                    return;
                }

                // A count request still running from an earlier tick is cancelled so an older
                // reply cannot overwrite a newer one.
                transcriptionistPoolCancellationTokenSource?.Cancel();
                // The new source is linked to the session token, so ending the session cancels the
                // request as well.
                var cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(GetSessionCancellationToken());
                transcriptionistPoolCancellationTokenSource = cancellationTokenSource;

                PoolCountsContainer counts = await proxy.GetCompanyUserPoolCountsAsync(companyUser.PoolCountsURL, session.Token, cancellationTokenSource.Token);
                // PoolCount is written only when content arrives. For example, after a count of 7,
                // a reply with no content leaves 7 showing.
                if (counts?.Content != null)
                {
                    MainWindowViewModel.PoolCount = counts.Content.PoolCount;
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation by a newer tick or by session end is logged as a warning and leaves
                // the count unchanged.
                traceSource.TraceEvent(TraceEventType.Warning, 0, "The pool count was cancelled.");
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "The pool count failed: {0}", ex);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion
    }
}
