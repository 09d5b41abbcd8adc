/*
 * Holds twelve independent string slots, one per property F1 to F12, and raises PropertyChanged
 * with the property's name whenever a setter stores a different value. Every setter keeps the same
 * order: compare, store, then notify. A listener that reads the property inside its handler
 * therefore already sees the new value. Nothing ties the slots together, so the same string may
 * sit in several keys at once, and no value is checked against any list of ids here.
 */
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// The action id assigned to each of the function keys F1-F12 (null: none), as the options page
    /// edits them.
    /// </summary>
    public class FunctionKeyAssignmentsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Each backing field starts as null, the "no action" state, until a setter or an
        /// initializer stores a string.
        /// </summary>
        private string _F1;
        private string _F2;
        private string _F3;
        private string _F4;
        private string _F5;
        private string _F6;
        private string _F7;
        private string _F8;
        private string _F9;
        private string _F10;
        private string _F11;
        private string _F12;

        /// <summary>
        /// String != compares contents, not references, so assigning an equal string built
        /// elsewhere leaves the field alone and raises nothing. Assigning null over a value, or a
        /// value over null, counts as a change.
        /// </summary>
        public string F1
        {
            get { return _F1; }
            set
            {
                if (_F1 != value)
                {
                    _F1 = value;
                    OnPropertyChanged(nameof(F1));
                }
            }
        }

        public string F2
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

        public string F3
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

        public string F4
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

        public string F5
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

        public string F6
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

        public string F7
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

        public string F8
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

        public string F9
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

        public string F10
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

        public string F11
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

        public string F12
        {
            get { return _F12; }
            set
            {
                // Changing F12 alone fires one event named F12; the other eleven keys raise
                // nothing.
                if (_F12 != value)
                {
                    _F12 = value;
                    OnPropertyChanged(nameof(F12));
                }
            }
        }

        /// <summary>
        /// Raised synchronously on the setter's thread, once per actual change, carrying only the
        /// property name. Listeners read the new value back through the getter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local before the check. If a handler is removed on
            // another thread between the null check and the call, the copy still holds a delegate,
            // so nothing null gets invoked. Delegates are immutable, so the copy is a fixed
            // snapshot of the subscribers.
            var handler = PropertyChanged;
            if (handler != null)
            {
                // The sender is this instance, so one handler attached to several view models can
                // tell which one changed.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
