/*
 * Holds one nullable setting per prompt: mostly on/off flags, plus an enum choice for the QA
 * prompt and a count of seconds. Each raises PropertyChanged with the property's name whenever a
 * setter stores a different value. The flags are independent of one another. Nothing links
 * DictationNotFinishedPlayingTimeInSeconds to DictationNotFinishedPlaying, so the number is kept
 * whether that prompt is on, off or null. No value is range-checked here.
 */
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// Which prompts the user wants to see, as the options page edits them.
    /// </summary>
    public class PromptSettingsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// This is a nullable enum, so null is a state of its own apart from any QAPromptBehavior
        /// member. An int cast to the enum is stored even if no member has that value.
        /// </summary>
        private QAPromptBehavior? _MarkForQA;
        private bool? _MarkForQAForCommentsOrCommentTags;
        private bool? _UnselectedJobRemovedFromPool;
        private bool? _ShowShutdownConfirmation;
        private bool? _HighPriorityJobRecieved;
        private bool? _QueueIsEmptyAndNewWorkExists;
        private bool? _AuthorFieldChanged;
        private bool? _AppointmentDateAfterDictationDate;
        private bool? _DictationNotFinishedPlaying;
        /// <summary>
        /// The count is in seconds, as an int?, and zero or negative numbers are accepted as given.
        /// </summary>
        private int? _DictationNotFinishedPlayingTimeInSeconds;

        public QAPromptBehavior? MarkForQA
        {
            get { return _MarkForQA; }
            set
            {
                // The lifted enum comparison works on underlying values, so null to any member
                // raises the event.
                if (_MarkForQA != value)
                {
                    _MarkForQA = value;
                    OnPropertyChanged(nameof(MarkForQA));
                }
            }
        }

        public bool? MarkForQAForCommentsOrCommentTags
        {
            get { return _MarkForQAForCommentsOrCommentTags; }
            set
            {
                // Independent of MarkForQA, so changing one never changes or notifies the other.
                if (_MarkForQAForCommentsOrCommentTags != value)
                {
                    _MarkForQAForCommentsOrCommentTags = value;
                    OnPropertyChanged(nameof(MarkForQAForCommentsOrCommentTags));
                }
            }
        }

        public bool? UnselectedJobRemovedFromPool
        {
            get { return _UnselectedJobRemovedFromPool; }
            set
            {
                if (_UnselectedJobRemovedFromPool != value)
                {
                    _UnselectedJobRemovedFromPool = value;
                    OnPropertyChanged(nameof(UnselectedJobRemovedFromPool));
                }
            }
        }

        public bool? ShowShutdownConfirmation
        {
            get { return _ShowShutdownConfirmation; }
            set
            {
                if (_ShowShutdownConfirmation != value)
                {
                    _ShowShutdownConfirmation = value;
                    OnPropertyChanged(nameof(ShowShutdownConfirmation));
                }
            }
        }

        public bool? HighPriorityJobRecieved
        {
            get { return _HighPriorityJobRecieved; }
            set
            {
                if (_HighPriorityJobRecieved != value)
                {
                    _HighPriorityJobRecieved = value;
                    OnPropertyChanged(nameof(HighPriorityJobRecieved));
                }
            }
        }

        public bool? QueueIsEmptyAndNewWorkExists
        {
            get { return _QueueIsEmptyAndNewWorkExists; }
            set
            {
                if (_QueueIsEmptyAndNewWorkExists != value)
                {
                    _QueueIsEmptyAndNewWorkExists = value;
                    OnPropertyChanged(nameof(QueueIsEmptyAndNewWorkExists));
                }
            }
        }

        public bool? AuthorFieldChanged
        {
            get { return _AuthorFieldChanged; }
            set
            {
                if (_AuthorFieldChanged != value)
                {
                    _AuthorFieldChanged = value;
                    OnPropertyChanged(nameof(AuthorFieldChanged));
                }
            }
        }

        public bool? AppointmentDateAfterDictationDate
        {
            get { return _AppointmentDateAfterDictationDate; }
            set
            {
                if (_AppointmentDateAfterDictationDate != value)
                {
                    _AppointmentDateAfterDictationDate = value;
                    OnPropertyChanged(nameof(AppointmentDateAfterDictationDate));
                }
            }
        }

        public bool? DictationNotFinishedPlaying
        {
            get { return _DictationNotFinishedPlaying; }
            set
            {
                if (_DictationNotFinishedPlaying != value)
                {
                    _DictationNotFinishedPlaying = value;
                    OnPropertyChanged(nameof(DictationNotFinishedPlaying));
                }
            }
        }

        public int? DictationNotFinishedPlayingTimeInSeconds
        {
            get { return _DictationNotFinishedPlayingTimeInSeconds; }
            set
            {
                // Lifted int comparison: null to 0 raises the event, 30 to 30 does not.
                if (_DictationNotFinishedPlayingTimeInSeconds != value)
                {
                    _DictationNotFinishedPlayingTimeInSeconds = value;
                    OnPropertyChanged(nameof(DictationNotFinishedPlayingTimeInSeconds));
                }
            }
        }

        /// <summary>
        /// Raised synchronously, once for each setter call that changed a value, carrying only the
        /// property name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The local copy guards against the last handler detaching between the null check and
            // the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
