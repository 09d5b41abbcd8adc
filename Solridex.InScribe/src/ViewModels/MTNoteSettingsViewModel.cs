/*
 * Keeps three nullable values for one template and raises PropertyChanged by name whenever a
 * setter stores a value that differs from the current one.
 */
using System;
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// Whether the user has hidden the MT notes of one template (Id), and the notes' update time
    /// they were hidden at.
    /// </summary>
    public class MTNoteSettingsViewModel : INotifyPropertyChanged
    {
        private Uri _Id;
        private DateTimeOffset? _LastUpdate;
        private bool? _IsHidden;

        public Uri Id
        {
            get { return _Id; }
            set
            {
                // Uri overloads ==, so two separately built Uri objects for the same address
                // compare equal and the event stays silent.
                if (_Id != value)
                {
                    _Id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }
        }

        public DateTimeOffset? LastUpdate
        {
            get { return _LastUpdate; }
            set
            {
                // DateTimeOffset equality compares the instant, not the offset. For example, 10:00
                // +02:00 replacing 08:00 +00:00 is no change, so the old offset stays stored.
                if (_LastUpdate != value)
                {
                    _LastUpdate = value;
                    OnPropertyChanged(nameof(LastUpdate));
                }
            }
        }

        public bool? IsHidden
        {
            get { return _IsHidden; }
            set
            {
                // The lifted != treats null as its own state: null to false raises the event, null
                // to null does not.
                if (_IsHidden != value)
                {
                    _IsHidden = value;
                    OnPropertyChanged(nameof(IsHidden));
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
