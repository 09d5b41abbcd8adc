/*
 * Holds two nullable switches and raises PropertyChanged by name when a setter stores a different
 * value.
 */
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// The problem list options of the user's settings.
    /// </summary>
    public class ProblemListSettingsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Null is a third state, distinct from false, and moving from null to either value raises
        /// the event.
        /// </summary>
        private bool? _AutomaticallyInvalidate;
        private bool? _AutomaticallySpellCheck;

        public bool? AutomaticallyInvalidate
        {
            get { return _AutomaticallyInvalidate; }
            set
            {
                if (_AutomaticallyInvalidate != value)
                {
                    _AutomaticallyInvalidate = value;
                    OnPropertyChanged(nameof(AutomaticallyInvalidate));
                }
            }
        }

        public bool? AutomaticallySpellCheck
        {
            get { return _AutomaticallySpellCheck; }
            set
            {
                // The two switches are independent, so setting one never changes or notifies the
                // other.
                if (_AutomaticallySpellCheck != value)
                {
                    _AutomaticallySpellCheck = value;
                    OnPropertyChanged(nameof(AutomaticallySpellCheck));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Handlers run synchronously on the setter's thread, after the field already holds the new
        /// value.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
