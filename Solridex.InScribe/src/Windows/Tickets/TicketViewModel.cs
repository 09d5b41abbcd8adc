/*
 * Holds the support-ticket form's state for data binding. Email, Phone and Comments each notify
 * for themselves and then for IsCompletelySpecified. That property is computed on every read and
 * has no setter to announce changes, so anything bound to it refreshes as the user edits.
 * IsSending, StatusMessage and Result only store values and notify; code outside the class fills
 * them in.
 */
using System.ComponentModel;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Tickets
{
    /// <summary>
    /// A support ticket: the user's email, phone and comments, and the command that submits it.
    /// It is completely specified once all three are filled in. Result is true when it was
    /// sent.
    /// </summary>
    public class TicketViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private string _Email;
        private string _Phone;
        private string _Comments;
        /// <summary>
        /// A nullable bool has three states, and it starts as null, which differs from false.
        /// </summary>
        private bool? _IsSending;
        private ICommand _SubmitTicketCommand;
        /// <summary>
        /// Starts false, and nothing in this class sets it.
        /// </summary>
        private bool _Result;
        private string _StatusMessage;
        private bool _IsDone;

        public string Email
        {
            get { return _Email; }
            set
            {
                if (_Email != value)
                {
                    _Email = value;
                    OnPropertyChanged(nameof(Email));
                    // Without this second notification, a binding to IsCompletelySpecified would
                    // keep its old value after an edit.
                    OnPropertyChanged(nameof(IsCompletelySpecified));
                }
            }
        }

        public string Phone
        {
            get { return _Phone; }
            set
            {
                // String != compares contents, so retyping the same text raises nothing, while
                // null and "" count as different.
                if (_Phone != value)
                {
                    _Phone = value;
                    OnPropertyChanged(nameof(Phone));
                    OnPropertyChanged(nameof(IsCompletelySpecified));
                }
            }
        }

        public string Comments
        {
            get { return _Comments; }
            set
            {
                if (_Comments != value)
                {
                    _Comments = value;
                    OnPropertyChanged(nameof(Comments));
                    OnPropertyChanged(nameof(IsCompletelySpecified));
                }
            }
        }

        public bool? IsSending
        {
            get { return _IsSending; }
            set
            {
                if (_IsSending != value)
                {
                    _IsSending = value;
                    OnPropertyChanged(nameof(IsSending));
                }
            }
        }

        public ICommand SubmitTicketCommand
        {
            get { return _SubmitTicketCommand; }
            set
            {
                if (_SubmitTicketCommand != value)
                {
                    _SubmitTicketCommand = value;
                    OnPropertyChanged(nameof(SubmitTicketCommand));
                }
            }
        }

        public bool Result
        {
            get { return _Result; }
            set
            {
                if (_Result != value)
                {
                    _Result = value;
                    OnPropertyChanged(nameof(Result));
                }
            }
        }

        public string StatusMessage
        {
            get { return _StatusMessage; }
            set
            {
                if (_StatusMessage != value)
                {
                    _StatusMessage = value;
                    OnPropertyChanged(nameof(StatusMessage));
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

        public bool IsCompletelySpecified
        {
            // Whitespace-only text counts as missing: Email "  " gives false even with Phone and
            // Comments filled. The starting null fields give false too.
            get { return !string.IsNullOrWhiteSpace(Email) && !string.IsNullOrWhiteSpace(Phone) && !string.IsNullOrWhiteSpace(Comments); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The local copy guards against a handler removed between the null check and the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
