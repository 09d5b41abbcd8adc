/*
 * Holds the split-transcription prompt's state for data binding: ShouldContinue carries the user's
 * answer and IsDone marks the prompt as finished. Each setter raises PropertyChanged only when the
 * value really changes.
 */
using System.ComponentModel;

namespace Solridex.InScribe.Windows.SplitTranscription
{
    /// <summary>
    /// Asks whether the transcription should be split; ShouldContinue stays null until the user
    /// answers.
    /// </summary>
    public class SplitTranscriptionViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private bool? _ShouldContinue;
        private bool _IsDone;

        public bool? ShouldContinue
        {
            get { return _ShouldContinue; }
            set
            {
                // Comparing first means that assigning the same value again raises no second
                // notification.
                if (_ShouldContinue != value)
                {
                    _ShouldContinue = value;
                    OnPropertyChanged(nameof(ShouldContinue));
                }
            }
        }

        public bool IsDone
        {
            get { return _IsDone; }
            set
            {
                if (_IsDone != value)
                {
                    _IsDone = value;
                    OnPropertyChanged(nameof(IsDone));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot leave the call on null.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
