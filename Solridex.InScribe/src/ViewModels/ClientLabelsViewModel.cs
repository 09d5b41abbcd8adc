/*
 * Keeps thirty caption strings, one per header field, each exposed as a bindable property over its
 * own private field. A setter stores the caption and raises PropertyChanged with that property's
 * name only when the new string differs by ordinal, case-sensitive comparison, so a view bound to
 * one caption is refreshed on its own. Nothing here trims, checks or fills in a caption, and no
 * property reads another. Every caption starts as null and stays so until it is set.
 */
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// The client's own captions for the header fields. A null caption falls back to the
    /// localized default.
    /// </summary>
    public class ClientLabelsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// All thirty fields start null. Each belongs to exactly one property, and no member writes
        /// a field outside its own setter, so a caption only changes through that property.
        /// </summary>
        private string _AccountNumber;
        private string _AdmitDate;
        private string _Appointment;
        private string _AppointmentDate;
        private string _AppointmentTime;
        private string _Appointments;
        private string _Bed;
        private string _BirthDate;
        private string _Dictator;
        private string _DischargeDate;
        private string _Encounter;
        private string _Floor;
        private string _Gender;
        private string _Order;
        private string _OrderDescription;
        private string _OrderNumber;
        private string _Orders;
        private string _OrdersOrderNumber;
        private string _Patient;
        private string _PatientClass;
        private string _PatientId;
        private string _PatientLetter;
        private string _PatientName;
        private string _PatientType;
        private string _Patients;
        private string _UserField1;
        private string _UserField2;
        private string _UserField3;
        private string _UserField4;
        private string _UserField5;

        /// <summary>
        /// Like every setter below, this one compares, then stores, then notifies; storing before
        /// notifying lets a handler read the new caption back from the property.
        /// </summary>
        public string AccountNumber
        {
            get { return _AccountNumber; }
            set
            {
                // Equal text, even from a different string instance, raises nothing. Null and the
                // empty string differ, so setting "" over null stores it and raises the event.
                if (_AccountNumber != value)
                {
                    _AccountNumber = value;
                    // nameof keeps the raised name in step with the property if the property is
                    // renamed; a binding keyed on the old name would then stop updating.
                    OnPropertyChanged(nameof(AccountNumber));
                }
            }
        }

        public string AdmitDate
        {
            get { return _AdmitDate; }
            set
            {
                if (_AdmitDate != value)
                {
                    _AdmitDate = value;
                    OnPropertyChanged(nameof(AdmitDate));
                }
            }
        }

        /// <summary>
        /// Appointment, Appointments, AppointmentDate and AppointmentTime are four separate
        /// captions; setting the singular does not change the plural or the date and time captions.
        /// </summary>
        public string Appointment
        {
            get { return _Appointment; }
            set
            {
                if (_Appointment != value)
                {
                    _Appointment = value;
                    OnPropertyChanged(nameof(Appointment));
                }
            }
        }

        public string AppointmentDate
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

        public string AppointmentTime
        {
            get { return _AppointmentTime; }
            set
            {
                if (_AppointmentTime != value)
                {
                    _AppointmentTime = value;
                    OnPropertyChanged(nameof(AppointmentTime));
                }
            }
        }

        public string Appointments
        {
            get { return _Appointments; }
            set
            {
                if (_Appointments != value)
                {
                    _Appointments = value;
                    OnPropertyChanged(nameof(Appointments));
                }
            }
        }

        public string Bed
        {
            get { return _Bed; }
            set
            {
                if (_Bed != value)
                {
                    _Bed = value;
                    OnPropertyChanged(nameof(Bed));
                }
            }
        }

        /// <summary>
        /// This is a caption, not a date, as are AdmitDate and DischargeDate: the value is any text
        /// and is never parsed.
        /// </summary>
        public string BirthDate
        {
            get { return _BirthDate; }
            set
            {
                if (_BirthDate != value)
                {
                    _BirthDate = value;
                    OnPropertyChanged(nameof(BirthDate));
                }
            }
        }

        public string Dictator
        {
            get { return _Dictator; }
            set
            {
                if (_Dictator != value)
                {
                    _Dictator = value;
                    OnPropertyChanged(nameof(Dictator));
                }
            }
        }

        public string DischargeDate
        {
            get { return _DischargeDate; }
            set
            {
                if (_DischargeDate != value)
                {
                    _DischargeDate = value;
                    OnPropertyChanged(nameof(DischargeDate));
                }
            }
        }

        public string Encounter
        {
            get { return _Encounter; }
            set
            {
                if (_Encounter != value)
                {
                    _Encounter = value;
                    OnPropertyChanged(nameof(Encounter));
                }
            }
        }

        public string Floor
        {
            get { return _Floor; }
            set
            {
                if (_Floor != value)
                {
                    _Floor = value;
                    OnPropertyChanged(nameof(Floor));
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
        /// Order and Orders are independent captions, as are OrderNumber and OrdersOrderNumber;
        /// each must be set on its own.
        /// </summary>
        public string Order
        {
            get { return _Order; }
            set
            {
                if (_Order != value)
                {
                    _Order = value;
                    OnPropertyChanged(nameof(Order));
                }
            }
        }

        public string OrderDescription
        {
            get { return _OrderDescription; }
            set
            {
                if (_OrderDescription != value)
                {
                    _OrderDescription = value;
                    OnPropertyChanged(nameof(OrderDescription));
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

        public string Orders
        {
            get { return _Orders; }
            set
            {
                if (_Orders != value)
                {
                    _Orders = value;
                    OnPropertyChanged(nameof(Orders));
                }
            }
        }

        public string OrdersOrderNumber
        {
            get { return _OrdersOrderNumber; }
            set
            {
                if (_OrdersOrderNumber != value)
                {
                    _OrdersOrderNumber = value;
                    OnPropertyChanged(nameof(OrdersOrderNumber));
                }
            }
        }

        /// <summary>
        /// Patient, Patients, PatientName, PatientId and the other patient captions are separate
        /// fields, and this class never copies one into another.
        /// </summary>
        public string Patient
        {
            get { return _Patient; }
            set
            {
                if (_Patient != value)
                {
                    _Patient = value;
                    OnPropertyChanged(nameof(Patient));
                }
            }
        }

        /// <summary>
        /// PatientClass and PatientType are two distinct captions; a value set on one is not seen
        /// through the other.
        /// </summary>
        public string PatientClass
        {
            get { return _PatientClass; }
            set
            {
                if (_PatientClass != value)
                {
                    _PatientClass = value;
                    OnPropertyChanged(nameof(PatientClass));
                }
            }
        }

        public string PatientId
        {
            get { return _PatientId; }
            set
            {
                if (_PatientId != value)
                {
                    _PatientId = value;
                    OnPropertyChanged(nameof(PatientId));
                }
            }
        }

        public string PatientLetter
        {
            get { return _PatientLetter; }
            set
            {
                if (_PatientLetter != value)
                {
                    _PatientLetter = value;
                    OnPropertyChanged(nameof(PatientLetter));
                }
            }
        }

        public string PatientName
        {
            get { return _PatientName; }
            set
            {
                if (_PatientName != value)
                {
                    _PatientName = value;
                    OnPropertyChanged(nameof(PatientName));
                }
            }
        }

        public string PatientType
        {
            get { return _PatientType; }
            set
            {
                if (_PatientType != value)
                {
                    _PatientType = value;
                    OnPropertyChanged(nameof(PatientType));
                }
            }
        }

        public string Patients
        {
            get { return _Patients; }
            set
            {
                if (_Patients != value)
                {
                    _Patients = value;
                    OnPropertyChanged(nameof(Patients));
                }
            }
        }

        /// <summary>
        /// The five user-field captions are numbered slots with no link between them; clearing
        /// UserField1 to null does not shift UserField2 into its place.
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

        /// <summary>
        /// Raised once for each changed property, with that property's name. A setter that finds no
        /// change raises nothing, so a listener cannot tell that the same value was assigned again.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes the subscribed handlers in turn on the calling thread. The caption field is set
        /// before this call, so a handler that throws leaves the new caption in place, and the
        /// exception reaches whoever set the property.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // Reading the event into a local once keeps the null check and the call on the same
            // delegate, even if handlers are removed on another thread in between.
            var handler = PropertyChanged;
            if (handler != null)
            {
                // Each raise builds new event arguments carrying the name of the one property that
                // changed, never a null or empty name that would mean all properties.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
