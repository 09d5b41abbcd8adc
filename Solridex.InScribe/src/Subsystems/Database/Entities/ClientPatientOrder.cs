/*
 * Stores one patient order's references, dates, identifying numbers, status, descriptive text and
 * five user fields as plain properties with no logic.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's PatientOrder.
    /// </summary>
    public class ClientPatientOrder : IEntity
    {
        public Uri Id { get; set; }
        /// <summary>
        /// Patient and Appointment are Uri links rather than embedded objects.
        /// </summary>
        public Uri Patient { get; set; }
        public Uri Appointment { get; set; }
        /// <summary>
        /// Both dates are nullable and independent; no order between them is checked.
        /// </summary>
        public DateTimeOffset? DateObserved { get; set; }
        public DateTimeOffset? DateRequested { get; set; }
        public string AccountNumber { get; set; }
        public string OrderNumber { get; set; }
        public string AccessionNumber { get; set; }
        public string OrderStatusCode { get; set; }
        public string ItemCode { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        public string UserField1 { get; set; }
        public string UserField2 { get; set; }
        public string UserField3 { get; set; }
        public string UserField4 { get; set; }
        public string UserField5 { get; set; }
        /// <summary>
        /// The ordering physician is free text, not a link like Patient.
        /// </summary>
        public string OrderingPhysician { get; set; }
    }
}
