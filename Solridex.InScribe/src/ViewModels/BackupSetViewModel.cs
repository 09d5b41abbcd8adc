/*
 * Pairs a backup set's display name with its file path as bindable properties, raising
 * PropertyChanged only when a value really changes. Neither value is checked; an empty or null
 * path is stored as given.
 */
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// A saved backup set of the user's personal files: its name and the file that holds it.
    /// </summary>
    public class BackupSetViewModel : INotifyPropertyChanged
    {
        private string _Name;
        private string _FilePath;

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

        public string FilePath
        {
            get { return _FilePath; }
            set
            {
                // The path compares as an ordinal string, so a path that differs only in letter
                // case or in slash direction counts as a change, even if it names the same file.
                if (_FilePath != value)
                {
                    _FilePath = value;
                    OnPropertyChanged(nameof(FilePath));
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
