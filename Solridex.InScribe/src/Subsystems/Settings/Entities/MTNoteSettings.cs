/*
 * Tracks a note's Uri, its last update time and a hidden flag.
 */
using System;

namespace Solridex.InScribe.Subsystems.Settings.Entities {
	public class MTNoteSettings {
		public Uri Id { get; set; }
		public DateTimeOffset? LastUpdate { get; set; }
		public bool? IsHidden { get; set; }
	}
}
