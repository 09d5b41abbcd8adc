using System;
using System.Collections.Generic;

namespace Solridex.InScribe.Subsystems.Job
{
    /// <summary>
    /// A person or business a job's transcription goes to (a copy recipient, the referring or
    /// primary care physician). DeliveryType is the service's delivery code.
    /// </summary>
    public class Associate
    {
        public Uri Id { get; set; }
        public string Code { get; set; }
        public string BusinessName { get; set; }
        public string Company { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public string Greeting { get; set; }
        public string Specialty { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public int? DeliveryType { get; set; }
        public bool AutoFax { get; set; }
        public bool AddAssociate { get; set; }
        public bool IsInformal { get; set; }
        public bool IsPCPForPatient { get; set; }
        public bool IsPrimary { get; set; }
        public AssociateCreationType? AssociateCreationType { get; set; }
        public List<Uri> AssociateTypes { get; set; }
        public Uri ReferralLocation { get; set; }
        public Uri ReferralUser { get; set; }

        /// <summary>
        /// The type list is copied, so adding a type to the copy leaves this one as it is.
        /// </summary>
        public Associate Clone()
        {
            Associate clone = (Associate)this.MemberwiseClone();
            clone.AssociateTypes = this.AssociateTypes == null ? null : new List<Uri>(this.AssociateTypes);
            return clone;
        }
    }
}
