/*
 * Player states that MediaPlayer.State maps the output's playback state onto.
 */
namespace Solridex.Audio
{
    public enum MediaPlayerState
    {
        Stopped,
        Playing,
        Paused
    }
}
