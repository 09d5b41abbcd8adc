/*
 * Controls which prompts appear; the constructor turns every boolean prompt off, sets QA marking
 * to QAPromptBehavior.Always and uses a 5-second playing threshold.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities {
	public class PromptSettings {
		public PromptSettings() {
			MarkForQA = QAPromptBehavior.Always;
			// A separate switch for QA marking when comments or comment tags are present, off by
			// default.
			MarkForQAForCommentsOrCommentTags = false;
			UnselectedJobRemovedFromPool = false;
			ShowShutdownConfirmation = false;
			HighPriorityJobRecieved = false;
			QueueIsEmptyAndNewWorkExists = false;
			AuthorFieldChanged = false;
			AppointmentDateAfterDictationDate = false;
			DictationNotFinishedPlaying = false;
			// The threshold in seconds that goes with DictationNotFinishedPlaying.
			DictationNotFinishedPlayingTimeInSeconds = 5;
		}

		public QAPromptBehavior? MarkForQA { get; set; }
		public bool? MarkForQAForCommentsOrCommentTags { get; set; }
		public bool? UnselectedJobRemovedFromPool { get; set; }
		public bool? ShowShutdownConfirmation { get; set; }
		public bool? HighPriorityJobRecieved { get; set; }
		public bool? QueueIsEmptyAndNewWorkExists { get; set; }
		public bool? AuthorFieldChanged { get; set; }
		public bool? AppointmentDateAfterDictationDate { get; set; }
		public bool? DictationNotFinishedPlaying { get; set; }
		public int? DictationNotFinishedPlayingTimeInSeconds { get; set; }
	}
}
