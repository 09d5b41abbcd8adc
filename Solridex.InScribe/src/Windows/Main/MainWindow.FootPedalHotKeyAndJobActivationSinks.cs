/*
 * Routes foot pedal, hot key and job lifecycle callbacks from the subsystems into the main
 * window's view model, editor and controls. A pedal press runs a playback command. Rewind and fast
 * forward then repeat that command every 250 ms until a release cancels the token source stored in
 * a shared field. Function keys F1 to F12 run the command bound to the matching function key slot.
 * Activating a job resolves its content type, template and header configuration, loads the
 * document into the editor, and runs the demographic and ratings refreshes side by side before
 * waiting for both. Deactivating a job saves it to disk before clearing it. Most handlers trace
 * and show a status message on failure instead of throwing, but activation rethrows after
 * reporting.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using Solridex.Audio;
using Solridex.DataFlow;
using Solridex.FootPedals;
using Solridex.InScribe.Controls;
using Solridex.InScribe.Editor.CKEditor;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Editor.Common.CDA;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Session = Solridex.InScribe.Subsystems.Session.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Main.FieldVisitors;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Microsoft.Win32;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow :
        IAudioPlayerSubsystemSink,
        IConnectionSettingsSubsystemSink,
        IEditorSink,
        IFootPedalSubsystemSink,
        IHotKeySubsystemSink,
        IJobSubsystemSink,
        IJumpSubsystemSink,
        IOperationSubsystemSink,
        ISessionSubsystemSink,
        ISettingsSubsystemSink,
        ITransferSubsystemSink
    {
        #region Implementation of IFootPedalSubsystemSink

        /// <summary>
        /// Called by the foot pedal subsystem when a pedal goes down. It picks a view model command
        /// from the button and the play mode, runs it once, and for buttons that need it starts a
        /// repeat loop that lasts until ReleasedButton cancels it.
        /// </summary>
        public void PressedButton(Device device, FootPedalButton button)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "PressedButton");
            try
            {
                // Presses are dropped only when the application is inactive and global pedals are
                // also turned off. Either condition alone is enough to let the press through.
                if (!ApplicationState.IsActive &&
                    !MainWindowViewModel.UseGlobalFootPedals)
                {
                    return;
                }

                // When media controls are unavailable, the press is ignored before any token
                // source is touched, so a repeat loop that is already running keeps going.
                if (!AudioPlayerSubsystem.CanUseMediaControls)
                {
                    return;
                }

                // The new source is created before the old one is cancelled, and the lambda below
                // captures this local rather than the field. Because of that, the loop keeps its
                // own token even after a later press replaces the field. A second pedal pressed
                // while the first is still held stops the first loop and takes over.
                var pedalPressedCancellationTokenSource = new CancellationTokenSource();
                if (this.pedalPressedCancellationTokenSource != null)
                {
                    this.pedalPressedCancellationTokenSource.Cancel();
                    this.pedalPressedCancellationTokenSource = null;
                }
                this.pedalPressedCancellationTokenSource = pedalPressedCancellationTokenSource;

                ICommand command;
                bool startWaitForButtonRelease;
                switch (button)
                {
                    case FootPedalButton.Play:
                        {
                            // In toggle mode, Play flips between pause and play based on the
                            // current player state, and releasing the pedal does nothing extra.
                            if (MainWindowViewModel.UseToggleForFootPedalPlay)
                            {
                                if (AudioPlayerSubsystem.GetPlaybackState() == MediaPlayerState.Playing)
                                {
                                    command = MainWindowViewModel.Pause;
                                }
                                else
                                {
                                    command = MainWindowViewModel.Play;
                                }
                                startWaitForButtonRelease = false;
                            }
                            else
                            {
                                // In hold mode, audio plays only while the pedal is down.
                                // ReleasedButton issues Pause when Play is released.
                                startWaitForButtonRelease = true;
                                command = MainWindowViewModel.Play;
                            }
                        }
                        break;

                    case FootPedalButton.Rewind:
                        {
                            startWaitForButtonRelease = true;
                            command = MainWindowViewModel.Rewind;
                        }
                        break;

                    case FootPedalButton.FastForward:
                        {
                            startWaitForButtonRelease = true;
                            command = MainWindowViewModel.FastForward;
                        }
                        break;

                    // Pedal buttons other than Play, Rewind and FastForward do nothing. By the
                    // time this return runs, any earlier repeat loop has already been cancelled.
                    default:
                        return;
                }

                // The command is executed without a CanExecute check. Any exception is caught
                // below and shown as a status message.
                command.Execute(null);

                if (startWaitForButtonRelease)
                {
                    // The loop is queued on the dispatcher and not awaited, so each repeated
                    // command runs on the UI thread. Its token comes from the local source, not
                    // the field.
                    Dispatcher.InvokeAsync(() => WaitForButtonReleaseAsync(device, button, pedalPressedCancellationTokenSource.Token));
                }
            }
            catch (Exception exc)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in PressedButton: {0}", exc);
                OperationSubsystem.UpdateStatus("Unable to Execute Foot Pedal Command.");
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Repeats Rewind or FastForward every 250 ms while the pedal stays down. For example, a
        /// pedal held for about one second gives the first execution from PressedButton plus
        /// roughly four repeats. Cancellation from ReleasedButton or a newer press ends the loop
        /// quietly.
        /// </summary>
        async Task WaitForButtonReleaseAsync(
            Device device, FootPedalButton button,
            CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "WaitForButtonReleaseAsync");
            try
            {
                while (!cancellationToken.IsCancellationRequested)
                {
                    // Task.Delay throws a cancellation exception as soon as the token is
                    // cancelled. That exception is swallowed by the empty catch below, so a normal
                    // release is never reported as an error.
                    await Task.Delay(250, cancellationToken);
                    // This covers a cancellation that lands after the delay finished but before
                    // the next repeat runs, so no extra seek happens after the release.
                    cancellationToken.ThrowIfCancellationRequested();

                    // The Play button never reaches here, because it doesn't request a release
                    // wait, so it has no case.
                    switch (button)
                    {
                        case FootPedalButton.Rewind:
                            MainWindowViewModel.Rewind.Execute(null);
                            break;

                        case FootPedalButton.FastForward:
                            MainWindowViewModel.FastForward.Execute(null);
                            break;
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception exc)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in WaitForButtonReleaseAsync: {0}", exc);
                OperationSubsystem.UpdateStatus("Unable to Execute Foot Pedal Command.");
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Stops the current repeat loop whichever button is released, because only one token
        /// source is kept, and then handles the Play-specific pause.
        /// </summary>
        public void ReleasedButton(Device device, FootPedalButton button)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ReleasedButton");
            try
            {
                // The field is cleared so that a later press does not cancel a source that has
                // already been cancelled.
                if (pedalPressedCancellationTokenSource != null)
                {
                    pedalPressedCancellationTokenSource.Cancel();
                    pedalPressedCancellationTokenSource = null;
                }

                // Only hold mode pauses on release. In toggle mode, the press alone decides
                // between play and pause.
                if (button == FootPedalButton.Play
                    && !MainWindowViewModel.UseToggleForFootPedalPlay)
                {
                    MainWindowViewModel.Pause.Execute(null);
                }
            }
            catch (Exception exc)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ReleasedButton: {0}", exc);
                OperationSubsystem.UpdateStatus("Unable to Execute Foot Pedal Command.");
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Converts the device's current configuration into foot pedal settings and stores them
        /// through the settings subsystem. A failure is only traced and shown as a status message.
        /// </summary>
        public void DeviceConfigurationChanged(Device device)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "DeviceConfigurationChanged");
            try
            {
                FootPedalSettings footPedalSettings = ModelFactory.CreateFootPedalSettings(device);
                SettingsSubsystem.Update(footPedalSettings);
            }
            catch (Exception exc)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DeviceConfigurationChanged: {0}", exc);
                OperationSubsystem.UpdateStatus("Unable to Update Device Configuration.");
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Enumeration failures are reported by the subsystem instead of being thrown. They are
        /// logged with the full exception, and the user sees a short status line.
        /// </summary>
        public void DeviceEnumerationError(Exception exc)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "DeviceEnumerationError");
            try
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "DeviceEnumerationError: {0}", exc);
                OperationSubsystem.UpdateStatus("Unable to Update Devices.");
            }
            catch (Exception exc2)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DeviceEnumerationError: {0}", exc2);
                OperationSubsystem.UpdateStatus("Unable to Update Devices.");
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Reports a failure on one device the same way as an enumeration error. The device
        /// argument is not used.
        /// </summary>
        public void DeviceError(Device device, Exception exc)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "DeviceError");
            try
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "DeviceError: {0}", exc);
                OperationSubsystem.UpdateStatus("Unable to Connect Device.");
            }
            catch (Exception exc2)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DeviceError: {0}", exc2);
                OperationSubsystem.UpdateStatus("Unable to Connect Device.");
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region Implementation of IHotKeySubsystemSink 

        /// <summary>
        /// Maps a function key to the action in its slot and runs it. Only the Key is read and
        /// modifiers are ignored, so Shift+F5 behaves like F5. This method has no catch: exceptions
        /// reach the caller, and OnHotKey handles them.
        /// </summary>
        public void SendKey(KeyGesture keyGesture)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "SendKey");
            try
            {
                FunctionKeysViewModel functionKeysViewModel = MainWindowViewModel.FunctionKeys;
                ActionViewModel actionViewModel;
                switch (keyGesture.Key)
                {
                    case Key.F1:
                        actionViewModel = functionKeysViewModel.F1;
                        break;

                    case Key.F2:
                        actionViewModel = functionKeysViewModel.F2;
                        break;

                    case Key.F3:
                        actionViewModel = functionKeysViewModel.F3;
                        break;

                    case Key.F4:
                        actionViewModel = functionKeysViewModel.F4;
                        break;

                    case Key.F5:
                        actionViewModel = functionKeysViewModel.F5;
                        break;

                    case Key.F6:
                        actionViewModel = functionKeysViewModel.F6;
                        break;

                    case Key.F7:
                        actionViewModel = functionKeysViewModel.F7;
                        break;

                    case Key.F8:
                        actionViewModel = functionKeysViewModel.F8;
                        break;

                    case Key.F9:
                        actionViewModel = functionKeysViewModel.F9;
                        break;

                    case Key.F10:
                        actionViewModel = functionKeysViewModel.F10;
                        break;

                    case Key.F11:
                        actionViewModel = functionKeysViewModel.F11;
                        break;

                    case Key.F12:
                        actionViewModel = functionKeysViewModel.F12;
                        break;

                    // Keys other than F1 to F12 are ignored without tracing anything beyond the
                    // start and stop events.
                    default:
                        return;
                }

                // An action runs only when its slot is marked as a valid hot key and has a command
                // bound to it.
                if (actionViewModel.IsValidHotKey
                    && actionViewModel.Command != null)
                {
                    ICommand command = actionViewModel.Command;

                    // Special handling for InputBinding wrapped WPF RoutedCommands
                    // which requires a lot of extra opt-in machinery to get a
                    // normal looking user experience.
                    if (command is RoutedCommand routedCommand
                        && routedCommand.CanExecute(null, this))
                    {
                        routedCommand.Execute(null, this);
                    }
                    else
                    {
                        command.Execute(null);
                    }
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Explicit interface entry point for registered hot keys. It wraps SendKey so that any
        /// failure becomes a trace entry and a status message instead of an exception passed back
        /// to the hot key subsystem.
        /// </summary>
        void IHotKeySubsystemSink.OnHotKey(KeyGesture keyGesture)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "OnHotKey: {0}", keyGesture.Key);
            try
            {
                SendKey(keyGesture);
            }
            catch (Exception exc)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnHotKey: {0}", exc);
                OperationSubsystem.UpdateStatus("Unable to Execute Hot Key.");
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Gives the hot key subsystem the window's Win32 source. It is null until the window is
        /// connected to a presentation source.
        /// </summary>
        HwndSource IHotKeySubsystemSink.hwndSource => PresentationSource.FromVisual(this) as HwndSource;

        /// <summary>
        /// Hot key failures are traced as warnings only, and no status message is shown to the
        /// user.
        /// </summary>
        void IHotKeySubsystemSink.OnHotKeyFailed()
        {
            traceSource.TraceEvent(TraceEventType.Warning, 0, "OnHotKeyFailed");
        }

        void IHotKeySubsystemSink.OnRegisterHotKeyFailed(KeyGesture key)
        {
            traceSource.TraceEvent(TraceEventType.Warning, 0, "OnRegisterHotKeyFailed: {0}", key.DisplayString);
        }

        void IHotKeySubsystemSink.OnUnregisterHotKeyFailed(KeyGesture key)
        {
            traceSource.TraceEvent(TraceEventType.Warning, 0, "OnUnregisterHotKeyFailed");
        }

        #endregion

        #region Implementation of IJobSubsystemSink 

        /// <summary>
        /// Copies the editor's state into the job, derives the playback flags, saves the document
        /// and settings, writes the job for the current session, and then saves the database.
        /// Uploading or unknown jobs are skipped with a trace entry. A missing header configuration
        /// or session throws to the caller, because this method has no catch.
        /// </summary>
        private async Task SaveJobToDiskAsync(Job job)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "SaveJobToDiskAsync");
            try
            {
                if (TransferSubsystem.IsUploadingJob(job))
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Attempted to save job while being transferred.");
                    return;
                }

                if (!JobSubsystem.ContainsJob(job))
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Attempted to save job that is no longer available.");
                    return;
                }

                if (!DatabaseSubsystem.TryGetHeaderConfigurationContainer(
                    job.HeaderConfiguration, out HeaderConfigurationContainer headerConfiguration))
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Unable to retrieve header configuration");
                    throw new InvalidOperationException("Missing Header Configuration");
                }

                // If the patient has QA ratings, ensure that they are synced.
                SyncQARatings(job);

                // Make sure this is correct (whether editor is empty, etc.).
                job.HasTranscription = editorControl.HasVisibleContent;

                // IsModified can only be set true from the editor's dirty flag. An existing true
                // value is kept, so a job stays modified once it has been changed.
                job.IsModified = editorControl.IsDirty
                    ? true : job.IsModified;

                job.InitialIdleTime = editorControl.GetInitialIdleTime();
                job.TotalIdleTime = editorControl.GetTotalIdleTime();
                job.TotalActiveTime = editorControl.GetTotalActivityTime();

                // A 1 ms margin separates "never played" from "played" and absorbs rounding at the
                // end of the dictation.
                TimeSpan playbackThreshold = TimeSpan.FromMilliseconds(1);
                // The flag is recomputed when it is null or false, because negating null gives
                // null and the ?? turns that into true. Once the flag is true, it is never
                // recomputed.
                if (!job.AudioPlayed ?? true)
                {
                    // When there is no dictation length, or the length is zero, the flag becomes
                    // null instead of false.
                    if ((job.DictationLength ?? TimeSpan.Zero) == TimeSpan.Zero)
                    {
                        job.AudioPlayed = null;
                    }
                    else if ((job.DictationMaxPlaybackPosition ?? TimeSpan.Zero) > playbackThreshold)
                    {
                        job.AudioPlayed = true;
                    }
                    else
                    {
                        job.AudioPlayed = false;
                    }
                }

                if (!job.AudioPlayedFully ?? true)
                {
                    if ((job.DictationLength ?? TimeSpan.Zero) == TimeSpan.Zero)
                    {
                        job.AudioPlayedFully = null;
                    }
                    else if ((job.DictationMaxPlaybackPosition ?? TimeSpan.Zero) >= job.DictationLength.Value - playbackThreshold)
                    {
                        job.AudioPlayedFully = true;
                    }
                    else
                    {
                        job.AudioPlayedFully = false;
                    }
                }

                // One visitor instance is shared across all demographic controls that have a
                // non-empty choice list. Fields without choices are skipped, and the visitor's
                // return value is discarded.
                var choiceValidationFieldVisitor = new ChoiceValidationFieldVisitor(job);
                foreach (DemographicControl demographicControl
                    in headerConfiguration.Model.Demographics.Controls
                        .Where(i => i.Choices != null && i.Choices.Count != 0))
                {
                    _ = demographicControl.Field.ApplyVisitor(choiceValidationFieldVisitor, demographicControl);
                }

                SaveHeaderConfigurationSettings(headerConfiguration);

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // The editor writes into the stream, and the stream is rewound so that the job
                    // reads the document from the beginning.
                    await editorControl.SaveDocumentAsync(memoryStream, new UTF8Encoding(true));
                    memoryStream.Seek(0, SeekOrigin.Begin);
                    await job.LoadDocumentAsync(memoryStream);
                }

                // The session is checked only after the job's in-memory document has been updated.
                // A missing session therefore leaves the job changed in memory but not written to
                // storage.
                Session session = SessionSubsystem.GetCurrentSession();
                if (session == null)
                {
                    throw new InvalidOperationException("Attempt to save job to disk without an active session");
                }

                await StorageSubsystem.SaveJobForSessionAsync(job, session);

                // Every available job row is refreshed, not just this job's, after the job has
                // been written to storage.
                foreach (AvailableJobViewModel availableJobViewModel
                    in MainWindowViewModel.AvailableJobs)
                {
                    ViewModelFactory.RefreshAvailableJobViewModel(
                        availableJobViewModel, JobSubsystem,
                        DatabaseSubsystem, TransferSubsystem, TrainingSubsystem, MainWindowViewModel.ShowDocumentTypesByDescription);
                }

                // The database is saved last, after the job file is written and the job rows are
                // refreshed.
                await DatabaseSubsystem.SaveAsync();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Scrolls the job grid to the row whose LocalId matches. If no row matches, First throws,
        /// and the exception is only traced by the catch below.
        /// </summary>
        public void ScrollAvailableJobIntoView(Job job)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ScrollAvailableJobIntoView");
            try
            {
                if (job != null)
                {
                    AvailableJobViewModel availableJobViewModel
                        = MainWindowViewModel.AvailableJobs.First(
                            i => i.LocalId == job.LocalId);
                    if (availableJobViewModel != null)
                    {
                        jobsDataGridControl.ScrollIntoView(
                            availableJobViewModel);
                    }
                }
            }
            catch (Exception exc)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ScrollAvailableJobIntoView: {0}", exc);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Runs on activation in a fixed order. It sets the current job and containers, resolves
        /// the content type and template, loads the editor, resolves the header configuration,
        /// builds its controls, then waits for the background refreshes and restores the activity
        /// timers. Any failure is traced, shown as a status message and rethrown to the job
        /// subsystem.
        /// </summary>
        async Task IJobSubsystemSink.ActivatingJobAsync(
            JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
        {
            // Measures the whole activation. Its timing is recorded only when activation completes
            // without an exception.
            Solridex.InScribe.Subsystems.Analytics.Timer activatingJobTimer = new Solridex.InScribe.Subsystems.Analytics.Timer();

            traceSource.TraceEvent(TraceEventType.Start, 0, "ActivatingJobAsync");
            try
            {
                Operation operation = OperationSubsystem.CurrentOperation;

                // Properties and display settings have to be set on the main thread
                // before the job is activated.
                traceSource.TraceEvent(TraceEventType.Information, 0, "Setting Current Job");
                MainWindowViewModel.CurrentJob = job;

                __jobContainer.Fill(job);
                __ccControlContainer.Fill(trancriptionCCsControl);
                __additionalAuthenticatorsControlContainer.Fill(additionalAuthenticatorsControl);
                __commentTagsControlContainer.Fill(commentTagsControl);
                __commentsControlContainer.Fill(commentsControl);
                __discreteDataControlContainer.Fill(discreteDataControl);

                traceSource.TraceEvent(TraceEventType.Information, 0, "Done Setting Current Job");

                Session session = SessionSubsystem.GetCurrentSession();
                IProxy proxy = GetProxy();

                traceSource.TraceEvent(TraceEventType.Information, 0, "Editor Loading");

                ScrollAvailableJobIntoView(job);

                // The job's client is read through the cache, for the template and header
                // configuration searches below: a downloaded job comes with its content type, so
                // the lookup of the preferred one, which would read the client, is skipped.
                await CachingSubsystem.GetClientAsync(job.Client, job.ClientURL, cancellationToken);

                // The content type is looked up only when the job lacks one. It is then stored on
                // the job, so later activations and saves reuse it.
                if (job.TranscriptionContentType == null)
                {
                    Uri contentType = await GetClientUserPreferredContentTypeAsync(
                        job.Client, job.Author, job.DocumentType, job.ClientURL, proxy, session, cancellationToken);

                    job.TranscriptionContentType = contentType;
                }

                // The editor format drives the CDA options check and every load or create call
                // below.
                ContentFormat contentFormat = job.TranscriptionContentType.GetEditorContentType();

                Solridex.InScribe.Subsystems.Analytics.Timer getDocumentTemplateTimer = new Solridex.InScribe.Subsystems.Analytics.Timer();
                // The template can be null. In that case no CDA options or MT notes are applied,
                // and a job without a document starts blank.
                ClientUserDocumentTemplate documentTemplate = await GetClientUserDocumentTemplateAsync(
                    job.Client, job.Author, job.DocumentType, job.Location, job.TranscriptionContentType, proxy, session, cancellationToken);

                if (documentTemplate != null)
                {
                    // CDA options are fetched only for CDA content with an options URL. A null
                    // container from the service leaves the editor's options unchanged.
                    if (documentTemplate.CDAOptionsURL != null && contentFormat == ContentFormat.CDA)
                    {
                        CDAOptionsContainer cdaOptionsContainer
                            = await proxy.GetCDAOptions(documentTemplate.CDAOptionsURL, session.Token, cancellationToken);

                        if (cdaOptionsContainer != null)
                        {
                            CDAOptions cdaOptions = ModelFactory.CreateCDAOptions(cdaOptionsContainer.Content);
                            editorControl.SetCdaOptions(cdaOptions);
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(documentTemplate.MTNotes))
                    {
                        job.MTNotesEntry = ModelFactory.CreateMTNotesEntry(documentTemplate);
                    }
                }

                AnalyticsSubsystem.TrackAggregateTiming(getDocumentTemplateTimer, "Main window", "IJobSubsystemSink.ActivatingJob", "Loaded document template");

                UTF8Encoding encoding = new UTF8Encoding(true);

                // A job that already has a document is loaded from its own saved content, and any
                // template content is ignored.
                if (job.HasDocument)
                {
                    traceSource.TraceEvent(TraceEventType.Information, 0, "Loading Transcription Content: {0}", job.LocalId);
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        await job.SaveDocumentAsync(memoryStream);
                        memoryStream.Seek(0, SeekOrigin.Begin);

                        traceSource.TraceEvent(TraceEventType.Information, 0, "Transcription Content Length: {0}, {1}", job.LocalId, memoryStream.Length);

                        Solridex.InScribe.Subsystems.Analytics.Timer loadDocumentTimer = new Solridex.InScribe.Subsystems.Analytics.Timer();
                        await editorControl.LoadDocumentAsync(memoryStream, contentFormat, encoding);
                        AnalyticsSubsystem.TrackAggregateTiming(loadDocumentTimer, "Editor", "LoadDocumentAsync", "Load document on job activation");
                    }
                }
                else
                {
                    // Without a saved document, template content is used when the template has a
                    // media URL and returns non-empty text. Otherwise the editor creates a blank
                    // document in the resolved format.
                    StringMediaContent documentTemplateContent;
                    if (documentTemplate != null && documentTemplate.EditMediaURL != null)
                    {
                        documentTemplateContent
                            = await proxy.GetDocumentTemplateContentAsync(documentTemplate.EditMediaURL, session.Token, cancellationToken);
                    }
                    else
                    {
                        documentTemplateContent = null;
                    }

                    if (documentTemplateContent == null || string.IsNullOrEmpty(documentTemplateContent.ContentString))
                    {
                        traceSource.TraceEvent(TraceEventType.Information, 0, "Creating New Document: {0}", job.LocalId);
                        await editorControl.CreateNewDocumentAsync(contentFormat);
                    }
                    else
                    {
                        traceSource.TraceEvent(TraceEventType.Information, 0, "Loading Document Template: {0}", job.LocalId);
                        byte[] text = encoding.GetBytes(documentTemplateContent.ContentString);
                        using (MemoryStream memoryStream = new MemoryStream(text))
                        {
                            Solridex.InScribe.Subsystems.Analytics.Timer loadDocumentTimer = new Solridex.InScribe.Subsystems.Analytics.Timer();
                            await editorControl.LoadDocumentAsync(memoryStream, contentFormat, encoding);
                            AnalyticsSubsystem.TrackAggregateTiming(loadDocumentTimer, "Editor", "LoadDocumentAsync", "Load document for new transcription with document template");
                        }
                    }

                    // The editor's starting content, whether from the template or blank, is saved
                    // back into the job so the job holds a document from now on.
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        await editorControl.SaveDocumentAsync(memoryStream, encoding);
                        await job.LoadDocumentAsync(memoryStream);
                    }
                }

                MainWindowViewModel.IsASR = editorControl.IsASR;

                traceSource.TraceEvent(TraceEventType.Information, 0, "Editor Loaded");
                // Each job starts on its dictation: the player's flag goes with the view model's.
                MainWindowViewModel.IsCorrectionPlayback = false;
                AudioPlayerSubsystem.IsCorrectionPlayback = false;
                LoadAdditionalAuthenticators(job);
                LoadAssociates(job);
                LoadDiscreteDataFields(job);
                LoadQAFeedbackRatings(job);

                HeaderConfigurationContainer headerConfigurationContainer;
                bool hasAttachedHeaderConfiguration;
                // Both the identifier and the URL must be Uri values to take the direct cached
                // fetch. If either is missing, the slower search by client, author, document type
                // and location is used.
                if (job.HeaderConfiguration is Uri headerConfigurationUri
                    && job.HeaderConfigurationURL is Uri configurationUri)
                {
                    // We get the header configuration based its URL. This is
                    // much faster than going through the search process.
                    hasAttachedHeaderConfiguration = true;
                    headerConfigurationContainer
                        = await CachingSubsystem.GetHeaderConfigurationContainerAsync(
                            headerConfigurationUri, configurationUri, cancellationToken);
                }
                else
                {
                    // We might not have a header configuration loaded for this
                    // job if the  header configuration was retrieved from an
                    // earlier version of InScribe, or this is a brand new job.
                    // We have to search again if the job has a new document
                    // types and workflow location combination, because this
                    // would require a different header configuration. But we
                    // need to account for the scenario where the user goes back
                    // and forth between two different locations or document
                    // types.

                    hasAttachedHeaderConfiguration = false;
                    headerConfigurationContainer
                        = await FindHeaderConfigurationAsync(
                            job.Client, job.Author, job.DocumentType, job.Location,
                            proxy, session, cancellationToken);
                }

                // Records how often a job arrives with its header configuration already attached,
                // compared with how often a search is needed.
                AnalyticsSubsystem.TrackAggregateRatio(hasAttachedHeaderConfiguration, "Main window", "Header configuration preselected %", "MainWindow activating job header configuration preselected %");

                // The container is emptied before throwing so that controls from a previous job do
                // not remain bound. The catch below reports and rethrows the exception.
                if (headerConfigurationContainer == null)
                {
                    __headerConfigurationContainer.Empty();
                    throw new InvalidOperationException("Header Configuration not found.");
                }

                __headerConfigurationContainer.Fill(headerConfigurationContainer);

                // The obtained header configuration might have new URLs
                // which will be serialized with the job.
                job.HeaderConfiguration = headerConfigurationContainer.Id;
                job.HeaderConfigurationURL = headerConfigurationContainer.ConfigurationURL;

                BuildHeaderConfigurationControls(
                    headerConfigurationContainer, MainWindowViewModel.Labels, MainWindowViewModel.LocalizedStrings);

                // Start requesting choices from data sources in the background.
                Task refreshDemographicsListsTask = RefreshDemographicsListsAsync(job, cancellationToken);

                // Start loading the ratings tree from the service.
                Task refreshRatingsTreeTask = null;
                if (job.QARatingSettings != null
                    && job.QARatingSettings.Program != null)
                {
                    refreshRatingsTreeTask = RefreshRatingsTreeAsync(
                        job.QARatingSettings.Program, cancellationToken);
                }

                // Jobs marked done open read-only.
                MainWindowViewModel.IsEditingEnabled = !job.IsDone;

                // Copying a prior transcription as QT is allowed only when the client has a
                // relationship whose setting is true. A null setting or no relationship gives
                // false.
                if (DatabaseSubsystem.TryGetCompanyClientRelationshipForClient(
                    job.Client, out CompanyClientRelationship relationship))
                {
                    MainWindowViewModel.IsCopyPriorTranscriptionAsQTEnabled
                        = relationship.MarkTextFromPriorTranscriptionAsQT ?? false;
                }
                else
                {
                    MainWindowViewModel.IsCopyPriorTranscriptionAsQTEnabled = false;
                }

                // The demographics task is awaited before the ratings task. A failure in either
                // one throws here and goes through the catch below.
                if (refreshDemographicsListsTask != null)
                {
                    await refreshDemographicsListsTask;
                }

                if (refreshRatingsTreeTask != null)
                {
                    await refreshRatingsTreeTask;
                }

                ViewModelFactory.RefreshAvailableJobViewModels(
                    MainWindowViewModel.AvailableJobs, JobSubsystem,
                    DatabaseSubsystem, TransferSubsystem, TrainingSubsystem, MainWindowViewModel.ShowDocumentTypesByDescription);

                // The editor resumes from the job's stored idle and active times.
                // SaveJobToDiskAsync reads the updated totals back into the job, so time adds up
                // across activations.
                editorControl.SetActivityTimers(
                    job.InitialIdleTime, job.TotalIdleTime,
                    job.TotalActiveTime);

                AnalyticsSubsystem.TrackAggregateTiming(activatingJobTimer, "Main window", "IJobSubsystemSink.ActivatingJob", "Completed");
            }
            catch (Exception exc)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "ActivatingJobAsync failed: {0}", exc);
                OperationSubsystem.UpdateStatus("Unable to load Job.");
                throw;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0, "ActivatingJobAsync");
            }
        }

        /// <summary>
        /// Saves before clearing. If the save throws, ClearCurrentJobAsync is not reached and the
        /// exception goes to the job subsystem.
        /// </summary>
        async Task IJobSubsystemSink.DeactivatingJobAsync(JobSubsystem subsystem, Job job)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "DeactivatingJobAsync");
            try
            {
                await SaveJobToDiskAsync(job);
                await ClearCurrentJobAsync();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Returns true when the patient's full name contains *, _ or ?, or when the editor text
        /// contains any of those characters or a square bracket. The name is checked first, and the
        /// method stops at the first match. For example, a patient name of "Smith?" returns true
        /// without searching the editor.
        /// </summary>
        private bool HasQuestionableData(Job job)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "HasQuestionableData");
            try
            {
                char[] patientQuestionableCharacters = new char[] { '*', '_', '?' };

                if (job.Patient != null && job.Patient.FullName != null
                    && job.Patient.FullName.Any(i => patientQuestionableCharacters.Any(j => i == j)))
                {
                    return true;
                }

                char[] documentQuestionableCharacters = new char[]
                    {
                        '*', '_', '?',
                        '[', ']'
                    };

                // Each character is searched for separately in the editor, which means up to five
                // ContainsText calls when nothing is found.
                foreach (char i in documentQuestionableCharacters)
                {
                    if (editorControl.ContainsText(i.ToString()))
                    {
                        return true;
                    }
                }

                return false;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion
    }
}
