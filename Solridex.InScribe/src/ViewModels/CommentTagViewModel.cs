/*
 * Exposes a comment tag's identifier, name and colour as bindable properties that raise
 * PropertyChanged only when a new value differs from the stored one. The Id uses Uri equality,
 * while Name and Color use ordinal string equality.
 */
using System;
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// A comment tag of the client that a transcription can carry, with the colour it shows in.
    /// </summary>
    public class CommentTagViewModel : INotifyPropertyChanged
    {
        private Uri _Id;
        private string _Name;
        /// <summary>
        /// The colour is kept as text exactly as given. Nothing parses or checks it, and values
        /// that differ only in letter case count as a change.
        /// </summary>
        private string _Color;

        public Uri Id
        {
            get { return _Id; }
            set
            {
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

        public string Color
        {
            get { return _Color; }
            set
            {
                if (_Color != value)
                {
                    _Color = value;
                    OnPropertyChanged(nameof(Color));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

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
