using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Solridex.Audio
{
    /// <summary>
    /// Plays one WAV or MP3 dictation through a sound card output, with its position, volume and
    /// playback rate under control. PropertyChanged tells of Position about ten times a second
    /// while playing, and when it is set or playing stops; it is raised on the synchronization
    /// context the player was made on, so that a window takes it on its own thread.
    /// </summary>
    public class MediaPlayer : INotifyPropertyChanged, IDisposable
    {
        private static readonly TimeSpan PositionInterval = TimeSpan.FromMilliseconds(100);

        private readonly TraceSource traceSource;
        private readonly SynchronizationContext synchronizationContext;
        private readonly WaveStream reader;
        private readonly PlaybackRateSampleProvider rateProvider;
        private readonly SmbPitchShiftingSampleProvider pitchProvider;
        private readonly VolumeSampleProvider volumeProvider;
        private readonly IWavePlayer output;
        private readonly Timer positionTimer;

        /// <summary>
        /// Makes the output a player plays through. The default opens the sound card; where there
        /// is none, a stand-in output is set here (stubs/SoundCard).
        /// </summary>
        public static Func<WavePlayer, IWavePlayer> OutputFactory { get; set; } = CreateDeviceOutput;

        /// <summary>
        /// Reads the dictation in the stream, which the player keeps until it is disposed. A media
        /// type other than "audio/x-wav" or "audio/mpeg", or a WAV stream that is none, throws
        /// FormatException.
        /// </summary>
        public MediaPlayer(Stream stream, string mediaType, WavePlayer wavePlayer)
        {
            this.traceSource = new TraceSource(GetType().FullName);
            this.synchronizationContext = SynchronizationContext.Current;

            switch (mediaType?.ToUpperInvariant())
            {
                case "AUDIO/X-WAV":
                    this.reader = new WaveFileReader(stream);
                    // Dictation WAVs are often compressed (GSM, ADPCM, mu-law, ...); the codecs of
                    // Windows turn them into PCM.
                    if (this.reader.WaveFormat.Encoding != WaveFormatEncoding.Pcm && this.reader.WaveFormat.Encoding != WaveFormatEncoding.IeeeFloat)
                    {
                        this.reader = WaveFormatConversionStream.CreatePcmStream(this.reader);
                    }
                    break;

                case "AUDIO/MPEG":
                    this.reader = new Mp3FileReader(stream);
                    break;

                default:
                    throw new FormatException(string.Format("Unsupported media type '{0}'.", mediaType));
            }

            // The rate is changed by resampling, which moves the pitch with it; the pitch shifter
            // moves it back by the inverse factor, and leaves the samples alone at the normal rate.
            this.rateProvider = new PlaybackRateSampleProvider(this.reader);
            this.pitchProvider = new SmbPitchShiftingSampleProvider(this.rateProvider);
            this.volumeProvider = new VolumeSampleProvider(this.pitchProvider);

            this.output = OutputFactory(wavePlayer);
            this.output.PlaybackStopped += OnPlaybackStopped;
            this.output.Init(this.volumeProvider);
            this.positionTimer = new Timer(i => OnPropertyChanged(nameof(Position)));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public TimeSpan Duration
        {
            get { return this.reader.TotalTime; }
        }

        public TimeSpan Position
        {
            get
            {
                return this.rateProvider.Position;
            }
            set
            {
                this.rateProvider.Position = value;
                OnPropertyChanged(nameof(Position));
            }
        }

        /// <summary>
        /// From 0 (silent) to 1 (as recorded).
        /// </summary>
        public float Volume
        {
            get { return this.volumeProvider.Volume; }
            set { this.volumeProvider.Volume = value; }
        }

        /// <summary>
        /// 1 is the speed of the recording; the pitch stays as recorded at any rate.
        /// </summary>
        public double PlaybackRate
        {
            get
            {
                return this.rateProvider.Rate;
            }
            set
            {
                this.rateProvider.Rate = value;
                this.pitchProvider.PitchFactor = (float)(1.0 / value);
            }
        }

        public MediaPlayerState State
        {
            get
            {
                switch (this.output.PlaybackState)
                {
                    case PlaybackState.Playing:
                        return MediaPlayerState.Playing;
                    case PlaybackState.Paused:
                        return MediaPlayerState.Paused;
                    default:
                        return MediaPlayerState.Stopped;
                }
            }
        }

        public void Play()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(Play));
            try
            {
                this.output.Play();
                this.positionTimer.Change(PositionInterval, PositionInterval);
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
                this.output.Pause();
                this.positionTimer.Change(Timeout.Infinite, Timeout.Infinite);
                OnPropertyChanged(nameof(Position));
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Stops playing and goes back to the start.
        /// </summary>
        public void Stop()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(Stop));
            try
            {
                this.output.Stop();
                this.Position = TimeSpan.Zero;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void Dispose()
        {
            this.positionTimer.Dispose();
            this.output.PlaybackStopped -= OnPlaybackStopped;
            this.output.Dispose();
            this.reader.Dispose();
        }

        /// <summary>
        /// The output stops when it is told to, when the dictation ends, and when the device fails.
        /// </summary>
        private void OnPlaybackStopped(object sender, StoppedEventArgs e)
        {
            if (e.Exception != null)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Playback stopped: {0}", e.Exception);
            }

            this.positionTimer.Change(Timeout.Infinite, Timeout.Infinite);
            OnPropertyChanged(nameof(Position));
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler == null)
            {
                return;
            }

            var args = new PropertyChangedEventArgs(propertyName);
            if (this.synchronizationContext == null)
            {
                handler(this, args);
            }
            else
            {
                this.synchronizationContext.Post(i => handler(this, args), null);
            }
        }

        private static IWavePlayer CreateDeviceOutput(WavePlayer wavePlayer)
        {
            switch (wavePlayer)
            {
                case WavePlayer.WaveOut:
                    return new WaveOut();
                case WavePlayer.WASAPI:
                default:
                    // NAudio 3 keeps DirectSoundOut in NAudio.Dmo, which no registry here serves.
                    // DirectSound runs over WASAPI's shared mode on the Windows versions .NET
                    // supports, so that is what plays DirectSoundOut.
                    return new WasapiPlayerBuilder().WithSharedMode().Build();
            }
        }
    }
}
