/*
 * Holds four observable values for a notes entry. Each setter stores the new value and raises
 * PropertyChanged with that property's name only when the value differs from the current one, so
 * listeners are told about real changes only.
 */
using System;
using System.ComponentModel;

namespace Solridex.InScribe.Subsystems.Job
{
    public class MTNotesEntry : INotifyPropertyChanged
    {
        private Uri _TemplateId;
        public Uri TemplateId
        {
            get => _TemplateId;
            set
            {
                // Uri's != compares by value, so assigning an equal but separate Uri raises no
                // event.
                if (_TemplateId != value)
                {
                    _TemplateId = value;
                    OnPropertyChanged ("TemplateId");
                }
            }
        }

        private bool? _CanDismiss;
        public bool? CanDismiss
        {
            get => _CanDismiss;
            set
            {
                // Null to null counts as no change, but null to false does.
                if (_CanDismiss != value)
                {
                    _CanDismiss = value;
                    OnPropertyChanged("CanDismiss");
                }
            }
        }

        private DateTimeOffset? _LastMTNotesUpdate;
        public DateTimeOffset? LastMTNotesUpdate
        {
            get => _LastMTNotesUpdate;
            set
            {
                // DateTimeOffset equality compares the UTC instant, so the same moment with a
                // different offset keeps the old stored value and raises nothing.
                if (_LastMTNotesUpdate != value)
                {
                    _LastMTNotesUpdate = value;
                    OnPropertyChanged("LastMTNotesUpdate");
                }
            }
        }

        private string _MTNotes;
        public string MTNotes
        {
            get => _MTNotes;
            set
            {
                // String != compares contents, so reassigning identical text is ignored.
                if (_MTNotes != value)
                {
                    _MTNotes = value;
                    OnPropertyChanged("MTNotes");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Reading the delegate into a local once means the null check and the call see the
            // same handler list, even if subscribers change in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
