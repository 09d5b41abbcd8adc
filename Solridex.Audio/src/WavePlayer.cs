namespace Solridex.Audio
{
    /// <summary>
    /// The sound card outputs a MediaPlayer can play through.
    /// </summary>
    public enum WavePlayer
    {
        DirectSoundOut,
        WaveOut,
        WASAPI
    }
}
