/*
 * Root settings object holding the single InScribe user, configured foot pedals keyed by string
 * and feedback views keyed by Uri; all of them start null.
 */
using System;
using System.Collections.Generic;

namespace Solridex.InScribe.Subsystems.Settings.Entities {
	public class Settings {

		/// <summary>
		/// The obsolete per-user map remains alongside InScribeUser.
		/// </summary>
		[Obsolete("Per-user settings are no longer supported.")]
		public Dictionary<string, User> Users { get; set; }
		public User InScribeUser { get; set; }
		public Dictionary<string, FootPedalSettings> ConfiguredFootPedals { get; set; }
		public Dictionary<Uri, TranscriptionistFeedbackView> TranscriptionistFeedbackViews { get; set; }
	}
}
