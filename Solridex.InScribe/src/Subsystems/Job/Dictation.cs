/*
 * Holds the editable details of one dictation job and reports every real change through
 * INotifyPropertyChanged. The details include account and order numbers, patient id, appointment
 * date, a STAT flag, URI references and five free user fields. Each setter compares the incoming
 * value with the stored field. It stores the value and raises PropertyChanged only when the two
 * differ, so a binding sees one event per actual change and none for repeated writes. Clone builds
 * a new instance through the same setters, copying each value or reference.
 */
using System;
using System.ComponentModel;

namespace Solridex.InScribe.Subsystems.Job
{
    /// <summary>
    /// Bindable model; a new instance starts with every field null, so all properties read null
    /// until set.
    /// </summary>
    public class Dictation : INotifyPropertyChanged
    {
        #region Private Data

        /// <summary>
        /// Backing fields for the properties below; only the setters write them, which keeps every
        /// change paired with a notification.
        /// </summary>
        private string _AccountNumber;
        private DateTimeOffset? _AppointmentDate;
        private Uri _Client;
        private string _Comment;
        private Uri _DictationSource;
        private Uri _DocumentType;
        private bool? _IsStat;
        private Uri _Location;
        private string _OrderNumber;
        private string _PatientId;
        private Uri _User;
        private string _UserField1;
        private string _UserField2;
        private string _UserField3;
        private string _UserField4;
        private string _UserField5;

        #endregion

        public string AccountNumber
        {
            get { return _AccountNumber; }
            set
            {
                // String != compares contents, so assigning equal text held in a different string
                // instance is treated as no change and raises nothing.
                if (_AccountNumber != value)
                {
                    _AccountNumber = value;
                    OnPropertyChanged("AccountNumber");
                }
            }
        }

        public DateTimeOffset? AppointmentDate
        {
            get { return _AppointmentDate; }
            set
            {
                // The lifted DateTimeOffset comparison treats null as equal only to null and
                // compares non-null values by instant, not by offset. An existing 10:00 +00:00 and
                // a new 11:00 +01:00 are equal, so the new value is dropped and the old offset is
                // kept.
                if (_AppointmentDate != value)
                {
                    _AppointmentDate = value;
                    OnPropertyChanged("AppointmentDate");
                }
            }
        }

        public Uri Client
        {
            get { return _Client; }
            set
            {
                // Uri's != operator compares URI values rather than references, so a distinct Uri
                // object for the same address does not count as a change.
                if (_Client != value)
                {
                    _Client = value;
                    OnPropertyChanged("Client");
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

        public Uri DictationSource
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

        public Uri DocumentType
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
                // Three states: moving between null, false and true is each a change, so clearing
                // a set flag back to null raises the event.
                if (_IsStat != value)
                {
                    _IsStat = value;
                    OnPropertyChanged("IsStat");
                }
            }
        }

        public Uri Location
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

        public Uri User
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

        #region INotifyPropertyChangedMembers

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name only when a handler is attached; the string
        /// must match the property name exactly, since listeners look properties up by it.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Builds the copy through the public setters; the new object has no subscribers yet, so
        /// those writes raise nothing, and the Uri properties of both objects refer to the same Uri
        /// instances.
        /// </summary>
        public Dictation Clone()
        {
            return new Dictation()
            {
                AccountNumber = this.AccountNumber,
                AppointmentDate = this.AppointmentDate,
                Client = this.Client,
                Comment = this.Comment,
                DictationSource = this.DictationSource,
                DocumentType = this.DocumentType,
                IsStat = this.IsStat,
                Location = this.Location,
                OrderNumber = this.OrderNumber,
                PatientId = this.PatientId,
                User = this.User,
                UserField1 = this.UserField1,
                UserField2 = this.UserField2,
                UserField3 = this.UserField3,
                UserField4 = this.UserField4,
                UserField5 = this.UserField5,
            };
        }
    }
}
