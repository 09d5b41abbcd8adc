using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Session = Solridex.InScribe.Subsystems.Session.Session;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow
    {
        /// <summary>
        /// What a started session sets going (StartedSessionAsync, once its state is filled): the
        /// editor's dictionaries, the auto-text lists, the session's timers, the first job (or
        /// the training lessons), the download on login when the user asks for it, and the
        /// e-mail verification polling. One step failing is traced and the others still run.
        /// </summary>
        private async Task StartSessionWorkAsync(Session session, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(StartSessionWorkAsync));
            try
            {
                await RunSessionStepAsync(nameof(UpdateEditorDictionarySettingsAsync), () => UpdateEditorDictionarySettingsAsync(cancellationToken));
                await RunSessionStepAsync(nameof(RefreshAutoTextListsAsync), () => RefreshAutoTextListsAsync(cancellationToken));
                await RunSessionStepAsync(nameof(ActivateSessionTimersAsync), () => ActivateSessionTimersAsync(session, cancellationToken));
                await RunSessionStepAsync(nameof(ActivateJobForSessionAsync), () => ActivateJobForSessionAsync(session, cancellationToken));

                if (ConnectionSettingsSubsystem.DownloadDictationsOnLogin)
                {
                    // The downloads run on their own; the session is usable meanwhile.
                    _ = Dispatcher.InvokeAsync(() => RunSessionStepAsync(nameof(DoDownloadsAsync), () => DoDownloadsAsync(session, cancellationToken)));
                }

                await RunSessionStepAsync(nameof(RefreshEmailVerificationStatusAsync), async () =>
                {
                    if (await RefreshEmailVerificationStatusAsync())
                    {
                        StartEmailVerificationTimer();
                    }
                });
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private async Task RunSessionStepAsync(string name, Func<Task> step)
        {
            try
            {
                await step();
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "{0} was cancelled at session start.", name);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "{0} failed at session start: {1}", name, ex);
            }
        }
    }
}
