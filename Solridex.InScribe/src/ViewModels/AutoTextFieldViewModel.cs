/*
 * Holds one named auto-text field with its current value and a description, as strings a view can
 * bind to and edit. Each setter raises PropertyChanged only when the new text differs by content.
 * The value is stored as given, so keeping Value current when its source changes is up to whoever
 * sets it.
 */
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// A field an auto-text script can insert: its name, the value it stands for now and a
    /// description.
    /// </summary>
    public class AutoTextFieldViewModel : INotifyPropertyChanged
    {
        private string _Name;
        private string _Value;
        private string _Description;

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

        public string Value
        {
            get { return _Value; }
            set
            {
                if (_Value != value)
                {
                    _Value = value;
                    OnPropertyChanged(nameof(Value));
                }
            }
        }

        public string Description
        {
            get { return _Description; }
            set
            {
                if (_Description != value)
                {
                    _Description = value;
                    OnPropertyChanged(nameof(Description));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Private, with a local copy of the delegate, so a subscriber that drops off between the
        /// null check and the call cannot cause a null dereference.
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
