/*
 * Six nullable auto-text options, all set to false in the constructor, so a new instance reports
 * false rather than null for each of them.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities {
	public class AutoTextSettings {

		/// <summary>
		/// The setters still accept null afterward, so readers should not assume a value is
		/// present.
		/// </summary>
		public AutoTextSettings() {
			AutomaticallyExpand = false;
			JumpToNextBracket = false;
			SetCursorToStart = false;
			ShowAutoTextInComments = false;
			UseAllAutoTextAsCannedComments = false;
			UseDoubleSpaceAfterSentence = false;	
		}

		public bool? AutomaticallyExpand { get; set; }
		public bool? JumpToNextBracket { get; set; }
		public bool? SetCursorToStart { get; set; }
		public bool? ShowAutoTextInComments { get; set; }
		public bool? UseAllAutoTextAsCannedComments { get; set; }
		public bool? UseDoubleSpaceAfterSentence { get; set; }
	}
}
