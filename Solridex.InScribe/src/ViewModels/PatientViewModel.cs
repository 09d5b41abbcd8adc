/*
 * Carries one patient's identity, contact, address, order and free-form user fields as separately
 * bindable properties. Each property raises PropertyChanged with its own name when a setter stores
 * a different value. No property is derived from another: FullName is stored on its own and is not
 * rebuilt when FirstName, MiddleName or LastName change. Code that sets the name parts must
 * therefore also set FullName if the two should match. Location is held by reference, and only a
 * setter call on this class is reported here.
 */
using System;
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// A patient of a transcription or a patient search result.
    /// </summary>
    public class PatientViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Null until assigned. No setter in this class rejects null, so null stays a valid state
        /// for every reference-typed field below.
        /// </summary>
        private Uri _Id;
        private string _Code;
        private string _FullName;
        private string _FirstName;
        private string _MiddleName;
        private string _LastName;
        private string _Gender;
        /// <summary>
        /// These dates are nullable, so an unknown date stays null instead of becoming
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? _Birthdate;
        private DateTime? _AppointmentDate;
        private string _HomePhone;
        private string _WorkPhone;
        private string _Address1;
        private string _Address2;
        private string _Address3;
        private string _City;
        private string _State;
        private string _ZipCode;
        private string _OrderNumber;
        private string _UserField1;
        private string _UserField2;
        private string _UserField3;
        private string _UserField4;
        private string _UserField5;
        /// <summary>
        /// Null here means not decided, which the setter treats as distinct from false.
        /// </summary>
        private bool? _AddToDB;
        private LocationViewModel _Location;

        public Uri Id
        {
            get { return _Id; }
            set
            {
                // Uri's == compares the address rather than the object, so re-assigning an equal
                // Uri parsed again raises nothing.
                if (_Id != value)
                {
                    _Id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }
        }

        public string Code
        {
            get { return _Code; }
            set
            {
                // String != compares contents, so setting the same text again raises no event,
                // while null to any text does.
                if (_Code != value)
                {
                    _Code = value;
                    OnPropertyChanged(nameof(Code));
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

        public string MiddleName
        {
            get { return _MiddleName; }
            set
            {
                if (_MiddleName != value)
                {
                    _MiddleName = value;
                    OnPropertyChanged(nameof(MiddleName));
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

        public string Gender
        {
            get { return _Gender; }
            set
            {
                if (_Gender != value)
                {
                    _Gender = value;
                    OnPropertyChanged(nameof(Gender));
                }
            }
        }

        /// <summary>
        /// DateTime equality compares ticks only and ignores Kind. A Utc value replacing a Local
        /// one with the same ticks counts as no change, so the stored Kind stays the old one.
        /// </summary>
        public DateTime? Birthdate
        {
            get { return _Birthdate; }
            set
            {
                if (_Birthdate != value)
                {
                    _Birthdate = value;
                    OnPropertyChanged(nameof(Birthdate));
                }
            }
        }

        /// <summary>
        /// Uses the same tick-only comparison as Birthdate. Nothing here orders the appointment
        /// date against the birth date or any other date.
        /// </summary>
        public DateTime? AppointmentDate
        {
            get { return _AppointmentDate; }
            set
            {
                if (_AppointmentDate != value)
                {
                    _AppointmentDate = value;
                    OnPropertyChanged(nameof(AppointmentDate));
                }
            }
        }

        /// <summary>
        /// Phone numbers are kept as plain strings, so formatting characters and leading zeros
        /// survive exactly as given; no shape is checked here.
        /// </summary>
        public string HomePhone
        {
            get { return _HomePhone; }
            set
            {
                if (_HomePhone != value)
                {
                    _HomePhone = value;
                    OnPropertyChanged(nameof(HomePhone));
                }
            }
        }

        public string WorkPhone
        {
            get { return _WorkPhone; }
            set
            {
                if (_WorkPhone != value)
                {
                    _WorkPhone = value;
                    OnPropertyChanged(nameof(WorkPhone));
                }
            }
        }

        public string Address1
        {
            get { return _Address1; }
            set
            {
                // The three address lines are independent. A null or blank middle line is not
                // compacted, and later lines are not moved up.
                if (_Address1 != value)
                {
                    _Address1 = value;
                    OnPropertyChanged(nameof(Address1));
                }
            }
        }

        public string Address2
        {
            get { return _Address2; }
            set
            {
                if (_Address2 != value)
                {
                    _Address2 = value;
                    OnPropertyChanged(nameof(Address2));
                }
            }
        }

        public string Address3
        {
            get { return _Address3; }
            set
            {
                if (_Address3 != value)
                {
                    _Address3 = value;
                    OnPropertyChanged(nameof(Address3));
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

        /// <summary>
        /// ZipCode is a string, so leading zeros such as in 02134 are kept; nothing validates its
        /// length or digits.
        /// </summary>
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

        public string OrderNumber
        {
            get { return _OrderNumber; }
            set
            {
                if (_OrderNumber != value)
                {
                    _OrderNumber = value;
                    OnPropertyChanged(nameof(OrderNumber));
                }
            }
        }

        /// <summary>
        /// The five user fields carry no meaning inside this class. Each notifies under its own
        /// name, so views bind them one by one.
        /// </summary>
        public string UserField1
        {
            get { return _UserField1; }
            set
            {
                if (_UserField1 != value)
                {
                    _UserField1 = value;
                    OnPropertyChanged(nameof(UserField1));
                }
            }
        }

        public string UserField2
        {
            get { return _UserField2; }
            set
            {
                if (_UserField2 != value)
                {
                    _UserField2 = value;
                    OnPropertyChanged(nameof(UserField2));
                }
            }
        }

        public string UserField3
        {
            get { return _UserField3; }
            set
            {
                if (_UserField3 != value)
                {
                    _UserField3 = value;
                    OnPropertyChanged(nameof(UserField3));
                }
            }
        }

        public string UserField4
        {
            get { return _UserField4; }
            set
            {
                if (_UserField4 != value)
                {
                    _UserField4 = value;
                    OnPropertyChanged(nameof(UserField4));
                }
            }
        }

        public string UserField5
        {
            get { return _UserField5; }
            set
            {
                if (_UserField5 != value)
                {
                    _UserField5 = value;
                    OnPropertyChanged(nameof(UserField5));
                }
            }
        }

        public bool? AddToDB
        {
            get { return _AddToDB; }
            set
            {
                // Lifted comparison: null to true or false raises the event, null to null does
                // not.
                if (_AddToDB != value)
                {
                    _AddToDB = value;
                    OnPropertyChanged(nameof(AddToDB));
                }
            }
        }

        public LocationViewModel Location
        {
            get { return _Location; }
            set
            {
                // Edits made inside the held Location raise nothing on this patient, which does
                // not subscribe to that object's events. Only a setter call here that passes the
                // != test is reported.
                if (_Location != value)
                {
                    _Location = value;
                    OnPropertyChanged(nameof(Location));
                }
            }
        }

        /// <summary>
        /// Fires once per changed property, synchronously, after the field already holds the new
        /// value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The local copy is taken so that a handler detached on another thread between the
            // check and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                // The sender is the patient itself, so one handler shared across many patients can
                // tell them apart.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
