/*
 * Holds two tri-state options for the carbon-copy associate features and tells bound views when
 * either changes. Each setter stores the value and raises PropertyChanged with the property's name
 * only when it differs. Null, true and false are therefore three distinct states: going from null
 * to false raises the event, while assigning false again does not.
 */
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// The carbon-copy associate options: search at once for a new copy, and punctuate the
    /// greetings built from a found associate's name.
    /// </summary>
    public class AssociateSettingsViewModel : INotifyPropertyChanged
    {
        private bool? _AutoSearchOnNewCopy;
        private bool? _PunctuateGreeting;

        public bool? AutoSearchOnNewCopy
        {
            get { return _AutoSearchOnNewCopy; }
            set
            {
                if (_AutoSearchOnNewCopy != value)
                {
                    _AutoSearchOnNewCopy = value;
                    OnPropertyChanged(nameof(AutoSearchOnNewCopy));
                }
            }
        }

        public bool? PunctuateGreeting
        {
            get { return _PunctuateGreeting; }
            set
            {
                if (_PunctuateGreeting != value)
                {
                    _PunctuateGreeting = value;
                    OnPropertyChanged(nameof(PunctuateGreeting));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a subscriber removed on another thread between the
            // check and the call cannot turn the call into a null dereference.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
