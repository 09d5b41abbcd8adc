/*
 * A rating-tree node that carries feedback data: two Uri references, free text, an optional
 * TimeSpan and a marker string. Each setter compares the old and new values. Only when they differ
 * does it call the base class's protected OnPropertyChanged, so bindings to inherited members and
 * to these share one PropertyChanged event. Nothing here links CategoryId or RatingId to the
 * node's Parent or Items, so callers keep those consistent themselves.
 */
using System;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// Feedback the QA reviewer gave on the current job for a rating (RatingId): notes, the
    /// place in the dictation and the error marker in the text.
    /// </summary>
    public class QAFeedbackRatingViewModel : QARatingTreeViewModel
    {
        private Uri _CategoryId;
        private Uri _RatingId;
        private string _Notes;
        private TimeSpan? _DictationTime;
        private string _ErrorMarker;

        public Uri CategoryId
        {
            get { return _CategoryId; }
            set
            {
                // Uri's == operator compares addresses by value, so assigning a new Uri object for
                // the same address raises no notification.
                if (_CategoryId != value)
                {
                    _CategoryId = value;
                    OnPropertyChanged(nameof(CategoryId));
                }
            }
        }

        public Uri RatingId
        {
            get { return _RatingId; }
            set
            {
                if (_RatingId != value)
                {
                    _RatingId = value;
                    OnPropertyChanged(nameof(RatingId));
                }
            }
        }

        public string Notes
        {
            get { return _Notes; }
            set
            {
                // Strings compare by value, ordinal and case-sensitive; null and the empty string
                // differ, so switching between them notifies.
                if (_Notes != value)
                {
                    _Notes = value;
                    OnPropertyChanged(nameof(Notes));
                }
            }
        }

        public TimeSpan? DictationTime
        {
            get { return _DictationTime; }
            set
            {
                // This is a lifted comparison: null to TimeSpan.Zero counts as a change, while
                // 00:01:30 to 00:01:30 does not.
                if (_DictationTime != value)
                {
                    _DictationTime = value;
                    OnPropertyChanged(nameof(DictationTime));
                }
            }
        }

        public string ErrorMarker
        {
            get { return _ErrorMarker; }
            set
            {
                if (_ErrorMarker != value)
                {
                    _ErrorMarker = value;
                    OnPropertyChanged(nameof(ErrorMarker));
                }
            }
        }
    }
}
