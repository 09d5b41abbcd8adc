using System;
using System.ComponentModel;
using System.Linq;

namespace Solridex.InScribe.Subsystems.Job
{
    /// <summary>
    /// Represents a patient visit (encounter) retrieved from the Information Services (IS) database.
    /// </summary>
    /// <remarks>
    /// <para>
    /// A patient visit contains detailed data about the Patient (client user) as well as the particulars about 
    /// the visit itself. InScribe Jobs, which usually contain a PatientVisit pseudonym, 
    /// can but do not have to be associated with a patient visit. Patient visit name-values will be rendered in 
    /// a variety of ways, often combined with the values in the Orders, within the end product (report) as 
    /// exposed in the end product (report) templates.
    /// </para>
    /// </remarks>
    /// <seealso cref="PatientOrder"/>
    /// <seealso cref="Job"/>
    public class PatientVisit : INotifyPropertyChanged
    {
        #region Member Variables
        /// <summary>
        /// Every field is written only through its property setter, which notifies only when the
        /// value actually changes. Each field also has a matching assignment in Clone; adding a
        /// field means adding both, or copies will carry null for it.
        /// </summary>
        private System.Uri _Id;
        private System.Uri _Type;
        private System.Uri _Location;
        private System.Uri _Patient;
        private Nullable<System.DateTimeOffset> _AppointmentDate;
        private string _Description;
        private string _OrderNumber;
        private string _UserField1;
        private string _UserField2;
        private string _UserField3;
        private string _UserField4;
        private string _UserField5;
        private Nullable<System.DateTimeOffset> _AdmitDate;
        private Nullable<System.DateTimeOffset> _DischargeDate;
        private string _AccountNumber;
        private string _Room;
        private string _Bed;
        private string _Floor;
        private string _Facility;
        private string _PatientLocation;
        private string _PatientClass;
        private string _PatientType;
        private string _ReferringPhysician;
        private string _AttendingPhysician;
        private string _ConsultingPhysician;
        private string _AdmittingPhysician;
        private string _PrimaryCarePhysician;
        private string _AppointmentStatusID;
        private string _AppointmentClientCode;
        #endregion

