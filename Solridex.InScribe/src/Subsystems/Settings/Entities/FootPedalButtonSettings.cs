/*
 * Locates one pedal button by a byte position and a bit mask.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities {
	public class FootPedalButtonSettings {
		public int? BytePosition { get; set; }
		public byte? BitMask { get; set; }
	}
}
