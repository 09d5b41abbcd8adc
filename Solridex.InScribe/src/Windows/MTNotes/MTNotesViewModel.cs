/*
 * Holds the notes shown for one template, whether they may be dismissed, the user's hide choice,
 * the template's Uri, the time the notes last changed and the done flag. Each property raises
 * PropertyChanged only when its value changes. Nothing here links IsHidden to CanDismiss or to the
 * update time; each is set on its own.
 */
using System;
using System.ComponentModel;

namespace Solridex.InScribe.Windows.MTNotes
{
    /// <summary>
    /// The MT notes of a template (TemplateId) as of their last update. IsHidden is the user's
    /// choice not to see them again until they change, offered only when CanDismiss.
    /// </summary>
    public class MTNotesViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private string _Notes;
        private bool? _CanDismiss;
        private bool? _IsHidden;
        private Uri _TemplateId;
        private DateTimeOffset _LastMTNotesUpdate;
        private bool _IsDone;

        public string Notes
        {
            get { return _Notes; }
            set
            {
                if (_Notes != value)
                {
                    _Notes = value;
                    OnPropertyChanged(nameof(Notes));
                }
            }
        }

        /// <summary>
        /// CanDismiss and IsHidden are three-state and start null, so the first assignment of
        /// either true or false raises a change.
        /// </summary>
        public bool? CanDismiss
        {
            get { return _CanDismiss; }
            set
            {
                if (_CanDismiss != value)
                {
                    _CanDismiss = value;
                    OnPropertyChanged(nameof(CanDismiss));
                }
            }
        }

        public bool? IsHidden
        {
            get { return _IsHidden; }
            set
            {
                if (_IsHidden != value)
                {
                    _IsHidden = value;
                    OnPropertyChanged(nameof(IsHidden));
                }
            }
        }

        public Uri TemplateId
        {
            get { return _TemplateId; }
            set
            {
                // Uri defines its own equality operators, so a different Uri object for the same
                // address counts as equal and raises nothing.
                if (_TemplateId != value)
                {
                    _TemplateId = value;
                    OnPropertyChanged(nameof(TemplateId));
                }
            }
        }

        public DateTimeOffset LastMTNotesUpdate
        {
            get { return _LastMTNotesUpdate; }
            set
            {
                // DateTimeOffset equality compares the instant, not the offset: 10:00 +01:00
                // equals 09:00 +00:00, so assigning the second keeps the stored first value with
                // its +01:00 offset and raises nothing.
                if (_LastMTNotesUpdate != value)
                {
                    _LastMTNotesUpdate = value;
                    OnPropertyChanged(nameof(LastMTNotesUpdate));
                }
            }
        }

        public bool IsDone
        {
            get { return _IsDone; }
            set
            {
                if (_IsDone != value)
                {
                    _IsDone = value;
                    OnPropertyChanged(nameof(IsDone));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied first so a handler removed after the null check cannot cause
            // a null call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
