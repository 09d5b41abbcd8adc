/*
 * An identifier plus button mappings for play, rewind and fast forward, each initially null.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities {
	public class FootPedalSettings {
		public string Id { get; set; }
		public FootPedalButtonSettings Play { get; set; }
		public FootPedalButtonSettings Rewind { get; set; }
		public FootPedalButtonSettings FastForward { get; set; }
	}
}
