using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading.Tasks;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Session = Solridex.InScribe.Subsystems.Session.Session;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The dictation's commands: the index kept on the job, the playback rate and volume (kept in
    /// the playback settings), the correction dictation and the voice cursor.
    /// </summary>
    public partial class MainWindow
    {
        #region Dictation index

        /// <summary>
        /// The job keeps the playback position as its index, one at a time.
        /// </summary>
        private Task OnMarkDictationIndexAsync(Job job, bool isJobNotDone, bool hasMediaPlayer, Operation operation)
        {
            job.DictationIndex = MainWindowViewModel.DictationPosition;
            return Task.FromResult(0);
        }

        /// <summary>
        /// The playback position goes into the transcription at the caret, as a time marker field
        /// writes it.
        /// </summary>
        private Task OnInsertDictationIndexAsync(Job job, bool isJobNotDone, bool hasMediaPlayer, Operation operation)
        {
            try
            {
                editorControl.InsertText(MainWindowViewModel.DictationPosition.ToString(@"hh\:mm\:ss", CultureInfo.CurrentCulture));
                return Task.FromResult(0);
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.DictationIndexFailed);
                throw;
            }
        }

        /// <summary>
        /// Playback goes to the job's index, and the voice cursor follows it there when the user
        /// asks for that on a jump to the index.
        /// </summary>
        private Task OnJumpToDictationIndexAsync(Job job, TimeSpan dictationIndex, bool hasMediaPlayer, Operation operation)
        {
            try
            {
                PlaybackSettings playbackSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults().PlaybackSettings;
                if (playbackSettings != null && playbackSettings.AttachVoiceCursorOnJumpToIndex.GetValueOrDefault())
                {
                    AttachVoiceCursor();
                }

                MainWindowViewModel.DictationPosition = dictationIndex;
                AudioPlayerSubsystem.Position = dictationIndex;
                return Task.FromResult(0);
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.DictationIndexFailed);
                throw;
            }
        }

        private Task OnClearDictationIndexAsync(Job job, bool isJobNotDone, TimeSpan dictationIndex, Operation operation)
        {
            job.DictationIndex = null;
            return Task.FromResult(0);
        }

        #endregion

        #region Playback rate and volume

        /// <summary>
        /// The parameter is the rate asked for (the speed slider's value); one outside the rate's
        /// bounds is brought within them.
        /// </summary>
        private async Task OnSetPlaybackRateAsync(Session session, object parameter)
        {
            decimal playbackRate;
            if (!PlaybackAndZoomSteps.TryGetNumber(parameter, out playbackRate))
            {
                OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.PlaybackRateFailed);
                return;
            }

            await ChangePlaybackRateAsync(PlaybackAndZoomSteps.ClampPlaybackRate(playbackRate));
        }

        private Task OnResetPlaybackRateAsync(Session session)
        {
            return ChangePlaybackRateAsync(PlaybackAndZoomSteps.NormalPlaybackRate);
        }

        private Task OnIncreasePlaybackRateAsync(decimal playbackRate)
        {
            return ChangePlaybackRateAsync(PlaybackAndZoomSteps.IncreasePlaybackRate(playbackRate));
        }

        private Task OnDecreasePlaybackRateAsync(decimal playbackRate)
        {
            return ChangePlaybackRateAsync(PlaybackAndZoomSteps.DecreasePlaybackRate(playbackRate));
        }

        /// <summary>
        /// The parameter is the volume asked for (the volume slider's value), brought within the
        /// volume's bounds.
        /// </summary>
        private async Task OnSetVolumeAsync(Session session, Job job, bool hasMediaPlayer, object parameter)
        {
            decimal volume;
            if (!PlaybackAndZoomSteps.TryGetNumber(parameter, out volume))
            {
                OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.VolumeFailed);
                return;
            }

            await ChangeVolumeAsync(PlaybackAndZoomSteps.ClampVolume(volume));
        }

        private Task OnIncreaseVolumeAsync(decimal volume)
        {
            return ChangeVolumeAsync(PlaybackAndZoomSteps.IncreaseVolume(volume));
        }

        private Task OnDecreaseVolumeAsync(decimal volume)
        {
            return ChangeVolumeAsync(PlaybackAndZoomSteps.DecreaseVolume(volume));
        }

        /// <summary>
        /// The rate shown, the player's and the one kept in the playback settings (for the job's
        /// author too, when the user keeps them by author) change together.
        /// </summary>
        private async Task ChangePlaybackRateAsync(decimal playbackRate)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ChangePlaybackRateAsync: {0}", playbackRate);
            try
            {
                MainWindowViewModel.DictationSpeed = playbackRate;
                AudioPlayerSubsystem.PlaybackRate = decimal.ToDouble(playbackRate);
                await SavePlaybackSettingsAsync();
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.PlaybackRateFailed);
                throw;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private async Task ChangeVolumeAsync(decimal volume)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ChangeVolumeAsync: {0}", volume);
            try
            {
                MainWindowViewModel.DictationVolume = volume;
                AudioPlayerSubsystem.Volume = decimal.ToDouble(volume);
                await SavePlaybackSettingsAsync();
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.VolumeFailed);
                throw;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region Correction playback

        /// <summary>
        /// Switches between the job's dictation and its correction dictation: the player loads the
        /// other one in place of what it plays, under the job's token.
        /// </summary>
        private async Task OnToggleCorrectionPlaybackAsync(Job job, bool isJobNotDone, bool hasValidCorrectionDictation, Operation operation)
        {
            var jobCancellationToken = GetJobCancellationToken();
            try
            {
                bool isCorrectionPlayback = !MainWindowViewModel.IsCorrectionPlayback;
                MainWindowViewModel.IsCorrectionPlayback = isCorrectionPlayback;
                AudioPlayerSubsystem.IsCorrectionPlayback = isCorrectionPlayback;
                MainWindowViewModel.DictationPosition = TimeSpan.Zero;

                await AudioPlayerSubsystem.LoadAsync(job, jobCancellationToken);

                OperationSubsystem.UpdateOperationStatus(operation, isCorrectionPlayback
                    ? LocalizationSubsystem.Current.MainWindow.CommandBindings.CorrectionPlaybackOn
                    : LocalizationSubsystem.Current.MainWindow.CommandBindings.CorrectionPlaybackOff);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.CorrectionPlaybackFailed);
                throw;
            }
        }

        #endregion

        #region Voice cursor

        /// <summary>
        /// Playback goes to the recognised word at the caret.
        /// </summary>
        private Task OnMoveVoiceToEditCursorAsync(bool isASR, Operation operation)
        {
            try
            {
                MovePlaybackToCursor(editorControl.GetVoiceCursorFragmentAtCaret());
                return Task.FromResult(0);
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.VoiceCursorFailed);
                throw;
            }
        }

        /// <summary>
        /// Playback goes to the recognised word at the caret, and the voice cursor, attached,
        /// follows playback on from there.
        /// </summary>
        private Task OnAttachVoiceCursorToEditCursorAsync(bool isASR)
        {
            try
            {
                MovePlaybackToCursor(editorControl.GetVoiceCursorFragmentAtCaret());
                AttachVoiceCursor();
                return Task.FromResult(0);
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.VoiceCursorFailed);
                throw;
            }
        }

        #endregion
    }
}
