/*
 * Holds one appointment's values as bindable properties, each backed by a private field. Each
 * setter stores the new value and raises PropertyChanged with its own property name through
 * OnPropertyChanged, but only when the value differs from the stored one. No property depends on
 * another, so a change raises exactly one notification.
 */
using System;
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// One appointment of the appointment search's result; its members are the result grid's
    /// columns.
    /// </summary>
    public class AppointmentViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Every backing field is a reference or nullable type, so a new instance reads null in
        /// every column until its properties are set.
        /// </summary>
        private DateTime? _AppointmentDate;
        private DateTime? _AppointmentTime;
        private string _Description;
        private string _Gender;
        private string _PatientCode;
        private string _PatientName;
        private DateTime? _Birthdate;
        private int? _LocationId;
        private string _LocationName;
        private string _OrderNumber;
        private string _UserField1;
        private string _UserField2;
        private string _UserField3;
        private string _UserField4;
        private string _UserField5;

        public DateTime? AppointmentDate
        {
            get { return _AppointmentDate; }
            set
            {
                // The lifted != compares DateTime values by ticks and ignores Kind, so setting the
                // same moment with a different Kind stores nothing and raises no event; null
                // against null counts as equal.
                if (_AppointmentDate != value)
                {
                    _AppointmentDate = value;
                    OnPropertyChanged(nameof(AppointmentDate));
                }
            }
        }

        public DateTime? AppointmentTime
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

        public string Description
        {
            get { return _Description; }
            set
            {
                // String != compares contents, so assigning an equal string held in another
                // instance raises nothing, while null and "" differ and do raise.
                if (_Description != value)
                {
                    _Description = value;
                    OnPropertyChanged(nameof(Description));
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

        public string PatientCode
        {
            get { return _PatientCode; }
            set
            {
                if (_PatientCode != value)
                {
                    _PatientCode = value;
                    OnPropertyChanged(nameof(PatientCode));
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

        public int? LocationId
        {
            get { return _LocationId; }
            set
            {
                // null and 0 are different values here, so clearing a location id of 0 raises a
                // change.
                if (_LocationId != value)
                {
                    _LocationId = value;
                    OnPropertyChanged(nameof(LocationId));
                }
            }
        }

        public string LocationName
        {
            get { return _LocationName; }
            set
            {
                if (_LocationName != value)
                {
                    _LocationName = value;
                    OnPropertyChanged(nameof(LocationName));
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
        /// Raised synchronously on the thread that called the setter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first keeps a handler removed between the null check and the
            // call from causing a NullReferenceException.
            var handler = PropertyChanged;
            if (handler != null)
            {
                // Each call gets new event args carrying the name passed in, which nameof keeps in
                // step with renamed properties.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
