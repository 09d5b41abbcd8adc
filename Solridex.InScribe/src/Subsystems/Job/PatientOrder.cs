using System;
using System.ComponentModel;
using System.Linq;

namespace Solridex.InScribe.Subsystems.Job
{
    /// <summary>
    /// Represents a Patient Order associated with a Job. Retrieved from the Information Services database.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Patient orders provide detailed data about services or procedures that are to be performed for a 
    /// patient and for which InScribe Job's are produced.
    /// </para>
    /// </remarks>
    /// <seealso cref="PatientVisit"/>
    /// <seealso cref="Job"/>
    public class PatientOrder : INotifyPropertyChanged
    {
        #region Member Variables
        /// <summary>
        /// Each field below is written only by its property setter, and each has a matching line in
        /// Clone. A new field needs both, or copies will carry null for it.
        /// </summary>
        private System.Uri _Id;
        private System.Uri _Patient;
        private System.Uri _Appointment;
        private string _AccountNumber;
        private string _OrderNumber;
        private string _AccessionNumber;
        private string _OrderStatusCode;
        private Nullable<System.DateTimeOffset> _DateObserved;
        private Nullable<System.DateTimeOffset> _DateRequested;
        private string _ItemCode;
        private string _Description;
        private string _Notes;
        private string _UserField1;
        private string _UserField2;
        private string _UserField3;
        private string _UserField4;
        private string _UserField5;
        private string _OrderingPhysician;
        #endregion
        /// <summary>
        /// Subscribers are held only by this instance. Clone starts with none, so bindings to the
        /// original do not follow a copy.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Identifier of the Patient Order in format: r12345689
        /// </summary>
        public System.Uri Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                // System.Uri overloads != to compare by value. Assigning a different Uri object
                // with the same address neither replaces the stored reference nor raises the
                // event.
                if ((this._Id != value))
                {
                    this._Id = value;
                    // The event fires after the field is written, so a handler reading Id already
                    // sees the new value. The string must match the property name exactly, or WPF
                    // bindings will not refresh.
                    this.OnPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// Unique identifier of Patient with which the Patient Order is associated in format: p987123
        /// </summary>
        public System.Uri Patient
        {
            get
            {
                return this._Patient;
            }
            set
            {
                if ((this._Patient != value))
                {
                    this._Patient = value;
                    this.OnPropertyChanged("Patient");
                }
            }
        }
        /// <summary>
        /// Unique identifier of the appointment associated with the Patient Order
        /// </summary>
        public System.Uri Appointment
        {
            get
            {
                return this._Appointment;
            }
            set
            {
                if ((this._Appointment != value))
                {
                    this._Appointment = value;
                    this.OnPropertyChanged("Appointment");
                }
            }
        }
        /// <summary>
        /// Account number of the patient that ordered the work
        /// </summary>
        public string AccountNumber
        {
            get
            {
                return this._AccountNumber;
            }
            set
            {
                // String != is an ordinal, case-sensitive comparison, so "abc" to "ABC" counts as
                // a change. Null and "" are different values, so switching between them also
                // notifies.
                if ((this._AccountNumber != value))
                {
                    this._AccountNumber = value;
                    this.OnPropertyChanged("AccountNumber");
                }
            }
        }
        /// <summary>
        /// Unique number assigned to Patient Order
        /// </summary>
        public string OrderNumber
        {
            get
            {
                return this._OrderNumber;
            }
            set
            {
                if ((this._OrderNumber != value))
                {
                    this._OrderNumber = value;
                    this.OnPropertyChanged("OrderNumber");
                }
            }
        }
        /// <summary>
        /// Unique number assigned by the radiology department to the Order
        /// </summary>
        public string AccessionNumber
        {
            get
            {
                return this._AccessionNumber;
            }
            set
            {
                if ((this._AccessionNumber != value))
                {
                    this._AccessionNumber = value;
                    this.OnPropertyChanged("AccessionNumber");
                }
            }
        }
        /// <summary>
        /// Indicates the order's current status, such as: pending, aborted, completed, cancelled
        /// </summary>
        public string OrderStatusCode
        {
            get
            {
                return this._OrderStatusCode;
            }
            set
            {
                if ((this._OrderStatusCode != value))
                {
                    this._OrderStatusCode = value;
                    this.OnPropertyChanged("OrderStatusCode");
                }
            }
        }
        /// <summary>
        /// Normally indicates the date the item being ordered is performed (e.g., date of x-ray)
        /// </summary>
        public Nullable<System.DateTimeOffset> DateObserved
        {
            get
            {
                return this._DateObserved;
            }
            set
            {
                // Nullable comparison: null to null is no change, while null to a value or back is
                // a change. DateTimeOffset equality compares the UTC instant, so 10:00 +02:00
                // replacing 08:00 +00:00 counts as equal. The old offset stays and no event fires.
                if ((this._DateObserved != value))
                {
                    this._DateObserved = value;
                    this.OnPropertyChanged("DateObserved");
                }
            }
        }
        /// <summary>
        /// Normally indicates the date the order was placed
        /// </summary>
        public Nullable<System.DateTimeOffset> DateRequested
        {
            get
            {
                return this._DateRequested;
            }
            set
            {
                // DateObserved's rule applies here too: a value naming the same instant in another
                // offset is ignored.
                if ((this._DateRequested != value))
                {
                    this._DateRequested = value;
                    this.OnPropertyChanged("DateRequested");
                }
            }
        }
        /// <summary>
        /// Identifies the primary service or procedure associated with a Patient Order
        /// </summary>
        public string ItemCode
        {
            get
            {
                return this._ItemCode;
            }
            set
            {
                if ((this._ItemCode != value))
                {
                    this._ItemCode = value;
                    this.OnPropertyChanged("ItemCode");
                }
            }
        }
        /// <summary>
        /// Client Use Only: General description of the order
        /// </summary>
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                if ((this._Description != value))
                {
                    this._Description = value;
                    this.OnPropertyChanged("Description");
                }
            }
        }
        /// <summary>
        /// State or national provider identification for the referring physician
        /// </summary>
        public string Notes
        {
            get
            {
                return this._Notes;
            }
            set
            {
                if ((this._Notes != value))
                {
                    this._Notes = value;
                    this.OnPropertyChanged("Notes");
                }
            }
        }
        /// <summary>
        /// Client Use Only: Primary field reserved for a client and can be displayed in the user interface
        /// </summary>
        public string UserField1
        {
            get
            {
                return this._UserField1;
            }
            set
            {
                if ((this._UserField1 != value))
                {
                    this._UserField1 = value;
                    this.OnPropertyChanged("UserField1");
                }
            }
        }
        /// <summary>
        /// Client Use Only: Secondary field reserved for a client and can be displayed in the user interface
        /// </summary>
        public string UserField2
        {
            get
            {
                return this._UserField2;
            }
            set
            {
                if ((this._UserField2 != value))
                {
                    this._UserField2 = value;
                    this.OnPropertyChanged("UserField2");
                }
            }
        }
        /// <summary>
        /// Client Use Only: Secondary field reserved for a client and can be displayed in the user interface
        /// </summary>
        public string UserField3
        {
            get
            {
                return this._UserField3;
            }
            set
            {
                if ((this._UserField3 != value))
                {
                    this._UserField3 = value;
                    this.OnPropertyChanged("UserField3");
                }
            }
        }
        /// <summary>
        /// Client Use Only: Secondary field reserved for a client and can be displayed in the user interface
        /// </summary>
        public string UserField4
        {
            get
            {
                return this._UserField4;
            }
            set
            {
                if ((this._UserField4 != value))
                {
                    this._UserField4 = value;
                    this.OnPropertyChanged("UserField4");
                }
            }
        }
        /// <summary>
        /// Client Use Only: Secondary field reserved for a client and can be displayed in the user interface
        /// </summary>
        public string UserField5
        {
            get
            {
                return this._UserField5;
            }
            set
            {
                if ((this._UserField5 != value))
                {
                    this._UserField5 = value;
                    this.OnPropertyChanged("UserField5");
                }
            }
        }
        /// <summary>
        /// The first and last name of the physician who ordered the work
        /// </summary>
        public string OrderingPhysician
        {
            get
            {
                return this._OrderingPhysician;
            }
            set
            {
                if ((this._OrderingPhysician != value))
                {
                    this._OrderingPhysician = value;
                    this.OnPropertyChanged("OrderingPhysician");
                }
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first. A subscriber removed on another thread
            // between the null check and the call then cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null))
            {
                // Nothing is raised when no one is subscribed, and each change gets its own
                // PropertyChangedEventArgs.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Clone the current instance of the model into a new, unique, instance.
        /// </summary>
        public PatientOrder Clone()
        {
            // The new instance has no subscribers yet, so the setter calls below raise nothing.
            // Their order does not matter, since no setter reads another field.
            var clone = new PatientOrder();
            clone.AccessionNumber = AccessionNumber;
            clone.AccountNumber = AccountNumber;
            clone.Appointment = Appointment;
            clone.DateObserved = DateObserved;
            clone.DateRequested = DateRequested;
            clone.Description = Description;
            // Uri and string are immutable and the dates are value types. Sharing these values
            // still leaves the clone unaffected by later changes to the original.
            clone.Id = Id;
            clone.ItemCode = ItemCode;
            clone.Notes = Notes;
            clone.OrderNumber = OrderNumber;
            clone.OrderStatusCode = OrderStatusCode;
            clone.Patient = Patient;
            clone.UserField1 = UserField1;
            clone.UserField2 = UserField2;
            clone.UserField3 = UserField3;
            clone.UserField4 = UserField4;
            clone.UserField5 = UserField5;
            clone.OrderingPhysician = OrderingPhysician;

            // The copy matches the original field by field but is a separate object; setting a
            // property on either afterwards leaves the other as it was.
            return clone;
        }
    }
}
