/*
 * Holds the editable details of a dictation, such as patient, account, order, appointment and five
 * free user fields, plus client labels and a done flag. Every setter stores the value and raises
 * PropertyChanged with the property's name only when the new value differs from the stored one.
 * Bindings therefore refresh on real changes, and repeated assignments of the same value stay
 * silent. IsDone is the completion flag required by ICanBeDone.
 */
using System;
using System.ComponentModel;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Demographics
{
    public class DictationDetailsViewModel : INotifyPropertyChanged, ICanBeDone
    {
        /// <summary>
        /// Backing fields start at their defaults, so every string, the appointment date and IsStat
        /// read null until assigned.
        /// </summary>
        private string _AccountNumber;
        private DateTimeOffset? _AppointmentDate;
        private string _Comment;
        private string _DictationSource;
        private string _DocumentType;
        private bool? _IsStat;
        private string _Location;
        private string _OrderNumber;
        private string _PatientId;
        private string _User;
        private string _UserField1;
        private string _UserField2;
        private string _UserField3;
        private string _UserField4;
        private string _UserField5;

        public string AccountNumber
        {
            get { return _AccountNumber; }
            set
            {
                // String != compares contents ordinally, so assigning an equal string raises
                // nothing, while null and an empty string count as different and do raise a
                // change.
                if (_AccountNumber != value)
                {
                    _AccountNumber = value;
                    // The name passed must match the property name exactly for bindings to
                    // refresh; the same holds for every setter below.
                    OnPropertyChanged("AccountNumber");
                }
            }
        }


        public DateTimeOffset? AppointmentDate
        {
            get { return _AppointmentDate; }
            set
            {
                // Lifted DateTimeOffset comparison: two nulls are equal, null and a value differ,
                // and two values compare by instant, not offset. For example, holding 11:00 +01:00
                // and assigning 10:00 +00:00 counts as no change, so the stored offset stays
                // +01:00 and nothing is raised.
                if (_AppointmentDate != value)
                {
                    _AppointmentDate = value;
                    OnPropertyChanged("AppointmentDate");
                }
            }
        }


        public string Comment
        {
            get { return _Comment; }
            set
            {
                if (_Comment != value)
                {
                    _Comment = value;
                    OnPropertyChanged("Comment");
                }
            }
        }


        public string DictationSource
        {
            get { return _DictationSource; }
            set
            {
                if (_DictationSource != value)
                {
                    _DictationSource = value;
                    OnPropertyChanged("DictationSource");
                }
            }
        }


        public string DocumentType
        {
            get { return _DocumentType; }
            set
            {
                if (_DocumentType != value)
                {
                    _DocumentType = value;
                    OnPropertyChanged("DocumentType");
                }
            }
        }


        public bool? IsStat
        {
            get { return _IsStat; }
            set
            {
                // Three states: null, false and true all differ from one another, so going from
                // null to false raises a change.
                if (_IsStat != value)
                {
                    _IsStat = value;
                    OnPropertyChanged("IsStat");
                }
            }
        }


        public string Location
        {
            get { return _Location; }
            set
            {
                if (_Location != value)
                {
                    _Location = value;
                    OnPropertyChanged("Location");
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
                    OnPropertyChanged("OrderNumber");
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
                    OnPropertyChanged("PatientId");
                }
            }
        }


        public string User
        {
            get { return _User; }
            set
            {
                if (_User != value)
                {
                    _User = value;
                    OnPropertyChanged("User");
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
                    OnPropertyChanged("UserField1");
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
                    OnPropertyChanged("UserField2");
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
                    OnPropertyChanged("UserField3");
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
                    OnPropertyChanged("UserField4");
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
                    OnPropertyChanged("UserField5");
                }
            }
        }

        private ClientLabelsViewModel _Labels;
        public ClientLabelsViewModel Labels
        {
            get { return _Labels; }
            set
            {
                // For this class type, != compares references unless ClientLabelsViewModel defines
                // its own operator, so assigning a different object with equal contents still
                // raises Labels.
                if (_Labels != value)
                {
                    _Labels = value;
                    OnPropertyChanged("Labels");
                }
            }
        }

        private bool _IsDone;
        /// <summary>
        /// Part of ICanBeDone; setting it true repeatedly raises the change only the first time.
        /// </summary>
        public bool IsDone
        {
            get { return _IsDone; }
            set
            {
                if (_IsDone != value)
                {
                    _IsDone = value;
                    OnPropertyChanged("IsDone");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call reads the delegate once, so having no subscribers is a
            // no-op, and a handler removed between the check and the call cannot cause a null
            // dereference.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
