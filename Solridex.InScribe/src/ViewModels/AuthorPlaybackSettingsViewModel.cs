/*
 * Keeps one author's playback rate and volume, keyed by the author's Uri, and raises
 * PropertyChanged when a value changes. Nothing here limits the two decimals, and a new instance
 * holds 0 for both.
 */
using System;
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// The playback rate and volume the user keeps for one author. Both are plain values here:
    /// the factory shows an unset one as 1.0.
    /// </summary>
    public class AuthorPlaybackSettingsViewModel : INotifyPropertyChanged
    {
        private Uri _Author;
        private decimal _Rate;
        private decimal _Volume;

        /// <summary>
        /// Compared with Uri's equality operator, so an equal Uri in a new instance is not stored
        /// again.
        /// </summary>
        public Uri Author
        {
            get { return _Author; }
            set
            {
                if (_Author != value)
                {
                    _Author = value;
                    OnPropertyChanged(nameof(Author));
                }
            }
        }

        /// <summary>
        /// Decimals compare by numeric value, not by scale: with 1.0 stored, assigning 1.00 counts
        /// as no change, so 1.0 is kept and nothing is raised.
        /// </summary>
        public decimal Rate
        {
            get { return _Rate; }
            set
            {
                if (_Rate != value)
                {
                    _Rate = value;
                    OnPropertyChanged(nameof(Rate));
                }
            }
        }

        public decimal Volume
        {
            get { return _Volume; }
            set
            {
                if (_Volume != value)
                {
                    _Volume = value;
                    OnPropertyChanged(nameof(Volume));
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
