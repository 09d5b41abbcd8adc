/*
 * Pairs a transcriptionist Uri with the time feedback was last viewed, which starts null until a
 * time is set.
 */
using System;

namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    public class TranscriptionistFeedbackView
    {
        public TranscriptionistFeedbackView()
        {
            this.FeedbackLastViewed = null;
        }

        public Uri Transcriptionist { get; set; }
        public Nullable<DateTimeOffset> FeedbackLastViewed { get; set; }
    }
}
