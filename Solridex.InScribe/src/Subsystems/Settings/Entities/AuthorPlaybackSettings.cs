/*
 * Pairs an author Uri with a playback rate and volume, both starting at 1.0; the author stays null
 * until assigned.
 */
using System;

namespace Solridex.InScribe.Subsystems.Settings.Entities {

	public class AuthorPlaybackSettings {

		public AuthorPlaybackSettings() {
			Rate = 1.0000m;
			Volume = 1.0m;
		}

		public Uri Author { get; set; }
		public decimal? Rate { get; set; }
		public decimal? Volume { get; set; }
	}
}
