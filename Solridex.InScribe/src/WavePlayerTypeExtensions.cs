/*
 * Maps the WavePlayerTypes setting to the Audio library's WavePlayer. WaveOut and WASAPI map by
 * name, and every other value falls back to DirectSoundOut.
 */
namespace Solridex.InScribe
{
    public static class WavePlayerTypeExtensions
    {
        public static Audio.WavePlayer ToSolridexAudioWavePlayer(this WavePlayerTypes wavePlayerType)
        {
            switch (wavePlayerType)
            {
                case WavePlayerTypes.WaveOut:
                    return Audio.WavePlayer.WaveOut;
                case WavePlayerTypes.WASAPI:
                    return Audio.WavePlayer.WASAPI;
                default:
                    return Audio.WavePlayer.DirectSoundOut;
            }
        }
    }
}
