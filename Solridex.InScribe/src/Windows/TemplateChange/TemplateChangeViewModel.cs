/*
 * Holds the state of the template-change prompt for data binding: four command slots and a Result
 * for the caller to read. The class creates no commands itself, so each slot stays null until code
 * outside assigns it. Every setter compares with the stored value and notifies only on a real
 * change.
 */
using System.ComponentModel;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.TemplateChange
{
    /// <summary>
    /// Asks what to do with the transcription when the template changes: overwrite it, insert
    /// the template, keep it, or cancel. Result stays None until one of the commands sets it.
    /// </summary>
    public class TemplateChangeViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts at the enum's default value, since no constructor assigns it.
        /// </summary>
        private TemplateChangeAction _Result;
        /// <summary>
        /// A button bound to a command that is still null has nothing to run.
        /// </summary>
        private ICommand _Overwrite;
        private ICommand _Insert;
        private ICommand _Keep;
        private ICommand _Cancel;

        public TemplateChangeAction Result
        {
            get { return _Result; }
            set
            {
                // Enum values compare by value, so setting the same action twice raises one
                // notification.
                if (_Result != value)
                {
                    _Result = value;
                    OnPropertyChanged(nameof(Result));
                }
            }
        }

        public ICommand Overwrite
        {
            get { return _Overwrite; }
            set
            {
                // Interface != compares references, so a new command object with identical
                // behaviour still counts as a change and notifies.
                if (_Overwrite != value)
                {
                    _Overwrite = value;
                    OnPropertyChanged(nameof(Overwrite));
                }
            }
        }

        public ICommand Insert
        {
            get { return _Insert; }
            set
            {
                if (_Insert != value)
                {
                    _Insert = value;
                    OnPropertyChanged(nameof(Insert));
                }
            }
        }

        public ICommand Keep
        {
            get { return _Keep; }
            set
            {
                if (_Keep != value)
                {
                    _Keep = value;
                    OnPropertyChanged(nameof(Keep));
                }
            }
        }

        public ICommand Cancel
        {
            get { return _Cancel; }
            set
            {
                if (_Cancel != value)
                {
                    _Cancel = value;
                    OnPropertyChanged(nameof(Cancel));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The local copy keeps the delegate from turning null between the check and the invoke
            // if a handler is removed meanwhile.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
