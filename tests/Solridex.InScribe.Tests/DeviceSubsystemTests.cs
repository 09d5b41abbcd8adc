using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FootPedalDevice;
using NAudio.Wave;
using SoundCard;
using Solridex.Audio;
using Solridex.FootPedals;
using Solridex.FootPedals.Platform;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.Job;
using Xunit;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// The device subsystems over their stand-ins: the dictation played on a stand-in sound card
    /// output (stubs/SoundCard), the pedals plugged into the stand-in HID class
    /// (stubs/FootPedalDevice). The HID class is static, so these run in one collection with
    /// FootPedalTests.
    /// </summary>
    [Collection("Foot pedals")]
    public class DeviceSubsystemTests : IDisposable
    {
        private const string WAV = "audio/x-wav";
        private static readonly CancellationToken none = CancellationToken.None;

        private readonly JobSubsystem jobs = new JobSubsystem();
        private readonly AudioPlayerSubsystem player = new AudioPlayerSubsystem();
        private readonly StandInHID hid = new StandInHID();
        private readonly FootPedalSubsystem pedals = new FootPedalSubsystem();
        private readonly Sink sink = new Sink();
        private StandInPedal pedal;

        public DeviceSubsystemTests()
        {
            MediaPlayer.OutputFactory = wavePlayer => new StandInWaveOut();
            // As Initialize joins it; Initialize's other half, the settings, holds WPF types.
            this.jobs.AddListener(this.player);
            this.player.AddListener(this.sink);
            HID.DeviceSource = this.hid;
            this.pedals.AddListener(this.sink);
        }

        public void Dispose()
        {
            if (this.pedal != null)
            {
                // Unplugging ends the device's reader.
                this.hid.Unplug(this.pedal);
                this.pedals.Initialize();
            }
        }

        [Fact]
        public async Task ActivatedDictationPlaysHoldsOnPauseAndReturnsToTheStartOnStop()
        {
            await ActivateAsync(new Job { DictationMediaType = WAV }, Wav(3), null);
            Assert.Equal(new[] { "Loaded True 00:00:03" }, this.sink.Events);
            Assert.True(this.player.CanUseMediaControls);

            this.player.Play();
            await Task.Delay(300);
            Assert.Equal(MediaPlayerState.Playing, this.player.GetPlaybackState());
            Assert.True(this.player.Position > TimeSpan.Zero);

            this.player.Pause();
            var paused = this.player.Position;
            await Task.Delay(200);
            Assert.Equal(paused, this.player.Position);
            Assert.Equal(MediaPlayerState.Paused, this.player.GetPlaybackState());

            this.player.Stop();
            Assert.Equal(TimeSpan.Zero, this.player.Position);
            Assert.Equal(MediaPlayerState.Stopped, this.player.GetPlaybackState());
        }

        [Fact]
        public async Task ActivationLoadsTheCorrectionDictationWhileCorrectionPlaybackIsOnAndDeactivationUnloads()
        {
            this.player.IsCorrectionPlayback = true;
            await ActivateAsync(new Job { DictationMediaType = WAV, CorrectionDictationMediaType = WAV }, Wav(3), Wav(2));
            await this.jobs.DeactivateJobAsync(none);

            Assert.Equal(new[] { "Loaded True 00:00:02", "Unloaded" }, this.sink.Events);
            Assert.False(this.player.CanUseMediaControls);
        }

        [Fact]
        public async Task AJobWithoutAudioIsEmptyAndOneWhoseWavIsNoneHasAnInvalidFormat()
        {
            await ActivateAsync(new Job { DictationMediaType = WAV }, null, null);
            await ActivateAsync(new Job { DictationMediaType = WAV }, new MemoryStream(new byte[] { 1, 2, 3, 4 }), null);

            Assert.Equal(new[] { "AudioEmpty", "FormatInvalid" }, this.sink.Events);
            Assert.False(this.player.CanUseMediaControls);
        }

        [Fact]
        public void ConfiguredPedalPluggedInAndPressedReachesTheSinkAsConnectedAndPressedPlay()
        {
            // The device readers are async void and run until the pedal is unplugged; outside
            // xunit's context nothing waits for them.
            SynchronizationContext.SetSynchronizationContext(null);
            this.pedal = this.hid.Plug(0x0B33, "P1");
            this.pedals.Initialize();
            var device = Assert.Single(this.sink.Devices);
            this.pedals.SetFootPedalConfiguration(device, new DeviceConfiguration
            {
                Play = new DeviceConfigurationItem(1, 0x01),
                Rewind = new DeviceConfigurationItem(1, 0x02),
                FastForward = new DeviceConfigurationItem(1, 0x04)
            });

            // Reports are cleared while the device starts, so the press is sent until one gets through.
            var tries = 0;
            do
            {
                this.pedal.Send(0x01);
            }
            while (!this.sink.WaitFor("Pressed Play", 250) && ++tries < 40);

            this.pedal.Send(0x00);
            Assert.True(this.sink.WaitFor("Released Play"));
            Assert.Equal(new[] { "Connected 0B33:0001:P1", "ConfigurationChanged", "Pressed Play", "Released Play" }, this.sink.Events);
        }

        [Fact]
        public async Task AskingToConfigureFindsNoPedalThenLearnsThePedalPluggedIn()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            Assert.Equal(ConfigureFootPedalResults.NoFootPedal, await this.pedals.AskUserToConfigurePedalAsync(this.sink, none));

            this.pedal = this.hid.Plug(0x0B33, "P2");
            this.pedals.Initialize();
            var asking = this.pedals.AskUserToConfigurePedalAsync(this.sink, none);
            Assert.True(this.sink.WaitFor("ButtonStarted Play"));
            // The play button pressed again for rewind is refused, and rewind asked for again.
            this.pedal.Send(0x01, 0x00, 0x01, 0x00, 0x02, 0x00, 0x04, 0x00);

            Assert.Equal(ConfigureFootPedalResults.Configured, await asking);
            Assert.Contains("ButtonUsed Rewind", this.sink.Events);
            var configuration = this.sink.Devices.Single().Configuration;
            Assert.Equal(new byte[] { 0x01, 0x02, 0x04 }, new[] { configuration.Play.BitMask, configuration.Rewind.BitMask, configuration.FastForward.BitMask });
        }

        /// <summary>
        /// Adds the job and activates it with the dictation and correction dictation given.
        /// </summary>
        private async Task ActivateAsync(Job job, Stream dictation, Stream correctionDictation)
        {
            if (dictation != null)
            {
                await job.LoadDictationAsync(dictation);
            }

            if (correctionDictation != null)
            {
                await job.LoadCorrectionDictationAsync(correctionDictation);
            }

            await this.jobs.AddJobAsync(job, none);
            await this.jobs.ActivateJobAsync(job, none);
        }

        /// <summary>
        /// Silence of the given length, 8 kHz 16-bit mono, as dictation is recorded.
        /// </summary>
        private static Stream Wav(int seconds)
        {
            var format = new WaveFormat(8000, 16, 1);
            var wav = new MemoryStream();
            using (var writer = new WaveFileWriter(wav, format))
            {
                writer.Write(new byte[format.AverageBytesPerSecond * seconds], 0, format.AverageBytesPerSecond * seconds);
            }

            return new MemoryStream(wav.ToArray());
        }

        /// <summary>
        /// FootPedalTests' recording sink, which the subsystem's pedal calls fit, told of the
        /// player too.
        /// </summary>
        private class Sink : FootPedalTests.Sink, IAudioPlayerSubsystemSink, IFootPedalSubsystemSink
        {
            public Task AudioPlayerLoaded(bool canUseMediaControls, TimeSpan? duration) => this.Record("Loaded " + canUseMediaControls + " " + duration);
            public Task AudioPlayerLoadFailed() => this.Record("LoadFailed");
            public Task AudioPlayerAudioEmpty() => this.Record("AudioEmpty");
            public Task AudioPlayerFormatInvalid() => this.Record("FormatInvalid");
            public Task AudioPlayerUnloadedAsync() => this.Record("Unloaded");
            // Positions arrive while playing, as many as time allows.
            public Task AudioPlayerPositionChangedAsync(TimeSpan position) => Task.CompletedTask;
            public Task AudioPlayerDurationChangedAsync(TimeSpan duration) => this.Record("DurationChanged");

            private Task Record(string line)
            {
                this.Add(line);
                return Task.CompletedTask;
            }
        }
    }
}
