/*
 * Filter and view options for prior transcriptions plus window placement; the constructor sets the
 * four filter flags and IsMaximized to false.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities {
	public class PriorTranscriptionsSettings
		: IWindowState {

		public PriorTranscriptionsSettings() {
			ByPatient = false;
			ByAuthor = false;
			ByDocumentType = false;
			ViewWithTemplate = false;
			IsMaximized = false;
		}

		public bool? ByPatient { get; set; }
		public bool? ByAuthor { get; set; }
		public bool? ByDocumentType { get; set; }
		public bool? ViewWithTemplate { get; set; }
		/// <summary>
		/// The constructor does not set ViewInNewWindow, so unlike the other flags it starts null.
		/// </summary>
		public bool? ViewInNewWindow { get; set; }

		public double? Left { get; set; }
		public double? Top { get; set; }
		public double? Height { get; set; }
		public double? Width { get; set; }
		public bool? IsMaximized { get; set; }
	}
}
