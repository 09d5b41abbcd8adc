/*
 * Holds the fields of an associate search and its paging position, each raising PropertyChanged
 * only when its value actually changes. Clone copies all eleven values into a new instance. That
 * instance starts with no PropertyChanged subscribers, so a search can keep its copy while the
 * original goes on being edited in the window.
 */
using System.ComponentModel;

namespace Solridex.InScribe.Windows.Associates
{
    /// <summary>
    /// What an associate search asks for, and the page of the results it is on (PageIndex from 0,
    /// PageSize rows a page). PunctuateGreeting tells how the greetings of the found associates
    /// are built.
    /// </summary>
    public class AssociateSearchCriteriaViewModel : INotifyPropertyChanged
    {
        private string _Code;
        private string _LastName;
        private string _FirstName;
        private string _FullName;
        private string _Specialty;
        private string _City;
        private string _State;
        private string _ZipCode;
        /// <summary>
        /// Nullable, so the greeting choice can also be left unset.
        /// </summary>
        private bool? _PunctuateGreeting;
        /// <summary>
        /// Starts at 0, the first page.
        /// </summary>
        private int _PageIndex;
        /// <summary>
        /// Starts at 0 until a page size is assigned.
        /// </summary>
        private int _PageSize;

        public string Code
        {
            get { return _Code; }
            set
            {
                // String inequality compares text, so assigning the same text raises nothing. Null
                // and empty count as different, so "" after null notifies.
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

        public string Specialty
        {
            get { return _Specialty; }
            set
            {
                if (_Specialty != value)
                {
                    _Specialty = value;
                    OnPropertyChanged(nameof(Specialty));
                }
            }
        }

        public string City
        {
            get { return _City; }
            set
            {
                if (_City != value)
                {
                    _City = value;
                    OnPropertyChanged(nameof(City));
                }
            }
        }

        public string State
        {
            get { return _State; }
            set
            {
                if (_State != value)
                {
                    _State = value;
                    OnPropertyChanged(nameof(State));
                }
            }
        }

        public string ZipCode
        {
            get { return _ZipCode; }
            set
            {
                if (_ZipCode != value)
                {
                    _ZipCode = value;
                    OnPropertyChanged(nameof(ZipCode));
                }
            }
        }

        public bool? PunctuateGreeting
        {
            get { return _PunctuateGreeting; }
            set
            {
                // Nullable comparison: changing null to false, or false to null, counts as a
                // change and notifies.
                if (_PunctuateGreeting != value)
                {
                    _PunctuateGreeting = value;
                    OnPropertyChanged(nameof(PunctuateGreeting));
                }
            }
        }

        public int PageIndex
        {
            get { return _PageIndex; }
            set
            {
                // Each page turn that changes the index notifies. Setting it to the page already
                // shown raises nothing.
                if (_PageIndex != value)
                {
                    _PageIndex = value;
                    OnPropertyChanged(nameof(PageIndex));
                }
            }
        }

        public int PageSize
        {
            get { return _PageSize; }
            set
            {
                if (_PageSize != value)
                {
                    _PageSize = value;
                    OnPropertyChanged(nameof(PageSize));
                }
            }
        }

        /// <summary>
        /// A copy for a search to keep, so editing the criteria afterwards does not change the page
        /// the search pages from.
        /// </summary>
        public AssociateSearchCriteriaViewModel Clone()
        {
            // The initializer runs the setters on a fresh object with no handlers, so copying
            // raises no events. Every field is a string, nullable bool or int, so the copy shares
            // no mutable state. For example, a search keeps a copy with PageIndex 2; typing a new
            // LastName afterwards leaves that copy at page 2 with the old name.
            return new AssociateSearchCriteriaViewModel
            {
                Code = Code,
                LastName = LastName,
                FirstName = FirstName,
                FullName = FullName,
                Specialty = Specialty,
                City = City,
                State = State,
                ZipCode = ZipCode,
                PunctuateGreeting = PunctuateGreeting,
                PageIndex = PageIndex,
                PageSize = PageSize
            };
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
