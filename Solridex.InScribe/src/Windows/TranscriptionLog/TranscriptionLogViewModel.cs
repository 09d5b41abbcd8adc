/*
 * Holds everything the transcription log search window binds to: search criteria (date range, date
 * type, client, UsePHI), search state flags, result rows with a selection, and line, record and
 * price totals. It declares ICanBeDone and carries an IsDone flag, which the window sets when it
 * closes or its button is clicked. The search, print and save commands are slots filled from
 * outside; the window's routed commands call them, passing this view model as the parameter. Every
 * setter raises PropertyChanged only on a real change, and OnPropertyChanged adds one
 * cross-property rule: setting IsSearching to true clears IsSearchComplete.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Collections.ObjectModel;

using Solridex.InScribe.ViewModels;

using Solridex.WpfPatterns.CommandMediators;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.TranscriptionLog
{
    public class TranscriptionLogViewModel : INotifyPropertyChanged, ICanBeDone
    {
        #region Public Constructors

        /// <summary>
        /// The backing fields start as null, so both assignments count as changes and go through
        /// OnPropertyChanged; afterwards the state is a definite idle one, not searching and with
        /// nothing to print or save.
        /// </summary>
        public TranscriptionLogViewModel()
        {
            IsSearching = false;
            IsSearchComplete = false;
        }

        #endregion Public Constructors

        #region Member Properties

        #region Bound Properties

        /// <summary>
        /// StartDate, EndDate and SelectedDateType must all be non-null before the window enables
        /// its search command.
        /// </summary>
        private DateTime? _StartDate;
        public DateTime? StartDate
        {
            get
            {
                return _StartDate;
            }
            set
            {
                if (_StartDate != value)
                {
                    _StartDate = value;
                    OnPropertyChanged("StartDate");
                }
            }
        }

        private DateTime? _EndDate;
        public DateTime? EndDate
        {
            get
            {
                return _EndDate;
            }
            set
            {
                if (_EndDate != value)
                {
                    _EndDate = value;
                    OnPropertyChanged("EndDate");
                }
            }
        }

        /// <summary>
        /// Only stored and announced; no logic in this class reads it.
        /// </summary>
        private bool _UsePHI;
        public bool UsePHI
        {
            get
            {
                return _UsePHI;
            }
            set
            {
                if (_UsePHI != value)
                {
                    _UsePHI = value;
                    OnPropertyChanged("UsePHI");
                }
            }
        }

        /// <summary>
        /// Three-state; the window's mediators treat null as false. Setting it to true also forces
        /// IsSearchComplete to false through OnPropertyChanged.
        /// </summary>
        private bool? _IsSearching;
        public bool? IsSearching
        {
            get
            {
                return _IsSearching;
            }
            set
            {
                if (_IsSearching != value)
                {
                    _IsSearching = value;
                    OnPropertyChanged("IsSearching");
                }
            }
        }

        /// <summary>
        /// Gates Print and Save in the window: only an explicit true enables them, so false and
        /// null both keep them disabled.
        /// </summary>
        private bool? _IsSearchComplete;
        public bool? IsSearchComplete
        {
            get
            {
                return _IsSearchComplete;
            }
            set
            {
                if (_IsSearchComplete != value)
                {
                    _IsSearchComplete = value;
                    OnPropertyChanged("IsSearchComplete");
                }
            }
        }

        /// <summary>
        /// Replacing the whole collection raises SearchResults here; adding or removing rows in the
        /// same collection is reported by the collection's own events, not by this property.
        /// </summary>
        private ObservableCollection<TranscriptionLogEntryViewModel> _SearchResults;
        public ObservableCollection<TranscriptionLogEntryViewModel> SearchResults
        {
            get
            {
                return _SearchResults;
            }
            set
            {
                if (_SearchResults != value)
                {
                    _SearchResults = value;
                    OnPropertyChanged("SearchResults");
                }
            }
        }

        /// <summary>
        /// The window hands this row to the grid's focus helper when the grid becomes visible with
        /// results; it may be null.
        /// </summary>
        private TranscriptionLogEntryViewModel _SelectedSearchResult;
        public TranscriptionLogEntryViewModel SelectedSearchResult
        {
            get
            {
                return _SelectedSearchResult;
            }
            set
            {
                if (_SelectedSearchResult != value)
                {
                    _SelectedSearchResult = value;
                    OnPropertyChanged("SelectedSearchResult");
                }
            }
        }

        /// <summary>
        /// This and the other line, record and price totals are plain stored values, not computed
        /// from SearchResults here; they change only when assigned.
        /// </summary>
        private int _StandardLines;
        public int StandardLines
        {
            get
            {
                return _StandardLines;
            }
            set
            {
                if (_StandardLines != value)
                {
                    _StandardLines = value;
                    OnPropertyChanged("StandardLines");
                }
            }
        }

        private int _QualifiedLines;
        public int QualifiedLines
        {
            get
            {
                return _QualifiedLines;
            }
            set
            {
                if (_QualifiedLines != value)
                {
                    _QualifiedLines = value;
                    OnPropertyChanged("QualifiedLines");
                }
            }
        }

        private int _ShadowScribeLines;
        public int ShadowScribeLines
        {
            get
            {
                return _ShadowScribeLines;
            }
            set
            {
                if (_ShadowScribeLines != value)
                {
                    _ShadowScribeLines = value;
                    OnPropertyChanged("ShadowScribeLines");
                }
            }
        }

        private int _TotalLines;
        public int TotalLines
        {
            get
            {
                return _TotalLines;
            }
            set
            {
                if (_TotalLines != value)
                {
                    _TotalLines = value;
                    OnPropertyChanged("TotalLines");
                }
            }
        }

        /// <summary>
        /// Decimal keeps summed prices exact in base ten, avoiding the rounding that double would
        /// add.
        /// </summary>
        private decimal _TotalFlatRatePrice;
        public decimal TotalFlatRatePrice
        {
            get
            {
                return _TotalFlatRatePrice;
            }
            set
            {
                if (_TotalFlatRatePrice != value)
                {
                    _TotalFlatRatePrice = value;
                    OnPropertyChanged("TotalFlatRatePrice");
                }
            }
        }

        private int _FlatRateRecords;
        public int FlatRateRecords
        {
            get
            {
                return _FlatRateRecords;
            }
            set
            {
                if (_FlatRateRecords != value)
                {
                    _FlatRateRecords = value;
                    OnPropertyChanged("FlatRateRecords");
                }
            }
        }

        private int _TotalRecords;
        public int TotalRecords
        {
            get
            {
                return _TotalRecords;
            }
            set
            {
                if (_TotalRecords != value)
                {
                    _TotalRecords = value;
                    OnPropertyChanged("TotalRecords");
                }
            }
        }

        /// <summary>
        /// The choices offered for SelectedClient; nothing here checks that the selection is one of
        /// them.
        /// </summary>
        private ObservableCollection<ClientViewModel> _Clients;
        public ObservableCollection<ClientViewModel> Clients
        {
            get
            {
                return _Clients;
            }
            set
            {
                if (_Clients != value)
                {
                    _Clients = value;
                    OnPropertyChanged("Clients");
                }
            }
        }

        /// <summary>
        /// The window's ClearClient command is gated by a mediator built on this property, and
        /// executing it sets this back to null. SelectedClientCode is a separate value that this
        /// class does not keep in step.
        /// </summary>
        private ClientViewModel _SelectedClient;
        public ClientViewModel SelectedClient
        {
            get
            {
                return _SelectedClient;
            }
            set
            {
                if (_SelectedClient != value)
                {
                    _SelectedClient = value;
                    OnPropertyChanged("SelectedClient");
                }
            }
        }

        private string _SelectedClientCode;
        public string SelectedClientCode
        {
            get
            {
                return _SelectedClientCode;
            }
            set
            {
                if (_SelectedClientCode != value)
                {
                    _SelectedClientCode = value;
                    OnPropertyChanged("SelectedClientCode");
                }
            }
        }

        /// <summary>
        /// Nothing here ties SelectedDateType to an entry in this list; only its being non-null
        /// matters to the window's search check.
        /// </summary>
        private ObservableCollection<string> _DateTypes;
        public ObservableCollection<string> DateTypes
        {
            get
            {
                return _DateTypes;
            }
            set
            {
                if (_DateTypes != value)
                {
                    _DateTypes = value;
                    OnPropertyChanged("DateTypes");
                }
            }
        }

        private string _SelectedDateType;
        public string SelectedDateType
        {
            get
            {
                return _SelectedDateType;
            }
            set
            {
                if (_SelectedDateType != value)
                {
                    _SelectedDateType = value;
                    OnPropertyChanged("SelectedDateType");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Set to true by the window's Done button and by its OnClosed; neither handler ever sets
        /// it back to false.
        /// </summary>
        private bool _IsDone;
        public bool IsDone
        {
            get
            {
                return _IsDone;
            }
            set
            {
                if (_IsDone != value)
                {
                    _IsDone = value;
                    OnPropertyChanged("IsDone");
                }
            }
        }

        /// <summary>
        /// The window writes a short failure message here when a command throws; nothing in this
        /// class clears it.
        /// </summary>
        private string _StatusMessage;
        public string StatusMessage
        {
            get
            {
                return _StatusMessage;
            }
            set
            {
                if (_StatusMessage != value)
                {
                    _StatusMessage = value;
                    OnPropertyChanged("StatusMessage");
                }
            }
        }

        #endregion Bound Properties

        #region Command Properties

        /// <summary>
        /// The window calls Execute on these commands directly with this view model as the
        /// argument, so their own CanExecute is not consulted; the routed command handlers do the
        /// gating instead.
        /// </summary>
        private ICommand _SearchCommand;
        public ICommand SearchCommand
        {
            get
            {
                return _SearchCommand;
            }
            set
            {
                if (_SearchCommand != value)
                {
                    _SearchCommand = value;
                    OnPropertyChanged("SearchCommand");
                }
            }
        }

        private ICommand _PrintCommand;
        public ICommand PrintCommand
        {
            get
            {
                return _PrintCommand;
            }
            set
            {
                if (_PrintCommand != value)
                {
                    _PrintCommand = value;
                    OnPropertyChanged("PrintCommand");
                }
            }
        }

        private ICommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                return _SaveCommand;
            }
            set
            {
                if (_SaveCommand != value)
                {
                    _SaveCommand = value;
                    OnPropertyChanged("SaveCommand");
                }
            }
        }

        #endregion Command Properties

        #endregion Member Properties

        #region Member Functions

        /// <summary>
        /// Notifies first and then applies cross-property rules, so subscribers see IsSearching
        /// change before IsSearchComplete. Example: IsSearching going from false to true raises
        /// IsSearching, then sets IsSearchComplete to false, which re-enters here and raises
        /// IsSearchComplete only if it was not already false. IsSearching going to false or null
        /// leaves IsSearchComplete unchanged, so whoever ends a search must set it to true
        /// separately.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

            switch (propertyName)
            {
                case "IsSearching":
                    // Compared with == true because the value is nullable; null and false both
                    // skip the reset.
                    if (IsSearching == true)
                    {
                        IsSearchComplete = false;
                    }
                    break;
            }
        }

        #endregion Member Functions
    }
}
