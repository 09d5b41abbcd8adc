/*
 * Holds the state of the associate search window: the criteria being typed, the copies the last
 * client and directory searches ran with, their result collections, selections, status and search
 * flags. The search, next page and previous page commands are assigned from outside; this class
 * holds no search logic. No property updates another, so whoever runs a search must set the
 * criteria copy, ClientSearchResults and PagedClientSearchResults together. Each setter notifies
 * only on change except IsSearchComplete, which notifies on every assignment so the window can
 * react to each new result set. IsDone ends the window through ICanBeDone.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Associates
{
    /// <summary>
    /// The associate search window: the criteria being typed (NewSearchCriteria), the copies
    /// the last client and directory searches ran with, their results (the client's paged) and
    /// the selection. UseBenchmarkSearchResult tells which of the two results the user is on.
    /// </summary>
    public class AssociateSearchViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private ClientViewModel _Client;
        private AssociateSearchCriteriaViewModel _NewSearchCriteria;
        /// <summary>
        /// The criteria copy the last client search ran with, so paging goes on from it while
        /// NewSearchCriteria is edited.
        /// </summary>
        private AssociateSearchCriteriaViewModel _ClientSearchCriteria;
        /// <summary>
        /// The criteria copy the last directory search ran with.
        /// </summary>
        private AssociateSearchCriteriaViewModel _BenchmarkSearchCriteria;
        /// <summary>
        /// All rows of the last client search. The page on screen is held separately.
        /// </summary>
        private ObservableCollection<AssociateViewModel> _ClientSearchResults;
        /// <summary>
        /// The rows of ClientSearchResults for the current page. It is filled by whoever runs the
        /// search or turns the page.
        /// </summary>
        private ObservableCollection<AssociateViewModel> _PagedClientSearchResults;
        private ObservableCollection<AssociateViewModel> _BenchmarkSearchResults;
        private AssociateViewModel _SelectedClientSearchResult;
        private AssociateViewModel _SelectedBenchmarkSearchResult;
        /// <summary>
        /// False while the user is on the client results, true while on the directory results.
        /// </summary>
        private bool _UseBenchmarkSearchResult;
        private bool _EnableBenchmarkSearch;
        /// <summary>
        /// Nullable, so a search flag can also be left unset.
        /// </summary>
        private bool? _IsSearching;
        /// <summary>
        /// The commands are null until assigned from outside. Their setters notify so bound
        /// controls pick them up.
        /// </summary>
        private ICommand _SearchCommand;
        private ICommand _NextPageCommand;
        private ICommand _PreviousPageCommand;
        private string _StatusMessage;
        private bool _IsDone;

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

        public AssociateSearchCriteriaViewModel NewSearchCriteria
        {
            get { return _NewSearchCriteria; }
            set
            {
                if (_NewSearchCriteria != value)
                {
                    _NewSearchCriteria = value;
                    OnPropertyChanged(nameof(NewSearchCriteria));
                }
            }
        }

        public AssociateSearchCriteriaViewModel ClientSearchCriteria
        {
            get { return _ClientSearchCriteria; }
            set
            {
                if (_ClientSearchCriteria != value)
                {
                    _ClientSearchCriteria = value;
                    OnPropertyChanged(nameof(ClientSearchCriteria));
                }
            }
        }

        public AssociateSearchCriteriaViewModel BenchmarkSearchCriteria
        {
            get { return _BenchmarkSearchCriteria; }
            set
            {
                if (_BenchmarkSearchCriteria != value)
                {
                    _BenchmarkSearchCriteria = value;
                    OnPropertyChanged(nameof(BenchmarkSearchCriteria));
                }
            }
        }

        public ObservableCollection<AssociateViewModel> ClientSearchResults
        {
            get { return _ClientSearchResults; }
            set
            {
                // ObservableCollection compares by reference, so only a new collection raises
                // PropertyChanged. Adding to the same collection is reported only by the
                // collection's own change events.
                if (_ClientSearchResults != value)
                {
                    _ClientSearchResults = value;
                    OnPropertyChanged(nameof(ClientSearchResults));
                }
            }
        }

        public ObservableCollection<AssociateViewModel> PagedClientSearchResults
        {
            get { return _PagedClientSearchResults; }
            set
            {
                // Turning a page by assigning a new collection notifies. Refilling the same
                // collection notifies nothing here.
                if (_PagedClientSearchResults != value)
                {
                    _PagedClientSearchResults = value;
                    OnPropertyChanged(nameof(PagedClientSearchResults));
                }
            }
        }

        public ObservableCollection<AssociateViewModel> BenchmarkSearchResults
        {
            get { return _BenchmarkSearchResults; }
            set
            {
                if (_BenchmarkSearchResults != value)
                {
                    _BenchmarkSearchResults = value;
                    OnPropertyChanged(nameof(BenchmarkSearchResults));
                }
            }
        }

        public AssociateViewModel SelectedClientSearchResult
        {
            get { return _SelectedClientSearchResult; }
            set
            {
                if (_SelectedClientSearchResult != value)
                {
                    _SelectedClientSearchResult = value;
                    OnPropertyChanged(nameof(SelectedClientSearchResult));
                }
            }
        }

        public AssociateViewModel SelectedBenchmarkSearchResult
        {
            get { return _SelectedBenchmarkSearchResult; }
            set
            {
                if (_SelectedBenchmarkSearchResult != value)
                {
                    _SelectedBenchmarkSearchResult = value;
                    OnPropertyChanged(nameof(SelectedBenchmarkSearchResult));
                }
            }
        }

        public bool UseBenchmarkSearchResult
        {
            get { return _UseBenchmarkSearchResult; }
            set
            {
                if (_UseBenchmarkSearchResult != value)
                {
                    // Bindings that switch between the two result lists react to this
                    // notification.
                    _UseBenchmarkSearchResult = value;
                    OnPropertyChanged(nameof(UseBenchmarkSearchResult));
                }
            }
        }

        public bool EnableBenchmarkSearch
        {
            get { return _EnableBenchmarkSearch; }
            set
            {
                if (_EnableBenchmarkSearch != value)
                {
                    _EnableBenchmarkSearch = value;
                    OnPropertyChanged(nameof(EnableBenchmarkSearch));
                }
            }
        }

        public bool? IsSearching
        {
            get { return _IsSearching; }
            set
            {
                // Nullable comparison: changing null to false counts as a change.
                if (_IsSearching != value)
                {
                    _IsSearching = value;
                    OnPropertyChanged(nameof(IsSearching));
                }
            }
        }

        public ICommand SearchCommand
        {
            get { return _SearchCommand; }
            set
            {
                if (_SearchCommand != value)
                {
                    _SearchCommand = value;
                    OnPropertyChanged(nameof(SearchCommand));
                }
            }
        }

        public ICommand NextPageCommand
        {
            get { return _NextPageCommand; }
            set
            {
                if (_NextPageCommand != value)
                {
                    _NextPageCommand = value;
                    OnPropertyChanged(nameof(NextPageCommand));
                }
            }
        }

        public ICommand PreviousPageCommand
        {
            get { return _PreviousPageCommand; }
            set
            {
                if (_PreviousPageCommand != value)
                {
                    _PreviousPageCommand = value;
                    OnPropertyChanged(nameof(PreviousPageCommand));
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
                // Notifies once when IsDone turns true. Assigning true again raises nothing.
                if (_IsDone != value)
                {
                    _IsDone = value;
                    OnPropertyChanged(nameof(IsDone));
                }
            }
        }

        private bool? _IsSearchComplete;

        /// <summary>
        /// Set when a search or a page turn has finished. It is announced every time it is set,
        /// even to the value it already has, so the window moves the focus to each new result.
        /// </summary>
        public bool? IsSearchComplete
        {
            get { return _IsSearchComplete; }
            set
            {
                // There is no equality test here. For example, assigning true after true still
                // raises PropertyChanged twice.
                _IsSearchComplete = value;
                OnPropertyChanged(nameof(IsSearchComplete));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Copied to a local, so a handler removed between the test and the call cannot make
            // the call go to null.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
