/*
 * Backs the dialog for entering one dictionary word: the text being typed, a status line for
 * feedback and the done flag, each raising PropertyChanged only when its value changes. Nothing
 * here validates the word or sets StatusMessage; both change only through their setters.
 */
using System.ComponentModel;

namespace Solridex.InScribe.Windows.Dictionary
{
    /// <summary>
    /// Asks for a word of a user dictionary, new or edited.
    /// </summary>
    public class EditWordViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private string _Word;
        private string _StatusMessage;
        private bool _IsDone;

        public string Word
        {
            get { return _Word; }
            set
            {
                // String comparison is ordinal and case-sensitive, so changing only the case, as
                // word to Word, counts as a change and raises.
                if (_Word != value)
                {
                    _Word = value;
                    OnPropertyChanged(nameof(Word));
                }
            }
        }

        public string StatusMessage
        {
            get { return _StatusMessage; }
            set
            {
                if (_StatusMessage != value)
                {
                    _StatusMessage = value;
                    OnPropertyChanged(nameof(StatusMessage));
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
            // Copying the delegate first means a handler removed after the null check cannot cause
            // a null call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
