/*
 * Describes one server entry for binding: a string Id, a display Name, a Uri Address and the
 * optional time of the last connection. Setters raise PropertyChanged only on change. Id is a
 * field separate from Address and nothing here derives one from the other, so a caller that
 * changes Address must update Id itself.
 */
using System;
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// A server the user has logged in to. Id is its address made safe as a key; the saved
    /// credentials name their server by it.
    /// </summary>
    public class ServerViewModel : INotifyPropertyChanged
    {
        private string _Id;
        private string _Name;
        private Uri _Address;
        private DateTimeOffset? _LastConnection;

        public string Id
        {
            get { return _Id; }
            set
            {
                // Ordinal string comparison: Ids differing only in letter case count as different
                // and notify.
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

        public Uri Address
        {
            get { return _Address; }
            set
            {
                // Uri == compares by value, so reassigning an equal address raises nothing.
                if (_Address != value)
                {
                    _Address = value;
                    OnPropertyChanged(nameof(Address));
                }
            }
        }

        public DateTimeOffset? LastConnection
        {
            get { return _LastConnection; }
            set
            {
                // DateTimeOffset equality compares the instant, so 10:00+02:00 and 08:00+00:00 are
                // equal. Switching between them raises no event and keeps the old offset in the
                // field.
                if (_LastConnection != value)
                {
                    _LastConnection = value;
                    OnPropertyChanged(nameof(LastConnection));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The local copy means a concurrent unsubscribe cannot null the delegate between the
            // check and the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
