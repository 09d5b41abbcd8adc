// Stands in for a sound card output where there is none (Linux, the tests): set
// Solridex.Audio.MediaPlayer.OutputFactory to make these. It reads the samples it is given at the
// pace of their format, as a card playing them would, and discards them.
using NAudio.Wave;
using System;
using System.Diagnostics;
using System.Threading;

namespace SoundCard
{
    public class StandInWaveOut : IWavePlayer
    {
        private static readonly TimeSpan Tick = TimeSpan.FromMilliseconds(10);

        /// <summary>
        /// Held while samples are read and while the state changes, so no read follows a pause or
        /// a stop.
        /// </summary>
        private readonly object gate = new object();

        private IWaveProvider source;
        private PlaybackState playbackState = PlaybackState.Stopped;
        private Timer timer;
        private Stopwatch playing;
        private long bytesRead;

        public event EventHandler<StoppedEventArgs> PlaybackStopped;

        public float Volume { get; set; } = 1.0f;

        public PlaybackState PlaybackState
        {
            get
            {
                lock (this.gate)
                {
                    return this.playbackState;
                }
            }
        }

        public WaveFormat OutputWaveFormat
        {
            get { return this.source.WaveFormat; }
        }

        public void Init(IWaveProvider waveProvider)
        {
            this.source = waveProvider;
        }

        public void Play()
        {
            lock (this.gate)
            {
                if (this.playbackState == PlaybackState.Playing)
                {
                    return;
                }

                this.playbackState = PlaybackState.Playing;
                this.playing = Stopwatch.StartNew();
                this.bytesRead = 0;
                this.timer = new Timer(i => ReadDueSamples(), null, Tick, Tick);
            }
        }

        public void Pause()
        {
            lock (this.gate)
            {
                Halt(PlaybackState.Paused);
            }
        }

        public void Stop()
        {
            lock (this.gate)
            {
                Halt(PlaybackState.Stopped);
            }

            PlaybackStopped?.Invoke(this, new StoppedEventArgs());
        }

        public void Dispose()
        {
            lock (this.gate)
            {
                Halt(PlaybackState.Stopped);
            }
        }

        /// <summary>
        /// Reads what a card would have played since Play, whole sample frames; the source running
        /// dry ends playback.
        /// </summary>
        private void ReadDueSamples()
        {
            lock (this.gate)
            {
                if (this.playbackState != PlaybackState.Playing)
                {
                    return;
                }

                var format = this.source.WaveFormat;
                var due = (long)(this.playing.Elapsed.TotalSeconds * format.AverageBytesPerSecond);
                var buffer = new byte[due - due % format.BlockAlign - this.bytesRead];
                if (buffer.Length == 0)
                {
                    return;
                }

                var read = this.source.Read(buffer);
                this.bytesRead += buffer.Length;
                if (read > 0)
                {
                    return;
                }

                Halt(PlaybackState.Stopped);
            }

            PlaybackStopped?.Invoke(this, new StoppedEventArgs());
        }

        private void Halt(PlaybackState playbackState)
        {
            this.playbackState = playbackState;
            this.timer?.Dispose();
            this.timer = null;
        }
    }
}
