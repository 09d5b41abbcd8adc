using NAudio.Dsp;
using NAudio.Wave;
using System;

namespace Solridex.Audio
{
    /// <summary>
    /// Reads a dictation at a rate that may change while it plays: NAudio's WDL resampler takes the
    /// samples as if they ran at the rate times their own sample rate and gives them at their own,
    /// so 1.5 plays half again as fast (and half again as high, which MediaPlayer shifts back).
    /// Seeks go through here too, so that a read never runs while the position moves.
    /// </summary>
    internal class PlaybackRateSampleProvider : ISampleProvider
    {
        private readonly WaveStream reader;
        private readonly ISampleProvider source;
        private readonly WdlResampler resampler = new WdlResampler();
        private double rate = 1.0;

        public PlaybackRateSampleProvider(WaveStream reader)
        {
            this.reader = reader;
            this.source = reader.ToSampleProvider();

            // Linear interpolation, driven by the output, as NAudio's WdlResamplingSampleProvider
            // sets the resampler up.
            this.resampler.SetMode(true, 2, false, 64, 32);
            this.resampler.SetFilterParms(0.693f, 0.707f);
            this.resampler.SetFeedMode(false);
            this.resampler.SetRates(this.WaveFormat.SampleRate, this.WaveFormat.SampleRate);
        }

        public WaveFormat WaveFormat
        {
            get { return this.source.WaveFormat; }
        }

        public double Rate
        {
            get
            {
                return this.rate;
            }
            set
            {
                lock (this.reader)
                {
                    this.rate = value;
                    this.resampler.SetRates(this.WaveFormat.SampleRate * value, this.WaveFormat.SampleRate);
                }
            }
        }

        public TimeSpan Position
        {
            get
            {
                lock (this.reader)
                {
                    return this.reader.CurrentTime;
                }
            }
            set
            {
                lock (this.reader)
                {
                    this.reader.CurrentTime = value;
                    // Samples of the old position still held by the resampler would be heard
                    // after the seek.
                    this.resampler.Reset(0.0);
                }
            }
        }

        public int Read(Span<float> buffer)
        {
            lock (this.reader)
            {
                var channels = this.WaveFormat.Channels;
                var framesWanted = buffer.Length / channels;
                var framesNeeded = this.resampler.ResamplePrepare(framesWanted, channels, out Span<float> input);
                var framesRead = this.source.Read(input.Slice(0, framesNeeded * channels)) / channels;
                return this.resampler.ResampleOut(buffer, framesRead, framesWanted, channels) * channels;
            }
        }
    }
}
