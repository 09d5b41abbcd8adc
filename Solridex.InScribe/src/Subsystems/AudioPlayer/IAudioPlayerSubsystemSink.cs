/*
 * Receives asynchronous audio player notifications. The loaded callback reports whether media
 * controls can be used, along with a duration that may be null.
 */
using System;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.AudioPlayer {

    public interface IAudioPlayerSubsystemSink {
        Task AudioPlayerLoaded(bool canUseMediaControls, TimeSpan? duration);
        Task AudioPlayerLoadFailed();
        Task AudioPlayerAudioEmpty();
        Task AudioPlayerFormatInvalid();
        Task AudioPlayerUnloadedAsync();
        Task AudioPlayerPositionChangedAsync(TimeSpan position);
        Task AudioPlayerDurationChangedAsync(TimeSpan duration);
    }
}
