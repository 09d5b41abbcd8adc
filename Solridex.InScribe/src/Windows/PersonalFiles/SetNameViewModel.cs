/*
 * Holds the state of a one-field naming dialog: the typed name, a status line for feedback, and
 * the IsDone flag from ICanBeDone that ends the dialog. Each setter compares with the stored value
 * first and raises PropertyChanged only on a real change, so assigning the same value twice
 * notifies once.
 */
using System.ComponentModel;

namespace Solridex.InScribe.Windows.PersonalFiles
{
    /// <summary>
    /// Asks for the name of a new backup set.
    /// </summary>
    public class SetNameViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private string _Name;
        private string _StatusMessage;
        private bool _IsDone;

        public string Name
        {
            get { return _Name; }
            set
            {
                // String inequality compares contents, so assigning a different string instance
                // with the same text raises nothing.
                if (_Name != value)
                {
                    _Name = value;
                    OnPropertyChanged(nameof(Name));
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
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot leave a null delegate to invoke.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
