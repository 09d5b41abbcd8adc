/*
 * Holds one patient letter's Id and Name for binding, and raises PropertyChanged with the
 * property's name only when a setter receives a value different from the current one.
 */
using System;
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// A patient letter of the client. A list of them ends with an empty one (no Id) to pick
    /// none.
    /// </summary>
    public class PatientLetterViewModel : INotifyPropertyChanged
    {
        private Uri _Id;
        private string _Name;

        public Uri Id
        {
            get { return _Id; }
            set
            {
                // Uri's equality operator compares values, so assigning an equal Uri raises no
                // event.
                if (_Id != value)
                {
                    _Id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }
        }

        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name != value)
                {
                    _Name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local means a subscriber removed on another thread cannot
            // leave a null delegate between the check and the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
