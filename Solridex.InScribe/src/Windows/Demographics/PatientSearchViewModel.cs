/*
 * Holds the state of a patient search screen: the typed criteria, whether a search is running, the
 * patients returned, the one picked, a status line and the done flag. Every property raises
 * PropertyChanged only when its value actually changes, so a two-way binding that writes back the
 * value it just read sends no second notification. The view model runs no search itself:
 * SearchCommand is whatever command is assigned to it, and nothing here checks the criteria or
 * fills SearchResults.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Demographics
{
    /// <summary>
    /// The patient search window: the criteria (ModelFactory.CreatePatientSearch turns them into
    /// the service's search), the patients found and the one picked.
    /// </summary>
    public class PatientSearchViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private string _Code;
        private string _LastName;
        private string _FirstName;
        private string _FullName;
        private DateTime? _Birthdate;
        private bool? _IsSearching;
        private ObservableCollection<PatientViewModel> _SearchResults;
        private PatientViewModel _SelectedSearchResult;
        private ICommand _SearchCommand;
        private string _StatusMessage;
        private bool _IsDone;

        public string Code
        {
            get { return _Code; }
            set
            {
                // String != compares content, not references, so assigning an equal string built
                // elsewhere raises nothing.
                if (_Code != value)
                {
                    _Code = value;
                    OnPropertyChanged(nameof(Code));
                }
            }
        }

        public string LastName
        {
            get { return _LastName; }
            set
            {
                if (_LastName != value)
                {
                    _LastName = value;
                    OnPropertyChanged(nameof(LastName));
                }
            }
        }

        public string FirstName
        {
            get { return _FirstName; }
            set
            {
                if (_FirstName != value)
                {
                    _FirstName = value;
                    OnPropertyChanged(nameof(FirstName));
                }
            }
        }

        public string FullName
        {
            get { return _FullName; }
            set
            {
                if (_FullName != value)
                {
                    _FullName = value;
                    OnPropertyChanged(nameof(FullName));
                }
            }
        }

        public DateTime? Birthdate
        {
            get { return _Birthdate; }
            set
            {
                // Nullable comparison: null to a date, a date to null, or one date to another all
                // raise, while equal values do not; the time part is compared too, so the same day
                // at another time counts as a change.
                if (_Birthdate != value)
                {
                    _Birthdate = value;
                    OnPropertyChanged(nameof(Birthdate));
                }
            }
        }

        /// <summary>
        /// Three states that start null, so even the first assignment of false raises a change.
        /// </summary>
        public bool? IsSearching
        {
            get { return _IsSearching; }
            set
            {
                if (_IsSearching != value)
                {
                    _IsSearching = value;
                    OnPropertyChanged(nameof(IsSearching));
                }
            }
        }

        public ObservableCollection<PatientViewModel> SearchResults
        {
            get { return _SearchResults; }
            set
            {
                // Compares references: a new collection raises even when it holds the same
                // patients, while adding or removing items in the current one raises only that
                // collection's CollectionChanged, not this property.
                if (_SearchResults != value)
                {
                    _SearchResults = value;
                    OnPropertyChanged(nameof(SearchResults));
                }
            }
        }

        public PatientViewModel SelectedSearchResult
        {
            get { return _SelectedSearchResult; }
            set
            {
                if (_SelectedSearchResult != value)
                {
                    _SelectedSearchResult = value;
                    OnPropertyChanged(nameof(SelectedSearchResult));
                }
            }
        }

        public ICommand SearchCommand
        {
            get { return _SearchCommand; }
            set
            {
                // ICommand is an interface, so this is a reference check; the command comes from
                // outside and stays null until assigned.
                if (_SearchCommand != value)
                {
                    _SearchCommand = value;
                    OnPropertyChanged(nameof(SearchCommand));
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

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The local copy keeps the invocation list fixed for this call even if a handler is
            // removed meanwhile.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
