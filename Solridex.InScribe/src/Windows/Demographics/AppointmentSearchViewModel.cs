/*
 * A view model for searching appointments. It holds the search criteria (patient code, order
 * number, appointment date), the search state flags, a status message, the result list and the
 * chosen result. Every setter stores the new value and raises PropertyChanged with the property's
 * name only when the value differs from the stored one. The class only stores and announces state;
 * nothing in it runs a search or fills the results.
 */
namespace Solridex.InScribe.Windows.Demographics
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    using Solridex.InScribe.ServiceProxy;
    using Solridex.InScribe.ViewModels;

    public class AppointmentSearchViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private ClientLabelsViewModel _Labels;
        private AuthorViewModel _Author;
        private string _PatientCode;
        private string _OrderNumber;
        private DateTime? _AppointmentDate;
        private bool? _IsSearching;
        private bool? _IsSearchComplete;
        private string _StatusMessage;
        private bool _IsDone;
        private ObservableCollection<AppointmentViewModel> _SearchResults;
        private AppointmentViewModel _SelectedSearchResult;

        /// <summary>
        /// The constructor gives the two nullable flags a definite false instead of null. Going
        /// from null to false counts as a change, but no handler can be attached yet, so no event
        /// reaches anyone.
        /// </summary>
        public AppointmentSearchViewModel()
        {
            this.IsSearching = false;
            this.IsSearchComplete = false;
            this.IsDone = false;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copying the delegate to a local means an unsubscribe between the null check and the call
        /// cannot cause a null invocation.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public ClientLabelsViewModel Labels
        {
            get
            {
                return this._Labels;
            }
            set
            {
                // Without an overloaded operator, != compares references for class types.
                // Assigning a different object with the same contents still raises the event.
                if (this._Labels != value)
                {
                    _Labels = value;
                    OnPropertyChanged("Labels");
                }
            }
        }

        public AuthorViewModel Author
        {
            get
            {
                return this._Author;
            }
            set
            {
                if (this._Author != value)
                {
                    _Author = value;
                    OnPropertyChanged("Author");
                }
            }
        }

        public string PatientCode
        {
            get
            {
                return this._PatientCode;
            }
            set
            {
                // String != compares contents, so assigning an equal string raises nothing. Null
                // and an empty string count as different values.
                if (this._PatientCode != value)
                {
                    _PatientCode = value;
                    OnPropertyChanged("PatientCode");
                }
            }
        }

        public string OrderNumber
        {
            get
            {
                return this._OrderNumber;
            }
            set
            {
                if (this._OrderNumber != value)
                {
                    _OrderNumber = value;
                    OnPropertyChanged("OrderNumber");
                }
            }
        }

        public DateTime? AppointmentDate
        {
            get
            {
                return this._AppointmentDate;
            }
            set
            {
                // The lifted comparison treats two nulls as equal and a null versus any date as
                // unequal. Clearing a set date therefore raises the event.
                if (this._AppointmentDate != value)
                {
                    _AppointmentDate = value;
                    OnPropertyChanged("AppointmentDate");
                }
            }
        }

        public bool? IsSearching
        {
            get
            {
                return this._IsSearching;
            }
            set
            {
                // With bool?, null and false are unequal, so a change between them raises the
                // event. Setting false twice raises it only once.
                if (this._IsSearching != value)
                {
                    _IsSearching = value;
                    OnPropertyChanged("IsSearching");
                }
            }
        }

        public bool? IsSearchComplete
        {
            get
            {
                return this._IsSearchComplete;
            }
            set
            {
                if (this._IsSearchComplete != value)
                {
                    _IsSearchComplete = value;
                    OnPropertyChanged("IsSearchComplete");
                }
            }
        }

        public string StatusMessage
        {
            get
            {
                return this._StatusMessage;
            }
            set
            {
                if (this._StatusMessage != value)
                {
                    _StatusMessage = value;
                    OnPropertyChanged("StatusMessage");
                }
            }
        }

        public bool IsDone
        {
            get
            {
                return this._IsDone;
            }
            set
            {
                // The flag starts false, so the constructor's assignment matches the default and
                // raises nothing.
                if (this._IsDone != value)
                {
                    _IsDone = value;
                    OnPropertyChanged("IsDone");
                }
            }
        }

        public ObservableCollection<AppointmentViewModel> SearchResults
        {
            get
            {
                return this._SearchResults;
            }
            set
            {
                // This only detects replacement of the whole collection. Adding or removing items
                // in the current collection raises no PropertyChanged here; listeners see those
                // changes only through the collection's own notifications.
                if (this._SearchResults != value)
                {
                    _SearchResults = value;
                    OnPropertyChanged("SearchResults");
                }
            }
        }

        public AppointmentViewModel SelectedSearchResult
        {
            get
            {
                return this._SelectedSearchResult;
            }
            set
            {
                // Nothing ties this to SearchResults. Replacing the collection leaves the previous
                // selection in place until it is assigned again.
                if (this._SelectedSearchResult != value)
                {
                    _SelectedSearchResult = value;
                    OnPropertyChanged("SelectedSearchResult");
                }
            }
        }
    }
}