        /// <summary>
        /// Handlers attach to this instance alone, and a clone starts with an empty invocation
        /// list.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Id of the visit: v12345678
        /// </summary>
        public System.Uri Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                // Uri's != compares addresses by value, not by reference. Reassigning an equal Uri
                // built elsewhere keeps the stored instance and raises nothing.
                if ((this._Id != value))
                {
                    this._Id = value;
                    // The event is raised after the field is updated, so handlers read the new
                    // value. The name string has to match the property name exactly for WPF
                    // bindings to refresh.
                    this.OnPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// Identifies the per-facility visit number assigned by HIM (Idn = 1168...) 
        /// </summary>
        public System.Uri Type
        {
            get
            {
                return this._Type;
            }
            set
            {
                if ((this._Type != value))
                {
                    this._Type = value;
                    this.OnPropertyChanged("Type");
                }
            }
        }
        /// <summary>
        /// Link to the Facility Location to which this visit belongs facility123456
        /// </summary>
        public System.Uri Location
        {
            get
            {
                return this._Location;
            }
            set
            {
                if ((this._Location != value))
                {
                    this._Location = value;
                    this.OnPropertyChanged("Location");
                }
            }
        }
        /// <summary>
        /// Unique identifier of the patient associated with the visit: p123456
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
        /// Indicates the date for the patient's visit
        /// </summary>
        public Nullable<System.DateTimeOffset> AppointmentDate
        {
            get
            {
                return this._AppointmentDate;
            }
            set
            {
                // Nullable comparison: null to null is no change, while null to a date and back
                // are changes. DateTimeOffset compares instants, so 09:00 -05:00 replacing 14:00
                // +00:00 counts as equal. The stored offset is kept and nothing is announced.
                if ((this._AppointmentDate != value))
                {
                    this._AppointmentDate = value;
                    this.OnPropertyChanged("AppointmentDate");
                }
            }
        }
        /// <summary>
        /// General description of the visit if appropriate.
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
        /// HIM number from HL7 patient visit - 
        /// usually associated with a specific order for some work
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
        /// Date and time that the patient was admitted — not necessarily the date and time the patient 
        /// actually arrived at the location 
        /// </summary>
        public Nullable<System.DateTimeOffset> AdmitDate
        {
            get
            {
                return this._AdmitDate;
            }
            set
            {
                // This setter accepts any value regardless of DischargeDate, and either may be
                // null on its own. The same instant-based comparison applies.
                if ((this._AdmitDate != value))
                {
                    this._AdmitDate = value;
                    this.OnPropertyChanged("AdmitDate");
                }
            }
        }
        /// <summary>
        /// Date and time that a patient was/will be discharged
        /// </summary>
        public Nullable<System.DateTimeOffset> DischargeDate
        {
            get
            {
                return this._DischargeDate;
            }
            set
            {
                // An equal instant given in another offset is treated as no change, so the
                // previously stored offset remains.
                if ((this._DischargeDate != value))
                {
                    this._DischargeDate = value;
                    this.OnPropertyChanged("DischargeDate");
                }
            }
        }
        /// <summary>
        /// The patient's account number for this visit/admission.
        /// </summary>
        public string AccountNumber
        {
            get
            {
                return this._AccountNumber;
            }
            set
            {
                // String comparison is ordinal and case-sensitive, with null and "" treated as
                // distinct. Setting "" over null therefore notifies.
                if ((this._AccountNumber != value))
                {
                    this._AccountNumber = value;
                    this.OnPropertyChanged("AccountNumber");
                }
            }
        }
        /// <summary>
        /// In an inpatient setting, a room number
        /// </summary>
        public string Room
        {
            get
            {
                return this._Room;
            }
            set
            {
                // Room, Bed and Floor are set independently, and changing one raises only its own
                // name. A display that combines them must listen for each.
                if ((this._Room != value))
                {
                    this._Room = value;
                    this.OnPropertyChanged("Room");
                }
            }
        }
        /// <summary>
        /// In an inpatient setting, the bed number for the patient
        /// </summary>
        public string Bed
        {
            get
            {
                return this._Bed;
            }
            set
            {
                if ((this._Bed != value))
                {
                    this._Bed = value;
                    this.OnPropertyChanged("Bed");
                }
            }
        }
        /// <summary>
        /// Node identifier of the floor the patient is on 
        /// </summary>
        public string Floor
        {
            get
            {
                return this._Floor;
            }
            set
            {
                if ((this._Floor != value))
                {
                    this._Floor = value;
                    this.OnPropertyChanged("Floor");
                }
            }
        }
        /// <summary>
        /// Node identifier of the facility at which the patient is/will be staying
        /// </summary>
        public string Facility
        {
            get
            {
                return this._Facility;
            }
            set
            {
                if ((this._Facility != value))
                {
                    this._Facility = value;
                    this.OnPropertyChanged("Facility");
                }
            }
        }
        /// <summary>
        /// Client Unique Code
        /// </summary>
        public string PatientLocation
        {
            get
            {
                return this._PatientLocation;
            }
            set
            {
                if ((this._PatientLocation != value))
                {
                    this._PatientLocation = value;
                    this.OnPropertyChanged("PatientLocation");
                }
            }
        }
        /// <summary>
        /// Identifies the class of patient - For exampletype I (inpatient) could be one patient class, and ED (EmergencyDepartment) could be another patient class. Reserved for site use
        /// </summary>
        public string PatientClass
        {
            get
            {
                return this._PatientClass;
            }
            set
            {
                if ((this._PatientClass != value))
                {
                    this._PatientClass = value;
                    this.OnPropertyChanged("PatientClass");
                }
            }
        }
        /// <summary>
        /// Identifies the type of patient - For exampleIP (inpatient) could be one patient type, and OP (outpatient) could be another patient type. Reserved for site use
        /// </summary>
        public string PatientType
        {
            get
            {
                return this._PatientType;
            }
            set
            {
                if ((this._PatientType != value))
                {
                    this._PatientType = value;
                    this.OnPropertyChanged("PatientType");
                }
            }
        }
        /// <summary>
        /// Name of the physician referring the patient for treatment
        /// </summary>
        public string ReferringPhysician
        {
            get
            {
                return this._ReferringPhysician;
            }
            set
            {
                if ((this._ReferringPhysician != value))
                {
                    this._ReferringPhysician = value;
                    this.OnPropertyChanged("ReferringPhysician");
                }
            }
        }
        /// <summary>
        /// Name of the physician that will or is attending the patient. 
        /// </summary>
        public string AttendingPhysician
        {
            get
            {
                return this._AttendingPhysician;
            }
            set
            {
                if ((this._AttendingPhysician != value))
                {
                    this._AttendingPhysician = value;
                    this.OnPropertyChanged("AttendingPhysician");
                }
            }
        }
        /// <summary>
        /// Name of the physician that reviews and interprets the appointment's study
        /// </summary>
        public string ConsultingPhysician
        {
            get
            {
                return this._ConsultingPhysician;
            }
            set
            {
                if ((this._ConsultingPhysician != value))
                {
                    this._ConsultingPhysician = value;
                    this.OnPropertyChanged("ConsultingPhysician");
                }
            }
        }
        /// <summary>
        /// Name of the physician that admitted the patient 
        /// </summary>
        public string AdmittingPhysician
        {
            get
            {
                return this._AdmittingPhysician;
            }
            set
            {
                if ((this._AdmittingPhysician != value))
                {
                    this._AdmittingPhysician = value;
                    this.OnPropertyChanged("AdmittingPhysician");
                }
            }
        }
        /// <summary>
        /// Name of the physician that is responsible for the patient's reviews and interprets the appointment's study
        /// </summary>
        public string PrimaryCarePhysician
        {
            get
            {
                return this._PrimaryCarePhysician;
            }
            set
            {
                if ((this._PrimaryCarePhysician != value))
                {
                    this._PrimaryCarePhysician = value;
                    this.OnPropertyChanged("PrimaryCarePhysician");
                }
            }
        }
        /// <summary>
        /// Will be deprecated in InScribe 6.0 SP2
        /// </summary>
        public string AppointmentStatusID
        {
            get
            {
                return this._AppointmentStatusID;
            }
            set
            {
                if ((this._AppointmentStatusID != value))
                {
                    this._AppointmentStatusID = value;
                    this.OnPropertyChanged("AppointmentStatusID");
                }
            }
        }
        /// <summary>
        /// Will be deprecated in InScribe 6.0 SP2
        /// </summary>
        public string AppointmentClientCode
        {
            get
            {
                return this._AppointmentClientCode;
            }
            set
            {
                if ((this._AppointmentClientCode != value))
                {
                    this._AppointmentClientCode = value;
                    this.OnPropertyChanged("AppointmentClientCode");
                }
            }
        }
        private void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local before the null check. It then cannot become null
            // between the check and the call if a subscriber unsubscribes on another thread.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null))
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Clone the current instance of the model into a new, unique, instance.
        /// </summary>
        public PatientVisit Clone()
        {
            // The fresh instance has no subscribers, so the setter calls below fire no events. No
            // setter reads another field, so the order of these lines carries no meaning.
            var clone = new PatientVisit();
            // Uri and string references are shared with the original, which is harmless because
            // both types are immutable. The nullable dates are value types and are copied
            // outright.
            clone.Id = Id;
            clone.Type = Type;
            clone.Location = Location;
            clone.Patient = Patient;
            clone.AppointmentDate = AppointmentDate;
            clone.Description = Description;
            clone.OrderNumber = OrderNumber;
            clone.UserField1 = UserField1;
            clone.UserField2 = UserField2;
            clone.UserField3 = UserField3;
            clone.UserField4 = UserField4;
            clone.UserField5 = UserField5;
            clone.AdmitDate = AdmitDate;
            clone.DischargeDate = DischargeDate;
            clone.AccountNumber = AccountNumber;
            clone.Room = Room;
            clone.Bed = Bed;
            clone.Floor = Floor;
            clone.Facility = Facility;
            clone.PatientLocation = PatientLocation;
            clone.PatientClass = PatientClass;
            clone.PatientType = PatientType;
            clone.ReferringPhysician = ReferringPhysician;
            clone.AttendingPhysician = AttendingPhysician;
            clone.ConsultingPhysician = ConsultingPhysician;
            clone.AdmittingPhysician = AdmittingPhysician;
            clone.PrimaryCarePhysician = PrimaryCarePhysician;
            // These are copied like every other field, so a clone carries the full visit state.
            clone.AppointmentStatusID = AppointmentStatusID;
            clone.AppointmentClientCode = AppointmentClientCode;

            // The result equals the original field by field but is a separate object; editing
            // either afterwards does not affect the other.
            return clone;
        }
    }
}
