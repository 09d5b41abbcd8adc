/*
 * Holds six three-state auto-text options for binding, each backed by its own private nullable
 * field. Every setter compares the new value with the stored one. Only when they differ does it
 * store the value and then raise PropertyChanged with the property's name through
 * OnPropertyChanged, so a listener that reads the property back sees the new value. No value is
 * validated, and no member writes a field outside its own setter.
 */
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// The auto-text options of the user's settings, as the options page edits them.
    /// </summary>
    public class AutoTextSettingsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The fields start as null, and null is kept as a third state apart from true and false;
        /// no setter turns it into a default.
        /// </summary>
        private bool? _AutomaticallyExpand;
        private bool? _JumpToNextBracket;
        private bool? _SetCursorToStart;
        private bool? _ShowAutoTextInComments;
        private bool? _UseAllAutoTextAsCannedComments;
        private bool? _UseDoubleSpaceAfterSentence;

        public bool? AutomaticallyExpand
        {
            get { return _AutomaticallyExpand; }
            set
            {
                // Lifted comparison of bool?: going from null to false counts as a change and
                // raises the event, while setting null over null or true over true does nothing.
                if (_AutomaticallyExpand != value)
                {
                    _AutomaticallyExpand = value;
                    OnPropertyChanged(nameof(AutomaticallyExpand));
                }
            }
        }

        public bool? JumpToNextBracket
        {
            get { return _JumpToNextBracket; }
            set
            {
                if (_JumpToNextBracket != value)
                {
                    _JumpToNextBracket = value;
                    OnPropertyChanged(nameof(JumpToNextBracket));
                }
            }
        }

        public bool? SetCursorToStart
        {
            get { return _SetCursorToStart; }
            set
            {
                if (_SetCursorToStart != value)
                {
                    _SetCursorToStart = value;
                    OnPropertyChanged(nameof(SetCursorToStart));
                }
            }
        }

        public bool? ShowAutoTextInComments
        {
            get { return _ShowAutoTextInComments; }
            set
            {
                if (_ShowAutoTextInComments != value)
                {
                    _ShowAutoTextInComments = value;
                    OnPropertyChanged(nameof(ShowAutoTextInComments));
                }
            }
        }

        public bool? UseAllAutoTextAsCannedComments
        {
            get { return _UseAllAutoTextAsCannedComments; }
            set
            {
                if (_UseAllAutoTextAsCannedComments != value)
                {
                    _UseAllAutoTextAsCannedComments = value;
                    OnPropertyChanged(nameof(UseAllAutoTextAsCannedComments));
                }
            }
        }

        public bool? UseDoubleSpaceAfterSentence
        {
            get { return _UseDoubleSpaceAfterSentence; }
            set
            {
                if (_UseDoubleSpaceAfterSentence != value)
                {
                    _UseDoubleSpaceAfterSentence = value;
                    OnPropertyChanged(nameof(UseDoubleSpaceAfterSentence));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot leave a null to invoke; with no
            // subscribers the change is stored silently.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
