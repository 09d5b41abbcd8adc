/*
 * Holds one pool row as independent nullable properties and raises PropertyChanged by name
 * whenever a setter stores a different value. TurnAroundTime is stored, not computed. Changing
 * DueDate does not recalculate it, so code that updates one must also update the other to keep
 * them consistent. The related client, author, document type and location objects are held by
 * reference, and only their replacement through a setter is reported.
 */
using System;
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// A row of the dictation pool. Client, author, location and document type are null when
    /// the database does not know them; TurnAroundTime is the time left until the due date
    /// (negative once it has passed), taken when the row is made.
    /// </summary>
    public class PoolItemViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// These reference other view models. Changes made inside those objects do not surface as
        /// events of this row, which subscribes to none of them.
        /// </summary>
        private ClientViewModel _Client;
        private AuthorViewModel _Author;
        private DocumentTypeViewModel _DocumentType;
        private LocationViewModel _Location;
        private DateTimeOffset? _DateDictationReceived;
        private TimeSpan? _Length;
        /// <summary>
        /// Null marks an absent value and is distinct from 0; going from null to 0 raises the
        /// event.
        /// </summary>
        private int? _Priority;
        private string _ReceiptCode;
        private int? _TranscriptionId;
        private DateTimeOffset? _DueDate;
        private TimeSpan? _TurnAroundTime;

        public ClientViewModel Client
        {
            get { return _Client; }
            set
            {
                if (_Client != value)
                {
                    _Client = value;
                    OnPropertyChanged(nameof(Client));
                }
            }
        }

        public AuthorViewModel Author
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

        public DocumentTypeViewModel DocumentType
        {
            get { return _DocumentType; }
            set
            {
                if (_DocumentType != value)
                {
                    _DocumentType = value;
                    OnPropertyChanged(nameof(DocumentType));
                }
            }
        }

        public LocationViewModel Location
        {
            get { return _Location; }
            set
            {
                if (_Location != value)
                {
                    _Location = value;
                    OnPropertyChanged(nameof(Location));
                }
            }
        }

        public DateTimeOffset? DateDictationReceived
        {
            get { return _DateDictationReceived; }
            set
            {
                // DateTimeOffset compares instants, so replacing a time with the same instant in
                // another offset raises nothing and keeps the old offset.
                if (_DateDictationReceived != value)
                {
                    _DateDictationReceived = value;
                    OnPropertyChanged(nameof(DateDictationReceived));
                }
            }
        }

        public TimeSpan? Length
        {
            get { return _Length; }
            set
            {
                // TimeSpan equality is by ticks. Setting 90 seconds over 1 minute 30 seconds
                // stores the same value and raises nothing.
                if (_Length != value)
                {
                    _Length = value;
                    OnPropertyChanged(nameof(Length));
                }
            }
        }

        public int? Priority
        {
            get { return _Priority; }
            set
            {
                if (_Priority != value)
                {
                    _Priority = value;
                    OnPropertyChanged(nameof(Priority));
                }
            }
        }

        public string ReceiptCode
        {
            get { return _ReceiptCode; }
            set
            {
                if (_ReceiptCode != value)
                {
                    _ReceiptCode = value;
                    OnPropertyChanged(nameof(ReceiptCode));
                }
            }
        }

        public int? TranscriptionId
        {
            get { return _TranscriptionId; }
            set
            {
                if (_TranscriptionId != value)
                {
                    _TranscriptionId = value;
                    OnPropertyChanged(nameof(TranscriptionId));
                }
            }
        }

        public DateTimeOffset? DueDate
        {
            get { return _DueDate; }
            set
            {
                if (_DueDate != value)
                {
                    _DueDate = value;
                    OnPropertyChanged(nameof(DueDate));
                }
            }
        }

        public TimeSpan? TurnAroundTime
        {
            get { return _TurnAroundTime; }
            set
            {
                // There is no range check here: negative and zero spans are stored as given, and
                // only a span with different ticks raises the event.
                if (_TurnAroundTime != value)
                {
                    _TurnAroundTime = value;
                    OnPropertyChanged(nameof(TurnAroundTime));
                }
            }
        }

        /// <summary>
        /// Raised once per changed property, on the thread that ran the setter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // This takes a snapshot of the subscriber list, so the null check and the call see the
            // same delegate.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
