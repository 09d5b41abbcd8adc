/*
 * Holds one action view model per function key, F1 through F12, and raises PropertyChanged with
 * the key's property name whenever a key's action is replaced. Every key follows the same pattern:
 * a backing field, a setter that does nothing when the new value equals the old one under !=, and
 * the shared OnPropertyChanged helper. All keys start null; nothing in this class fills them, so
 * whoever resolves the assignments must set each property.
 */
using System.ComponentModel;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The action each function key runs (ActionSubsystem.GetAction of the user's assignment;
    /// the unassigned action where there is none).
    /// </summary>
    public class FunctionKeysViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for F1 to F12. Inside the class they are written only through the
        /// property setters, so each change is announced.
        /// </summary>
        private ActionViewModel _F1;
        private ActionViewModel _F2;
        private ActionViewModel _F3;
        private ActionViewModel _F4;
        private ActionViewModel _F5;
        private ActionViewModel _F6;
        private ActionViewModel _F7;
        private ActionViewModel _F8;
        private ActionViewModel _F9;
        private ActionViewModel _F10;
        private ActionViewModel _F11;
        private ActionViewModel _F12;

        public ActionViewModel F1
        {
            get { return _F1; }
            set
            {
                // Skipping an unchanged value keeps bindings and handlers from running again when
                // the same action is assigned a second time.
                if (_F1 != value)
                {
                    _F1 = value;
                    // nameof keeps the raised name in step with the property if the property is
                    // renamed.
                    OnPropertyChanged(nameof(F1));
                }
            }
        }

        public ActionViewModel F2
        {
            get { return _F2; }
            set
            {
                if (_F2 != value)
                {
                    _F2 = value;
                    OnPropertyChanged(nameof(F2));
                }
            }
        }

        public ActionViewModel F3
        {
            get { return _F3; }
            set
            {
                if (_F3 != value)
                {
                    _F3 = value;
                    OnPropertyChanged(nameof(F3));
                }
            }
        }

        public ActionViewModel F4
        {
            get { return _F4; }
            set
            {
                if (_F4 != value)
                {
                    _F4 = value;
                    OnPropertyChanged(nameof(F4));
                }
            }
        }

        public ActionViewModel F5
        {
            get { return _F5; }
            set
            {
                if (_F5 != value)
                {
                    _F5 = value;
                    OnPropertyChanged(nameof(F5));
                }
            }
        }

        public ActionViewModel F6
        {
            get { return _F6; }
            set
            {
                if (_F6 != value)
                {
                    _F6 = value;
                    OnPropertyChanged(nameof(F6));
                }
            }
        }

        public ActionViewModel F7
        {
            get { return _F7; }
            set
            {
                if (_F7 != value)
                {
                    _F7 = value;
                    OnPropertyChanged(nameof(F7));
                }
            }
        }

        public ActionViewModel F8
        {
            get { return _F8; }
            set
            {
                if (_F8 != value)
                {
                    _F8 = value;
                    OnPropertyChanged(nameof(F8));
                }
            }
        }

        public ActionViewModel F9
        {
            get { return _F9; }
            set
            {
                if (_F9 != value)
                {
                    _F9 = value;
                    OnPropertyChanged(nameof(F9));
                }
            }
        }

        public ActionViewModel F10
        {
            get { return _F10; }
            set
            {
                if (_F10 != value)
                {
                    _F10 = value;
                    OnPropertyChanged(nameof(F10));
                }
            }
        }

        public ActionViewModel F11
        {
            get { return _F11; }
            set
            {
                if (_F11 != value)
                {
                    _F11 = value;
                    OnPropertyChanged(nameof(F11));
                }
            }
        }

        public ActionViewModel F12
        {
            get { return _F12; }
            set
            {
                if (_F12 != value)
                {
                    _F12 = value;
                    OnPropertyChanged(nameof(F12));
                }
            }
        }

        /// <summary>
        /// Raised with the name of the key whose action changed; listeners read the new value from
        /// that property.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local before the null check. A handler removed between
            // the check and the call therefore cannot leave a null to invoke.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
