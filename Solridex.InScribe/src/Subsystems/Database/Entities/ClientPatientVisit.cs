/*
 * Stores a patient visit's references, dates, identifiers, placement details, physicians and
 * appointment status as plain settable properties. Nothing is validated or derived, so related
 * values can disagree.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's PatientVisit.
    /// </summary>
    public class ClientPatientVisit : IEntity
    {
        public Uri Id { get; set; }
        /// <summary>
        /// Type, Location and Patient are Uri links; here Location is a link, whereas
        /// ClientPatient.Location holds a whole ClientLocation object.
        /// </summary>
        public Uri Type { get; set; }
        public Uri Location { get; set; }
        public Uri Patient { get; set; }
        /// <summary>
        /// The three dates are nullable and set independently, so nothing checks that an admit date
        /// falls before a discharge date.
        /// </summary>
        public DateTimeOffset? AppointmentDate { get; set; }
        public DateTimeOffset? AdmitDate { get; set; }
        public DateTimeOffset? DischargeDate { get; set; }
        public string Description { get; set; }
        public string OrderNumber { get; set; }
        public string UserField1 { get; set; }
        public string UserField2 { get; set; }
        public string UserField3 { get; set; }
        public string UserField4 { get; set; }
        public string UserField5 { get; set; }
        public string AccountNumber { get; set; }
        /// <summary>
        /// Room, Bed, Floor, Facility and PatientLocation are free strings with no link to
        /// ClientLocation.
        /// </summary>
        public string Room { get; set; }
        public string Bed { get; set; }
        public string Floor { get; set; }
        public string Facility { get; set; }
        public string PatientLocation { get; set; }
        public string PatientClass { get; set; }
        public string PatientType { get; set; }
        /// <summary>
        /// Every physician role is held as a string, not as a link to a user or associate.
        /// </summary>
        public string ReferringPhysician { get; set; }
        public string AttendingPhysician { get; set; }
        public string ConsultingPhysician { get; set; }
        public string AdmittingPhysician { get; set; }
        public string PrimaryCarePhysician { get; set; }
        /// <summary>
        /// The status identifier is a string, so a numeric value is not parsed here.
        /// </summary>
        public string AppointmentStatusID { get; set; }
        public string AppointmentClientCode { get; set; }
    }
}
