using Solridex.Audio;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Settings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.AudioPlayer
{
    /// <summary>
    /// Plays the dictation of the current job. When a job is activated its dictation, or its
    /// correction dictation while correction playback is on, is loaded into a player on the output
    /// that the playback settings name; when they name another program, the dictation is handed to
    /// it instead, and the media controls stay off because the program has none over it.
    /// Deactivating the job unloads the player.
    /// </summary>
    public class AudioPlayerSubsystem :
        INotifyPropertyChanged,
        IJobSubsystemSink,
        ISettingsSubsystemSink
    {
        private readonly TraceSource traceSource;
        private readonly HashSet<IAudioPlayerSubsystemSink> observers = new HashSet<IAudioPlayerSubsystemSink>();
        private MediaPlayer mediaPlayer;
        private bool canUseMediaControls;
        private double volume = 1.0;
        private double playbackRate = 1.0;
        private AudioPlayerTypes audioPlayerType = AudioPlayerTypes.InScribe;
        private string audioPlayerPath;
        private WavePlayerTypes wavePlayerType = WavePlayerTypes.Automatic;

        public AudioPlayerSubsystem()
        {
            traceSource = new TraceSource(GetType().FullName);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// True while a dictation is loaded in the player, so that play, pause, seeks, rate and
        /// volume reach it.
        /// </summary>
        public bool CanUseMediaControls
        {
            get
            {
                return this.canUseMediaControls;
            }
            private set
            {
                if (this.canUseMediaControls != value)
                {
                    this.canUseMediaControls = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CanUseMediaControls)));
                }
            }
        }

        /// <summary>
        /// While true, activation loads the job's correction dictation in place of its dictation.
        /// </summary>
        public bool IsCorrectionPlayback { get; set; }

        public TimeSpan Position
        {
            get
            {
                return this.mediaPlayer?.Position ?? TimeSpan.Zero;
            }
            set
            {
                if (this.mediaPlayer != null)
                {
                    this.mediaPlayer.Position = value;
                }
            }
        }

        /// <summary>
        /// From 0 to 1; kept for the dictations loaded later.
        /// </summary>
        public double Volume
        {
            get
            {
                return this.volume;
            }
            set
            {
                this.volume = value;
                if (this.mediaPlayer != null)
                {
                    this.mediaPlayer.Volume = (float)value;
                }
            }
        }

        /// <summary>
        /// 1 is the speed of the recording; kept for the dictations loaded later.
        /// </summary>
        public double PlaybackRate
        {
            get
            {
                return this.playbackRate;
            }
            set
            {
                this.playbackRate = value;
                if (this.mediaPlayer != null)
                {
                    this.mediaPlayer.PlaybackRate = value;
                }
            }
        }

        /// <summary>
        /// Loads the dictation of each job activated, with the playback settings loaded or saved;
        /// App has loaded them before, so those are taken here.
        /// </summary>
        public void Initialize(JobSubsystem jobSubsystem, SettingsSubsystem settingsSubsystem)
        {
            jobSubsystem.AddListener(this);
            settingsSubsystem.AddListener(this);
            TakePlaybackSettings(settingsSubsystem);
        }

        public void AddListener(IAudioPlayerSubsystemSink sink)
        {
            this.observers.Add(sink);
        }

        public void RemoveListener(IAudioPlayerSubsystemSink sink)
        {
            this.observers.Remove(sink);
        }

        public MediaPlayerState GetPlaybackState()
        {
            return this.mediaPlayer?.State ?? MediaPlayerState.Stopped;
        }

        public void Play()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(Play));
            try
            {
                this.mediaPlayer?.Play();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void Pause()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(Pause));
            try
            {
                this.mediaPlayer?.Pause();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void Stop()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(Stop));
            try
            {
                this.mediaPlayer?.Stop();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Loads the job's dictation, or its correction dictation while correction playback is on,
        /// in place of what was loaded. The sinks hear that it loaded, or why not: no audio, a
        /// format the player can't read, or another failure.
        /// </summary>
        public async Task LoadAsync(Job.Job job, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "LoadAsync: {0}", job.LocalId);
            try
            {
                await UnloadAsync();

                var dictation = this.IsCorrectionPlayback ? job.GetCorrectDictationStream() : job.GetDictationStream();
                var mediaType = this.IsCorrectionPlayback ? job.CorrectionDictationMediaType : job.DictationMediaType;
                if (dictation == null || dictation.Length == 0)
                {
                    await NotifyAsync(i => i.AudioPlayerAudioEmpty());
                    return;
                }

                cancellationToken.ThrowIfCancellationRequested();

                MediaPlayer loadedPlayer = null;
                try
                {
                    if (this.audioPlayerType == AudioPlayerTypes.Other && !string.IsNullOrEmpty(this.audioPlayerPath))
                    {
                        StartExternalPlayer(dictation, mediaType);
                    }
                    else
                    {
                        loadedPlayer = new MediaPlayer(dictation, mediaType, this.wavePlayerType.ToSolridexAudioWavePlayer());
                    }
                }
                catch (FormatException exc)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Dictation format invalid: {0}", exc.Message);
                    await NotifyAsync(i => i.AudioPlayerFormatInvalid());
                    return;
                }
                catch (Exception exc)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Unable to load dictation: {0}", exc);
                    await NotifyAsync(i => i.AudioPlayerLoadFailed());
                    return;
                }

                if (loadedPlayer == null)
                {
                    // The other program plays it; its length is not known here.
                    await NotifyAsync(i => i.AudioPlayerLoaded(false, null));
                    return;
                }

                loadedPlayer.Volume = (float)this.volume;
                loadedPlayer.PlaybackRate = this.playbackRate;
                loadedPlayer.PropertyChanged += OnMediaPlayerPropertyChanged;
                this.mediaPlayer = loadedPlayer;
                this.CanUseMediaControls = true;
                await NotifyAsync(i => i.AudioPlayerLoaded(true, loadedPlayer.Duration));
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private async Task UnloadAsync()
        {
            var unloadedPlayer = this.mediaPlayer;
            if (unloadedPlayer == null)
            {
                return;
            }

            this.mediaPlayer = null;
            unloadedPlayer.PropertyChanged -= OnMediaPlayerPropertyChanged;
            unloadedPlayer.Dispose();
            this.CanUseMediaControls = false;
            await NotifyAsync(i => i.AudioPlayerUnloadedAsync());
        }

        /// <summary>
        /// Writes the dictation to a file of its own, named with the extension of its format so
        /// that the program knows it, and opens the file with the program.
        /// </summary>
        private void StartExternalPlayer(Stream dictation, string mediaType)
        {
            var extension = DictationFileTypes.TryGetValueByMimeType(mediaType, out var fileType)
                ? "." + DictationFileTypes.GetName(fileType).ToLowerInvariant()
                : string.Empty;
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + extension);
            using (var file = File.Create(path))
            {
                dictation.CopyTo(file);
            }

            Process.Start(new ProcessStartInfo(this.audioPlayerPath, "\"" + path + "\"") { UseShellExecute = false });
        }

        private async void OnMediaPlayerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A player that was unloaded may still have a change on its way.
            if (sender != this.mediaPlayer || e.PropertyName != nameof(MediaPlayer.Position))
            {
                return;
            }

            try
            {
                var position = this.mediaPlayer.Position;
                await NotifyAsync(i => i.AudioPlayerPositionChangedAsync(position));
            }
            catch (Exception exc)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Position change not delivered: {0}", exc);
            }
        }

        private Task NotifyAsync(Func<IAudioPlayerSubsystemSink, Task> call)
        {
            return Task.WhenAll(this.observers.ToArray().Select(call));
        }

        #region IJobSubsystemSink

        Task IJobSubsystemSink.AddingJobAsync(JobSubsystem subsystem, Job.Job job)
        {
            return Task.CompletedTask;
        }

        Task IJobSubsystemSink.RemovingJobAsync(JobSubsystem subsystem, Job.Job job)
        {
            return Task.CompletedTask;
        }

        Task IJobSubsystemSink.ActivatingJobAsync(JobSubsystem subsystem, Job.Job job, CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }

        Task IJobSubsystemSink.ActivatingJobFailedAsync(JobSubsystem subsystem, Job.Job job, CancellationToken cancellationToken)
        {
            return UnloadAsync();
        }

        /// <summary>
        /// The job is current by now, so the sinks that take the length find it.
        /// </summary>
        Task IJobSubsystemSink.ActivatedJobAsync(JobSubsystem subsystem, Job.Job job, CancellationToken cancellationToken)
        {
            return LoadAsync(job, cancellationToken);
        }

        Task IJobSubsystemSink.DeactivatingJobAsync(JobSubsystem subsystem, Job.Job job)
        {
            return UnloadAsync();
        }

        Task<bool> IJobSubsystemSink.CompletingJobAsync(JobSubsystem subsystem, Job.Job job, CancellationToken cancellationToken)
        {
            return Task.FromResult(true);
        }

        Task IJobSubsystemSink.CompletedJobAsync(JobSubsystem subsystem, Job.Job job, CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }

        Task IJobSubsystemSink.UncompletedJobAsync(JobSubsystem jobSubsystem, Job.Job job)
        {
            return Task.CompletedTask;
        }

        Task<bool> IJobSubsystemSink.QueuingJobAsync(JobSubsystem jobSubsystem, Job.Job uploadJob, CancellationToken cancellationToken)
        {
            return Task.FromResult(true);
        }

        #endregion

        #region ISettingsSubsystemSink

        Task ISettingsSubsystemSink.SettingsLoadedAsync(SettingsSubsystem settingsSubsystem, Settings.Entities.Settings settings)
        {
            TakePlaybackSettings(settingsSubsystem);
            return Task.CompletedTask;
        }

        Task ISettingsSubsystemSink.SettingsSavedAsync(SettingsSubsystem settingsSubsystem, Settings.Entities.Settings settings)
        {
            TakePlaybackSettings(settingsSubsystem);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Kept as plain values: the settings entities hold WPF types, and loading a dictation
        /// needs none of them.
        /// </summary>
        private void TakePlaybackSettings(SettingsSubsystem settingsSubsystem)
        {
            var playbackSettings = settingsSubsystem.GetInScribeUserSettingsWithDefaults().PlaybackSettings;
            this.audioPlayerType = playbackSettings.AudioPlayerType ?? AudioPlayerTypes.InScribe;
            this.audioPlayerPath = playbackSettings.AudioPlayerPath;
            this.wavePlayerType = playbackSettings.WavePlayerType ?? WavePlayerTypes.Automatic;
        }

        #endregion
    }
}
