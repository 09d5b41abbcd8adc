/*
 * Holds the state of a dictionary word list screen: the words shown, the one selected, the add,
 * edit and remove commands, the changed flag in Result, a status line and the done flag. The
 * commands are assigned from outside, and no code here edits Words or sets Result; both change
 * only through their setters or through the collection itself. Each property raises
 * PropertyChanged only when its value changes.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Dictionary
{
    /// <summary>
    /// The words of a user dictionary, with the commands that add, edit and remove one. Result is
    /// true when the list was changed.
    /// </summary>
    public class WordListViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private ObservableCollection<string> _Words;
        private string _SelectedWord;
        private ICommand _AddWordCommand;
        private ICommand _EditWordCommand;
        private ICommand _RemoveWordCommand;
        private bool _Result;
        private string _StatusMessage;
        private bool _IsDone;

        public ObservableCollection<string> Words
        {
            get { return _Words; }
            set
            {
                // Reference comparison: replacing the collection raises Words, while adding or
                // removing a word in place raises only the collection's own CollectionChanged.
                if (_Words != value)
                {
                    _Words = value;
                    OnPropertyChanged(nameof(Words));
                }
            }
        }

        public string SelectedWord
        {
            get { return _SelectedWord; }
            set
            {
                // Strings compare by content, so if the list holds the same word twice, moving the
                // selection from one entry to the other raises nothing.
                if (_SelectedWord != value)
                {
                    _SelectedWord = value;
                    OnPropertyChanged(nameof(SelectedWord));
                }
            }
        }

        public ICommand AddWordCommand
        {
            get { return _AddWordCommand; }
            set
            {
                if (_AddWordCommand != value)
                {
                    _AddWordCommand = value;
                    OnPropertyChanged(nameof(AddWordCommand));
                }
            }
        }

        public ICommand EditWordCommand
        {
            get { return _EditWordCommand; }
            set
            {
                if (_EditWordCommand != value)
                {
                    _EditWordCommand = value;
                    OnPropertyChanged(nameof(EditWordCommand));
                }
            }
        }

        public ICommand RemoveWordCommand
        {
            get { return _RemoveWordCommand; }
            set
            {
                if (_RemoveWordCommand != value)
                {
                    _RemoveWordCommand = value;
                    OnPropertyChanged(nameof(RemoveWordCommand));
                }
            }
        }

        public bool Result
        {
            get { return _Result; }
            set
            {
                // Starts false, so assigning false raises nothing; only the switch to true is
                // reported, and later assignments of true are ignored.
                if (_Result != value)
                {
                    _Result = value;
                    OnPropertyChanged(nameof(Result));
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
            // The handler is read into a local so an unsubscribe between the check and the call
            // cannot leave a null delegate.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
