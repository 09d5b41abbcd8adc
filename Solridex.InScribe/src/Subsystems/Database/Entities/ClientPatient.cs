/*
 * Stores a patient's contact details, dates, location, name parts, address, order number and five
 * user fields as settable properties with no logic, so values are neither validated nor derived.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's Patient, with its name, address and user fields flattened.
    /// </summary>
    public class ClientPatient : IEntity
    {
        public Uri Id { get; set; }
        public string Code { get; set; }
        public string Gender { get; set; }
        public string HomePhone { get; set; }
        public string WorkPhone { get; set; }
        public string Company { get; set; }
        /// <summary>
        /// DateTimeOffset keeps the offset along with the time, and null marks a date that has no
        /// value.
        /// </summary>
        public DateTimeOffset? Birthdate { get; set; }
        public DateTimeOffset? AppointmentDate { get; set; }
        public bool? AddToDB { get; set; }
        /// <summary>
        /// Unlike the Uri references on ClientPatientOrder and ClientPatientVisit, the location
        /// here is a whole ClientLocation object, so it can be null or carry its own fields.
        /// </summary>
        public ClientLocation Location { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// FullName is stored separately from the name parts, and nothing here keeps the two in
        /// step.
        /// </summary>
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
        public string OrderNumber { get; set; }
        /// <summary>
        /// Five free string slots, matching the numbered user fields on ClientLabels.
        /// </summary>
        public string UserField1 { get; set; }
        public string UserField2 { get; set; }
        public string UserField3 { get; set; }
        public string UserField4 { get; set; }
        public string UserField5 { get; set; }
    }
}
