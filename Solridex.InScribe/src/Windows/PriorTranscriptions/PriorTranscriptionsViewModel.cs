/*
 * A WPF view model that holds the state of a prior-transcriptions search window: search-criteria
 * flags, viewing options, the label source for dropdowns, search progress, the results and the
 * selected result, a status message, and the commands the view binds to. Each property setter
 * stores a new value and raises PropertyChanged only when the value differs from the current one.
 * The commands are not built here; code outside this class assigns them through their setters, and
 * they stay null until then. The only rule linking two properties is in OnPropertyChanged, where
 * setting IsSearching to true resets IsSearchComplete to false.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Solridex.InScribe.ViewModels;
using Solridex.WpfPatterns;

namespace Solridex.InScribe.Windows.PriorTranscriptions
{
    public class PriorTranscriptionsViewModel : INotifyPropertyChanged, ICanBeDone
    {
        /// <summary>
        /// Backing fields for the public properties; within this class they are written only
        /// through the setters, so every change raises PropertyChanged.
        /// </summary>
        private bool _ByPatient;
        private bool _ByAuthor;
        private bool _ByDocumentType;
        private bool _HasDocumentType;
        private bool _HasAuthor;
        private bool _HasPatient;
        private bool _ViewWithTemplate;
        private bool _ViewInNewWindow;

        private ClientLabelsViewModel _Labels;

        /// <summary>
        /// Nullable flags have three states; the constructor moves IsSearching and IsSearchComplete
        /// from null to false, while IsFilteredByPatient and IsJobAppended stay null until
        /// something sets them.
        /// </summary>
        private bool? _IsSearching;
        private bool? _IsSearchComplete;
        private ObservableCollection<TranscriptionViewModel> _SearchResults;
        private bool? _IsFilteredByPatient;
        private bool? _IsJobAppended;
        private TranscriptionViewModel _SelectedSearchResult;
        private bool _IsDone;
        private string _StatusMessage;
        private bool _CanCorrect;

        /// <summary>
        /// Command fields start null, so controls bound to a command have nothing to execute until
        /// the owner assigns it.
        /// </summary>
        private ICommand _SearchCommand;
        private ICommand _ViewCommand;
        private ICommand _CorrectCommand;
        private ICommand _AppendCommand;
        private ICommand _UnappendCommand;

        /// <summary>
        /// The values go through the properties, not the fields, so each raises PropertyChanged:
        /// IsSearching goes from null to false, which counts as a change. Because false is not
        /// true, the rule in OnPropertyChanged does not fire, and IsSearchComplete is then set to
        /// false on its own.
        /// </summary>
        public PriorTranscriptionsViewModel()
        {
            IsSearching = false;
            IsSearchComplete = false;
        }

        /// <summary>
        /// Gets or sets whether to search by patient
        /// </summary>
        public bool ByPatient
        {
            get
            {
                return _ByPatient;
            }
            set
            {
                // The equality guard suppresses notifications when a binding writes back the same
                // value, which is the usual echo from two-way bindings.
                if (_ByPatient != value)
                {
                    _ByPatient = value;
                    OnPropertyChanged(nameof(ByPatient));
                }
            }
        }

        /// <summary>
        /// Gets or sets whether to search by author
        /// </summary>
        public bool ByAuthor
        {
            get
            {
                return _ByAuthor;
            }
            set
            {
                if (_ByAuthor != value)
                {
                    _ByAuthor = value;
                    OnPropertyChanged(nameof(ByAuthor));
                }
            }
        }

        public bool ByDocumentType
        {
            get { return _ByDocumentType; }
            set
            {
                if (_ByDocumentType != value)
                {
                    _ByDocumentType = value;
                    OnPropertyChanged(nameof(ByDocumentType));
                }
            }
        }

        /// <summary>
        /// Like the other Has flags, this is a plain notifying property; nothing in this class ties
        /// it to the matching By flag, so any such link is kept by whoever sets these values.
        /// </summary>
        public bool HasDocumentType
        {
            get { return _HasDocumentType; }
            set
            {
                if (_HasDocumentType != value)
                {
                    _HasDocumentType = value;
                    OnPropertyChanged(nameof(HasDocumentType));
                }
            }
        }


        public bool HasAuthor
        {
            get { return _HasAuthor; }
            set
            {
                if (_HasAuthor != value)
                {
                    _HasAuthor = value;
                    OnPropertyChanged(nameof(HasAuthor));
                }
            }
        }

        public bool HasPatient
        {
            get { return _HasPatient; }
            set
            {
                if (_HasPatient != value)
                {
                    _HasPatient = value;
                    OnPropertyChanged(nameof(HasPatient));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to open prior transcription with a template applied to it for correction.
        /// </summary>
        public bool ViewWithTemplate
        {
            get
            {
                return _ViewWithTemplate;
            }
            set
            {
                if (_ViewWithTemplate != value)
                {
                    _ViewWithTemplate = value;
                    OnPropertyChanged(nameof(ViewWithTemplate));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to open prior transcription in a new window.
        /// </summary>
        public bool ViewInNewWindow
        {
            get
            {
                return _ViewInNewWindow;
            }
            set
            {
                if (_ViewInNewWindow != value)
                {
                    _ViewInNewWindow = value;
                    OnPropertyChanged(nameof(ViewInNewWindow));
                }
            }
        }

        /// <summary>
        /// Gets or sets the field and value labels that will be used to populate the dropdowns for searches.
        /// </summary>
        public ClientLabelsViewModel Labels
        {
            get
            {
                return _Labels;
            }
            set
            {
                // A new ClientLabelsViewModel raises Labels so that bindings on the search
                // dropdowns pick up the new instance; changes made inside the same instance are
                // not reported by this setter.
                if (_Labels != value)
                {
                    _Labels = value;
                    OnPropertyChanged(nameof(Labels));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a search is in progress.
        /// </summary>
        public bool? IsSearching
        {
            get { return _IsSearching; }
            set 
            {
                // Lifted nullable comparison treats null and false as different, so a change from
                // null to false still notifies.
                if (_IsSearching != value)
                {
                    // The field is stored before notifying, so the IsSearching check in
                    // OnPropertyChanged reads the new value.
                    _IsSearching = value;
                    OnPropertyChanged(nameof(IsSearching));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the search is complete.
        /// </summary>
        public bool? IsSearchComplete
        {
            get { return _IsSearchComplete; }
            set 
            {
                if (_IsSearchComplete != value)
                {
                    _IsSearchComplete = value;
                    OnPropertyChanged(nameof(IsSearchComplete));
                }
            }
        }

        /// <summary>
        /// Gets or sets the search results
        /// </summary>
        public ObservableCollection<TranscriptionViewModel> SearchResults
        {
            get
            {
                return _SearchResults;
            }
            set 
            {
                // This notifies only when the collection instance is replaced; adding or removing
                // items in the current collection is reported by the ObservableCollection's own
                // CollectionChanged event instead.
                if (_SearchResults != value)
                {
                    _SearchResults = value;
                    OnPropertyChanged(nameof(SearchResults));
                }
            }
        }

        /// <summary>
        /// Starts as null, a third state the view can tell apart from false until a value is
        /// assigned.
        /// </summary>
        public bool? IsFilteredByPatient
        {
            get { return _IsFilteredByPatient; }
            set
            {
                if (_IsFilteredByPatient != value)
                {
                    _IsFilteredByPatient = value;
                    OnPropertyChanged(nameof(IsFilteredByPatient));
                }
            }
        }


        /// <summary>
        /// Also starts as null; nothing in this class updates it when AppendCommand or
        /// UnappendCommand runs, so the code that runs those commands has to set it.
        /// </summary>
        public bool? IsJobAppended
        {
            get { return _IsJobAppended; }
            set
            {
                if (_IsJobAppended != value)
                {
                    _IsJobAppended = value;
                    OnPropertyChanged(nameof(IsJobAppended));
                }
            }
        }


        /// <summary>
        /// Gets or sets the selected search result so that it can be corrected or appended.
        /// </summary>
        public TranscriptionViewModel SelectedSearchResult
        {
            get
            {
                return _SelectedSearchResult;
            }
            set 
            {
                // No check ties the selection to SearchResults; any TranscriptionViewModel, or
                // null, is accepted and reported.
                if (_SelectedSearchResult != value)
                {
                    _SelectedSearchResult = value;
                    OnPropertyChanged(nameof(SelectedSearchResult));
                }
            }
        }

        /// <summary>
        /// Get whether the window should close
        /// </summary>
        public bool IsDone
        {
            get
            {
                return _IsDone;
            }
            set
            {
                // Setting IsDone to true raises PropertyChanged for IsDone; this class does not
                // close anything itself, so the window reacts only through whatever listens for
                // that notification.
                if (_IsDone != value)
                {
                    _IsDone = value;
                    OnPropertyChanged(nameof(IsDone));
                }
            }
        }


        public string StatusMessage
        {
            get { return _StatusMessage; }
            set
            {
                // String != compares text, not references, so assigning an equal message does not
                // notify.
                if (_StatusMessage != value)
                {
                    _StatusMessage = value;
                    OnPropertyChanged(nameof(StatusMessage));
                }
            }
        }

        public bool CanCorrect
        {
            get { return _CanCorrect; }
            set
            {
                // CanCorrect is stored on its own; it is not derived from SelectedSearchResult or
                // ViewWithTemplate here, so the owner must keep it current.
                if (_CanCorrect != value)
                {
                    _CanCorrect = value;
                    OnPropertyChanged(nameof(CanCorrect));
                }
            }
        }

        #region commands
        /// <summary>
        /// Gets or sets a command that will search by the provided parameters.
        /// </summary>
        public ICommand SearchCommand
        {
            get
            {
                return _SearchCommand;
            }
            set 
            {
                // Assigning a different command instance raises the notification so bound controls
                // rebind to it; reassigning the same instance does nothing.
                if (_SearchCommand != value)
                {
                    _SearchCommand = value;
                    OnPropertyChanged(nameof(SearchCommand));
                }
            }
        }

        /// <summary>
        /// Gets or sets a command that will view the selected transcription.
        /// </summary>
        public ICommand ViewCommand
        {
            get
            {
                return _ViewCommand;
            }
            set 
            {
                if (_ViewCommand != value)
                {
                    _ViewCommand = value;
                    OnPropertyChanged(nameof(ViewCommand));
                }
            }
        }

        /// <summary>
        /// Gets or sets a command that will correct the selected transcription.
        /// </summary>
        public ICommand CorrectCommand
        {
            get
            {
                return _CorrectCommand;
            }
            set 
            {
                if (_CorrectCommand != value)
                {
                    _CorrectCommand = value;
                    OnPropertyChanged(nameof(CorrectCommand));
                }
            }
        }

        /// <summary>
        /// Gets or sets a command that will append the selected transcription.
        /// </summary>
        public ICommand AppendCommand
        {
            get
            {
                return _AppendCommand;
            }
            set 
            {
                if (_AppendCommand != value)
                {
                    _AppendCommand = value;
                    OnPropertyChanged(nameof(AppendCommand));
                }
            }
        }

        public ICommand UnappendCommand
        {
            get { return _UnappendCommand; }
            set
            {
                if (_UnappendCommand != value)
                {
                    _UnappendCommand = value;
                    OnPropertyChanged(nameof(UnappendCommand));
                }
            }
        }

        #endregion

        /// <summary>
        /// Raised from every property setter, with the property name as the argument.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(String propertyName)
        {
            // With no subscribers the event is skipped, but the IsSearching rule below still runs,
            // so the IsSearching/IsSearchComplete rule holds even before a view binds.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

            // Listeners receive the IsSearching change before any IsSearchComplete change it
            // causes. For example, if IsSearchComplete is true and IsSearching goes from false to
            // true, two notifications follow: first IsSearching, then IsSearchComplete becoming
            // false. Setting IsSearching to false or null leaves IsSearchComplete unchanged, so
            // marking a search as complete is up to the caller.
            if (propertyName == nameof(IsSearching))
            {
                if (IsSearching == true)
                {
                    // This re-enters OnPropertyChanged for IsSearchComplete, which does not match
                    // the IsSearching check, so it cannot loop. If IsSearchComplete is already
                    // false, the setter's guard suppresses the notification.
                    IsSearchComplete = false;
                }
            }
        }
    }
}
