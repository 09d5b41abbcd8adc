/*
 * Holds one carbon-copy recipient for binding: identity, name parts, address and contact fields,
 * delivery flags and its list of types, each raising PropertyChanged only when its value changes.
 * FullName is the one computed value; it falls back to a name built from the parts while no name
 * was given. Clone and Update copy whole recipients, so an edit can be made on a copy and later
 * poured back into the instance a list holds. UpdateAssociateFlags copies only the delivery flags,
 * and UpdateGreeting writes Greeting from the prefix and last name.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Solridex.Core;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// A carbon-copy recipient of the transcription (an associate of the client, a clinician from
    /// the directory, the patient or "To Whom It May Concern"), as the lists and the details
    /// window show and edit it. AssociateCreationType tells where it came from.
    /// </summary>
    public class AssociateViewModel : INotifyPropertyChanged
    {
        private Uri _Id;
        private string _Code;
        private AssociateCreationType? _AssociateCreationType;
        /// <summary>
        /// Null means no name was given, so the FullName getter builds one; an empty string is not
        /// null and is returned as it stands.
        /// </summary>
        private string _FullName;
        private string _FirstName;
        private string _MiddleName;
        private string _LastName;
        private string _Prefix;
        private string _Suffix;
        private string _Greeting;
        private string _BusinessName;
        private string _Company;
        private string _Specialty;
        private string _Address1;
        private string _Address2;
        private string _Address3;
        private string _City;
        private string _State;
        private string _ZipCode;
        private string _Phone;
        private string _Fax;
        private string _Email;
        private Uri _DeliveryType;
        private bool _AutoFax;
        private bool _AddAssociate;
        private bool _IsInformal;
        private bool _IsPCPForPatient;
        private bool _IsPrimary;
        private Uri _ReferralLocation;
        private Uri _ReferralUser;
        /// <summary>
        /// May be null; Update and Clone keep null as null rather than making an empty list.
        /// </summary>
        private ObservableCollection<AssociateTypeViewModel> _AssociateTypes;

        /// <summary>
        /// Compared with Uri's equality operator, as are the other Uri properties below, so an
        /// equal Uri in a new instance is not stored and raises nothing.
        /// </summary>
        public Uri Id
        {
            get { return _Id; }
            set
            {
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
                if (_Code != value)
                {
                    _Code = value;
                    OnPropertyChanged(nameof(Code));
                }
            }
        }

        /// <summary>
        /// Nullable, so null is a state of its own: the lifted comparison treats null and any enum
        /// value as different and raises on a change from one to the other.
        /// </summary>
        public AssociateCreationType? AssociateCreationType
        {
            get { return _AssociateCreationType; }
            set
            {
                if (_AssociateCreationType != value)
                {
                    _AssociateCreationType = value;
                    OnPropertyChanged(nameof(AssociateCreationType));
                }
            }
        }

        /// <summary>
        /// Where no full name was given (a clinician from the directory, one typed into the
        /// details window), it is made from the name's parts.
        /// </summary>
        public string FullName
        {
            // The setter compares and stores only the field. Setting FullName to null while it is
            // null raises nothing, even though the shown name may have changed. Setting a part
            // such as FirstName or LastName raises only that part's event, never FullName's, so a
            // view bound to FullName is refreshed only when FullName is set or Update runs.
            get { return _FullName ?? NameExtensions.GetClinicianFullName(FirstName, MiddleName, LastName, Suffix, false); }
            set
            {
                if (_FullName != value)
                {
                    _FullName = value;
                    OnPropertyChanged(nameof(FullName));
                }
            }
        }

        /// <summary>
        /// The name parts are stored as given, untrimmed; UpdateGreeting trims LastName and Prefix
        /// itself, while the FullName fallback receives them unchanged.
        /// </summary>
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

        public string Prefix
        {
            get { return _Prefix; }
            set
            {
                if (_Prefix != value)
                {
                    _Prefix = value;
                    OnPropertyChanged(nameof(Prefix));
                }
            }
        }

        public string Suffix
        {
            get { return _Suffix; }
            set
            {
                if (_Suffix != value)
                {
                    _Suffix = value;
                    OnPropertyChanged(nameof(Suffix));
                }
            }
        }

        /// <summary>
        /// A stored value, not a computed one: changing the name parts leaves it as it was until
        /// UpdateGreeting runs or Greeting is set.
        /// </summary>
        public string Greeting
        {
            get { return _Greeting; }
            set
            {
                if (_Greeting != value)
                {
                    _Greeting = value;
                    OnPropertyChanged(nameof(Greeting));
                }
            }
        }

        public string BusinessName
        {
            get { return _BusinessName; }
            set
            {
                if (_BusinessName != value)
                {
                    _BusinessName = value;
                    OnPropertyChanged(nameof(BusinessName));
                }
            }
        }

        public string Company
        {
            get { return _Company; }
            set
            {
                if (_Company != value)
                {
                    _Company = value;
                    OnPropertyChanged(nameof(Company));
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

        /// <summary>
        /// The address, contact and business fields are plain strings with no validation or
        /// normalisation; any value, including null, is stored and compared by content.
        /// </summary>
        public string Address1
        {
            get { return _Address1; }
            set
            {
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

        public string Phone
        {
            get { return _Phone; }
            set
            {
                if (_Phone != value)
                {
                    _Phone = value;
                    OnPropertyChanged(nameof(Phone));
                }
            }
        }

        public string Fax
        {
            get { return _Fax; }
            set
            {
                if (_Fax != value)
                {
                    _Fax = value;
                    OnPropertyChanged(nameof(Fax));
                }
            }
        }

        public string Email
        {
            get { return _Email; }
            set
            {
                if (_Email != value)
                {
                    _Email = value;
                    OnPropertyChanged(nameof(Email));
                }
            }
        }

        /// <summary>
        /// A Uri, so it follows the same value comparison as Id.
        /// </summary>
        public Uri DeliveryType
        {
            get { return _DeliveryType; }
            set
            {
                if (_DeliveryType != value)
                {
                    _DeliveryType = value;
                    OnPropertyChanged(nameof(DeliveryType));
                }
            }
        }

        /// <summary>
        /// The five bools starting here are exactly the set UpdateAssociateFlags copies; being
        /// plain bools, they all start false on a new instance.
        /// </summary>
        public bool AutoFax
        {
            get { return _AutoFax; }
            set
            {
                if (_AutoFax != value)
                {
                    _AutoFax = value;
                    OnPropertyChanged(nameof(AutoFax));
                }
            }
        }

        public bool AddAssociate
        {
            get { return _AddAssociate; }
            set
            {
                if (_AddAssociate != value)
                {
                    _AddAssociate = value;
                    OnPropertyChanged(nameof(AddAssociate));
                }
            }
        }

        public bool IsInformal
        {
            get { return _IsInformal; }
            set
            {
                if (_IsInformal != value)
                {
                    _IsInformal = value;
                    OnPropertyChanged(nameof(IsInformal));
                }
            }
        }

        public bool IsPCPForPatient
        {
            get { return _IsPCPForPatient; }
            set
            {
                if (_IsPCPForPatient != value)
                {
                    _IsPCPForPatient = value;
                    OnPropertyChanged(nameof(IsPCPForPatient));
                }
            }
        }

        public bool IsPrimary
        {
            get { return _IsPrimary; }
            set
            {
                if (_IsPrimary != value)
                {
                    _IsPrimary = value;
                    OnPropertyChanged(nameof(IsPrimary));
                }
            }
        }

        /// <summary>
        /// ReferralLocation and ReferralUser sit beside the flags but are not among them:
        /// UpdateAssociateFlags leaves them untouched, and only Update copies them.
        /// </summary>
        public Uri ReferralLocation
        {
            get { return _ReferralLocation; }
            set
            {
                if (_ReferralLocation != value)
                {
                    _ReferralLocation = value;
                    OnPropertyChanged(nameof(ReferralLocation));
                }
            }
        }

        public Uri ReferralUser
        {
            get { return _ReferralUser; }
            set
            {
                if (_ReferralUser != value)
                {
                    _ReferralUser = value;
                    OnPropertyChanged(nameof(ReferralUser));
                }
            }
        }

        /// <summary>
        /// Compared by reference: assigning a new collection with the same items still raises the
        /// event. Adding or removing items in the current collection raises no event for this
        /// property; the collection reports those changes itself.
        /// </summary>
        public ObservableCollection<AssociateTypeViewModel> AssociateTypes
        {
            get { return _AssociateTypes; }
            set
            {
                if (_AssociateTypes != value)
                {
                    _AssociateTypes = value;
                    OnPropertyChanged(nameof(AssociateTypes));
                }
            }
        }

        /// <summary>
        /// A copy to edit, so the job's associate changes only when the edit is kept (Update). The
        /// copy has its own type list holding the same type view models.
        /// </summary>
        public AssociateViewModel Clone()
        {
            // The new instance has no subscribers yet, so the events Update raises while filling
            // it reach nobody.
            var clone = new AssociateViewModel();
            clone.Update(this);
            return clone;
        }

        /// <summary>
        /// Takes every value of the other associate, so an entry bound in a list keeps its place
        /// and selection while its content is replaced.
        /// </summary>
        public void Update(AssociateViewModel other)
        {
            // The other associate must not be null, because this first read would throw before
            // anything is copied. Each assignment goes through its setter, so each change raises
            // its own event at once and a handler may see the object only partly updated; values
            // that are already equal raise nothing.
            Id = other.Id;
            Code = other.Code;
            AssociateCreationType = other.AssociateCreationType;
            // The name given, not one made from the parts: edited parts still make it.
            FullName = other._FullName;
            FirstName = other.FirstName;
            MiddleName = other.MiddleName;
            LastName = other.LastName;
            Prefix = other.Prefix;
            Suffix = other.Suffix;
            Greeting = other.Greeting;
            BusinessName = other.BusinessName;
            Company = other.Company;
            Specialty = other.Specialty;
            Address1 = other.Address1;
            Address2 = other.Address2;
            Address3 = other.Address3;
            City = other.City;
            State = other.State;
            ZipCode = other.ZipCode;
            Phone = other.Phone;
            Fax = other.Fax;
            Email = other.Email;
            DeliveryType = other.DeliveryType;
            AutoFax = other.AutoFax;
            AddAssociate = other.AddAssociate;
            IsInformal = other.IsInformal;
            IsPCPForPatient = other.IsPCPForPatient;
            IsPrimary = other.IsPrimary;
            ReferralLocation = other.ReferralLocation;
            ReferralUser = other.ReferralUser;
            // A fresh collection holding the same type items: adding or removing types here leaves
            // the other's list as it was, but editing a type item shows in both. Because the
            // collection is always new when the other has one, AssociateTypes raises its event
            // here even if the items are unchanged.
            AssociateTypes = other.AssociateTypes == null ? null : new ObservableCollection<AssociateTypeViewModel>(other.AssociateTypes);
            // A name made from the parts follows them.
            OnPropertyChanged(nameof(FullName));
        }

        /// <summary>
        /// Takes the other associate's flags (primary, PCP, informal, automatic fax, add to the
        /// client), so an associate generated in its place keeps how the copy is sent.
        /// </summary>
        public void UpdateAssociateFlags(AssociateViewModel other)
        {
            // Identity, names, address, contact details, referral Uris and types stay as they are,
            // and each flag raises only if it differs from this associate's.
            IsPrimary = other.IsPrimary;
            IsPCPForPatient = other.IsPCPForPatient;
            IsInformal = other.IsInformal;
            AutoFax = other.AutoFax;
            AddAssociate = other.AddAssociate;
        }

        /// <summary>
        /// Builds the greeting from the name: the prefix, or "Dr" since the directory's associates
        /// are clinicians, and the last name ("Dr Smith"); with punctuateGreeting the title ends
        /// with a period ("Dr. Smith"). Without a last name the full name is the greeting.
        /// </summary>
        public void UpdateGreeting(bool punctuateGreeting)
        {
            // A null, empty or whitespace last name leaves nothing to put after a title, so the
            // greeting falls back to FullName, which may itself be built from the parts when no
            // name was given.
            if (string.IsNullOrWhiteSpace(LastName))
            {
                Greeting = FullName;
                return;
            }

            // The prefix is trimmed first and then every trailing period is removed, so " Mrs. "
            // and "Mrs.." both become "Mrs" and the period below is added once, never doubled. A
            // whitespace-only prefix counts as none and gives "Dr".
            var title = string.IsNullOrWhiteSpace(Prefix) ? "Dr" : Prefix.Trim().TrimEnd('.');
            // Example: Prefix null, LastName " Lee " and punctuateGreeting true give "Dr" + "." +
            // " " + "Lee" = "Dr. Lee"; with false the result is "Dr Lee". The Greeting setter
            // raises only when the result differs from the stored greeting.
            Greeting = string.Format("{0}{1} {2}", title, punctuateGreeting ? "." : string.Empty, LastName.Trim());
        }

        /// <summary>
        /// Raised after each stored change, carrying the property's name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // A local copy of the delegate, so a handler removed on another thread after the check
            // cannot cause a null dereference.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
