/*
 * Playback preferences with defaults set in the constructor: 5-second rewind and fast-forward
 * steps, a 2-second pause interval, rate and volume of 1.0, the InScribe audio player, automatic
 * wave player selection and a gray voice cursor.
 */
using System.Windows.Media;

namespace Solridex.InScribe.Subsystems.Settings.Entities {
	public class PlaybackSettings {
		public PlaybackSettings() {
			ContinuePlaybackAfterRewindOrForward = false;
			SeparatePlayAndPause = false;
			RememberVolumeAndRateByAuthor = false;
			RewindIntervalInSeconds = 5;
			FastForwardIntervalInSeconds = 5;
			PauseIntervalInSeconds = 2;
			Rate = 1.0m;
			Volume = 1.0m;
			AudioPlayerType = AudioPlayerTypes.InScribe;
			WavePlayerType = WavePlayerTypes.Automatic;
			AudioPlayerPath = null;
			// By default the voice cursor attaches on play and on a jump to an index, but not on
			// rewind or fast forward.
			AttachVoiceCursorOnPlay = true;
			AttachVoiceCursorOnRewindAndFastForward = false;
			AttachVoiceCursorOnJumpToIndex = true;
			VoiceCursorColor = Colors.Gray;
		}

		public bool? ContinuePlaybackAfterRewindOrForward { get; set; }
		public bool? SeparatePlayAndPause { get; set; }
		public bool? RememberVolumeAndRateByAuthor { get; set; }
		/// <summary>
		/// The rewind, fast-forward and pause intervals are whole seconds, held as nullable ints.
		/// </summary>
		public int? RewindIntervalInSeconds { get; set; }
		public int? FastForwardIntervalInSeconds { get; set; }
		public int? PauseIntervalInSeconds { get; set; }
		public decimal? Rate { get; set; }
		public decimal? Volume { get; set; }
		public AudioPlayerTypes? AudioPlayerType { get; set; }
		public string AudioPlayerPath { get; set; }
		public WavePlayerTypes? WavePlayerType { get; set; }

		public bool? AttachVoiceCursorOnPlay { get; set; }
		public bool? AttachVoiceCursorOnRewindAndFastForward { get; set; }
		public bool? AttachVoiceCursorOnJumpToIndex { get; set; }
		public Color? VoiceCursorColor { get; set; }
	}
}
