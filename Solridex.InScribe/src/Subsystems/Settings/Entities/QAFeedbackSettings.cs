/*
 * Window placement for QA feedback plus an obsolete last-viewed timestamp; the constructor leaves
 * that timestamp null and sets IsMaximized to false.
 */
using System;

namespace Solridex.InScribe.Subsystems.Settings.Entities {
	public class QAFeedbackSettings
		: IWindowState {

		public QAFeedbackSettings() {
			FeedbackLastViewed = default(DateTimeOffset?);
			IsMaximized = false;
		}

		public double? Left { get; set; }
		public double? Top { get; set; }
		public double? Height { get; set; }
		public double? Width { get; set; }
		public bool? IsMaximized { get; set; }
		/// <summary>
		/// Marked Obsolete so any remaining use raises a build warning, while the property stays
		/// readable and writable.
		/// </summary>
		[Obsolete("This is moved to settings level.")]
		public DateTimeOffset? FeedbackLastViewed { get; set; }
	}
}
