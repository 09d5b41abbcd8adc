/*
 * Holds the dialog's state as bindable properties: four lists, the item chosen from each, the
 * report count and priority, the display toggle, the commands the main window assigns, a status
 * line and the outcome. Every setter stores a value and raises PropertyChanged only when the value
 * differs from the stored one, so a binding that writes back the same value causes no further
 * notifications. Nothing here fills the lists or runs the commands; that work belongs to whoever
 * assigns RefreshClientListsCommand and RefreshUserListsCommand. The dialog's end is read from
 * IsDone, with Result telling which way it ended.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.NewTranscription
{
    /// <summary>
    /// The new transcription dialog: the client, author, document type and location to create
    /// jobs for, how many and at which priority. The lists depend on each other: the authors and
    /// locations on the client, the document types on the client and author. The main window
    /// supplies the refresh commands that fill them; choosing another client or author runs them,
    /// so the lists always belong to the current choice. Result is true when the user chose
    /// Create.
    /// </summary>
    public class NewTranscriptionViewModel : INotifyPropertyChanged, ICanBeDone
    {
        /// <summary>
        /// The lists can be replaced through their setters, which notify, or changed in place,
        /// which ObservableCollection reports by itself without a PropertyChanged here.
        /// </summary>
        private ObservableCollection<ClientViewModel> _Clients;
        private ObservableCollection<AuthorViewModel> _Authors;
        private ObservableCollection<DocumentTypeViewModel> _DocumentTypes;
        private ObservableCollection<LocationViewModel> _Locations;
        /// <summary>
        /// No selection is set by the constructor, so each starts null until the view or the main
        /// window picks one.
        /// </summary>
        private ClientViewModel _SelectedClient;
        private AuthorViewModel _SelectedAuthor;
        private DocumentTypeViewModel _SelectedDocumentType;
        private LocationViewModel _SelectedLocation;
        /// <summary>
        /// The setter takes any int, zero and negatives included; no range is enforced in this
        /// class.
        /// </summary>
        private int _NumberOfReports;
        /// <summary>
        /// Left at the int default of 0, since the constructor does not set it.
        /// </summary>
        private int _Priority;
        /// <summary>
        /// Three states: null until set, then true or false; the constructor leaves it null.
        /// </summary>
        private bool? _ShowDocumentTypesByDescription;
        /// <summary>
        /// The three commands stay null until the main window assigns them.
        /// </summary>
        private ICommand _RefreshClientListsCommand;
        private ICommand _RefreshUserListsCommand;
        private ICommand _ShowDocumentTypesByDescriptionCommand;
        private string _StatusMessage;
        /// <summary>
        /// Result stays false unless it is set to true, so a dialog that ends any other way reads
        /// as not created.
        /// </summary>
        private bool _Result;
        private bool _IsDone;

        /// <summary>
        /// The dependent lists start empty, since the main window clears them before it refills
        /// them; one report is created unless the user asks for more.
        /// </summary>
        public NewTranscriptionViewModel()
        {
            // Non-null empty lists let the main window call Clear and Add on them directly, and
            // let bindings start without a null source.
            this._Clients = new ObservableCollection<ClientViewModel>();
            this._Authors = new ObservableCollection<AuthorViewModel>();
            this._DocumentTypes = new ObservableCollection<DocumentTypeViewModel>();
            this._Locations = new ObservableCollection<LocationViewModel>();
            // Only the report count gets a starting value other than its default: one.
            this._NumberOfReports = 1;
        }

        public ObservableCollection<ClientViewModel> Clients
        {
            get { return _Clients; }
            set
            {
                // Replacing a list with the same instance raises nothing; a new instance, even an
                // empty one, always notifies so the bound control rebinds.
                if (_Clients != value)
                {
                    _Clients = value;
                    OnPropertyChanged(nameof(Clients));
                }
            }
        }

        public ObservableCollection<AuthorViewModel> Authors
        {
            get { return _Authors; }
            set
            {
                if (_Authors != value)
                {
                    _Authors = value;
                    OnPropertyChanged(nameof(Authors));
                }
            }
        }

        public ObservableCollection<DocumentTypeViewModel> DocumentTypes
        {
            get { return _DocumentTypes; }
            set
            {
                if (_DocumentTypes != value)
                {
                    _DocumentTypes = value;
                    OnPropertyChanged(nameof(DocumentTypes));
                }
            }
        }

        public ObservableCollection<LocationViewModel> Locations
        {
            get { return _Locations; }
            set
            {
                if (_Locations != value)
                {
                    _Locations = value;
                    OnPropertyChanged(nameof(Locations));
                }
            }
        }

        public ClientViewModel SelectedClient
        {
            get { return _SelectedClient; }
            set
            {
                // Compared with !=, so assigning the item already chosen raises no notification
                // and does not disturb anything listening for a change of client.
                if (_SelectedClient != value)
                {
                    _SelectedClient = value;
                    OnPropertyChanged(nameof(SelectedClient));
                }
            }
        }

        public AuthorViewModel SelectedAuthor
        {
            get { return _SelectedAuthor; }
            set
            {
                if (_SelectedAuthor != value)
                {
                    _SelectedAuthor = value;
                    OnPropertyChanged(nameof(SelectedAuthor));
                }
            }
        }

        public DocumentTypeViewModel SelectedDocumentType
        {
            get { return _SelectedDocumentType; }
            set
            {
                if (_SelectedDocumentType != value)
                {
                    _SelectedDocumentType = value;
                    OnPropertyChanged(nameof(SelectedDocumentType));
                }
            }
        }

        public LocationViewModel SelectedLocation
        {
            get { return _SelectedLocation; }
            set
            {
                if (_SelectedLocation != value)
                {
                    _SelectedLocation = value;
                    OnPropertyChanged(nameof(SelectedLocation));
                }
            }
        }

        public int NumberOfReports
        {
            get { return _NumberOfReports; }
            set
            {
                // Setting 3 when the count is 1 raises one notification; setting 3 again raises
                // none.
                if (_NumberOfReports != value)
                {
                    _NumberOfReports = value;
                    OnPropertyChanged(nameof(NumberOfReports));
                }
            }
        }

        public int Priority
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

        public bool? ShowDocumentTypesByDescription
        {
            get { return _ShowDocumentTypesByDescription; }
            set
            {
                // Lifted comparison on bool?: going from null to false counts as a change and
                // notifies, while false to false does not.
                if (_ShowDocumentTypesByDescription != value)
                {
                    _ShowDocumentTypesByDescription = value;
                    OnPropertyChanged(nameof(ShowDocumentTypesByDescription));
                }
            }
        }

        public ICommand RefreshClientListsCommand
        {
            get { return _RefreshClientListsCommand; }
            set
            {
                // Assigning a new command object notifies so the bound control picks it up;
                // assigning the same one is ignored.
                if (_RefreshClientListsCommand != value)
                {
                    _RefreshClientListsCommand = value;
                    OnPropertyChanged(nameof(RefreshClientListsCommand));
                }
            }
        }

        public ICommand RefreshUserListsCommand
        {
            get { return _RefreshUserListsCommand; }
            set
            {
                if (_RefreshUserListsCommand != value)
                {
                    _RefreshUserListsCommand = value;
                    OnPropertyChanged(nameof(RefreshUserListsCommand));
                }
            }
        }

        public ICommand ShowDocumentTypesByDescriptionCommand
        {
            get { return _ShowDocumentTypesByDescriptionCommand; }
            set
            {
                if (_ShowDocumentTypesByDescriptionCommand != value)
                {
                    _ShowDocumentTypesByDescriptionCommand = value;
                    OnPropertyChanged(nameof(ShowDocumentTypesByDescriptionCommand));
                }
            }
        }

        public string StatusMessage
        {
            get { return _StatusMessage; }
            set
            {
                // String != compares text, so a new string with the same characters as the current
                // message raises nothing.
                if (_StatusMessage != value)
                {
                    _StatusMessage = value;
                    OnPropertyChanged(nameof(StatusMessage));
                }
            }
        }

        public bool Result
        {
            get { return _Result; }
            set
            {
                // Result and IsDone notify like the other properties, so a view watching IsDone is
                // told when the dialog is finished.
                if (_Result != value)
                {
                    _Result = value;
                    OnPropertyChanged(nameof(Result));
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

        /// <summary>
        /// Raised with the property's name from nameof, so a rename keeps the notification matching
        /// the property.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
