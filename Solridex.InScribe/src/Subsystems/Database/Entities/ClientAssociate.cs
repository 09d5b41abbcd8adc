/*
 * Stores an associate's contact details, flags, references, name parts and address as plain
 * settable properties with no logic, so nothing is checked or derived when a value is assigned.
 */
using System;
using System.Collections.Generic;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's Associate, with its name and address flattened.
    /// </summary>
    public class ClientAssociate : IEntity
    {
        public Uri Id { get; set; }
        public string Code { get; set; }
        public string BusinessName { get; set; }
        public string Company { get; set; }
        public string Email { get; set; }
        public string Fax { get; set; }
        public string Phone { get; set; }
        public string Greeting { get; set; }
        public string Specialty { get; set; }
        /// <summary>
        /// DeliveryType, ReferralLocation and ReferralUser are held as Uri links, not as names or
        /// embedded objects.
        /// </summary>
        public Uri DeliveryType { get; set; }
        /// <summary>
        /// These flags are nullable, so a missing value stays null and is kept apart from false.
        /// </summary>
        public bool? AddAssociate { get; set; }
        public bool? AutoFax { get; set; }
        public bool? IsInformal { get; set; }
        public bool? IsPCPForPatient { get; set; }
        public Uri ReferralLocation { get; set; }
        public Uri ReferralUser { get; set; }
        /// <summary>
        /// It has no initializer, so the list is null until it is assigned, and code that reads it
        /// must handle null before it iterates.
        /// </summary>
        public List<Uri> AssociateTypes { get; set; }
        /// <summary>
        /// The name parts and FullName are stored independently, and nothing here builds FullName
        /// from the parts, so the two can disagree.
        /// </summary>
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; }
    }
}
