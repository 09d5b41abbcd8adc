/*
 * Holds the yes-or-no answer of a confirmation prompt and whether the prompt has finished, and
 * raises PropertyChanged so bound views and any listener on IsDone learn of each change.
 */
using System.ComponentModel;

namespace Solridex.InScribe.Windows.CompleteTranscription
{
    /// <summary>
    /// Asks whether the completion of the transcription should go on.
    /// </summary>
    public class CompleteTranscriptionViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private bool _ContinueCompletion;
        private bool _IsDone;

        public bool ContinueCompletion
        {
            get { return _ContinueCompletion; }
            set
            {
                // Raises only on a real change, so setting the same value twice sends one
                // notification; both fields start false, so an early false raises nothing.
                if (_ContinueCompletion != value)
                {
                    _ContinueCompletion = value;
                    OnPropertyChanged(nameof(ContinueCompletion));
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
            // The delegate is copied to a local before the null check, so a handler removed
            // between the check and the call cannot make the call throw.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
