/*
 * Adapts patient and patient-visit entities to the common IArtifactFieldAdapter interface, so
 * callers can read artifact fields without knowing which entity supplied them. The factory picks
 * one of three private adapters. The visit adapter and the patient adapter with a denormalized
 * appointment keep a reference to their entity and read its properties on each access, so later
 * changes to the entity show up in later reads. The visit adapter passes every field through; the
 * patient adapter with a denormalized appointment exposes only location, appointment, order and
 * user fields; the other patient adapter returns null for all of them.
 */
namespace Solridex.InScribe.Logic
{
    using Solridex.InScribe.Subsystems.Database.Entities;
    using System;

    public static class ArtifactFieldAdapterFactory
    {
        /// <summary>
        /// When applyDenormalizedAppointment is false, the returned adapter never reads the patient
        /// and yields null for every field. When it is true, location, appointment, order and user
        /// fields come from the patient. The cast on the first branch gives the conditional
        /// operator a common type for its two different classes.
        /// </summary>
        public static IArtifactFieldAdapter Get(ClientPatient patient, bool applyDenormalizedAppointment)
        {
            return applyDenormalizedAppointment
                ? (IArtifactFieldAdapter)new PatientArtifactWithDenormalizedAppointment(patient)
                : new PatientArtifactWithoutDenormalizedAppointment(patient);
        }

        /// <summary>
        /// Every field of the result is read from this visit, including visit-only fields that the
        /// patient adapters leave null.
        /// </summary>
        public static IArtifactFieldAdapter Get(ClientPatientVisit patientVisit)
        {
            return new PatientVisitArtifact(patientVisit);
        }

        /// <summary>
        /// Exposes the appointment-related fields stored on the patient itself. The visit-only
        /// fields Description, AccountNumber, AdmitDate, DischargeDate, Bed, Floor and
        /// PatientLocation always return null.
        /// </summary>
        private class PatientArtifactWithDenormalizedAppointment : IArtifactFieldAdapter
        {
            /// <summary>
            /// A null patient is not rejected at construction; it surfaces as a
            /// NullReferenceException only when Location, AppointmentDate, OrderNumber or a
            /// UserField property is read.
            /// </summary>
            private ClientPatient patient;

            public PatientArtifactWithDenormalizedAppointment(ClientPatient patient)
            {
                this.patient = patient;
            }

            public string Description
            {
                get { return null; }
            }

            public string AccountNumber
            {
                get { return null; }
            }

            public DateTimeOffset? AdmitDate
            {
                get { return null; }
            }

            public DateTimeOffset? DischargeDate
            {
                get { return null; }
            }

            public string Bed
            {
                get { return null; }
            }

            public string Floor
            {
                get { return null; }
            }

            public string PatientLocation
            {
                get { return null; }
            }

            /// <summary>
            /// Takes the Id of the patient's Location entity and returns null instead of throwing
            /// when the patient has no Location.
            /// </summary>
            public Uri Location
            {
                get { return this.patient.Location?.Id; }
            }

            public DateTimeOffset? AppointmentDate
            {
                get { return this.patient.AppointmentDate; }
            }

            public string OrderNumber
            {
                get { return this.patient.OrderNumber; }
            }

            public string UserField1
            {
                get { return this.patient.UserField1; }
            }

            public string UserField2
            {
                get { return this.patient.UserField2; }
            }

            public string UserField3
            {
                get { return this.patient.UserField3; }
            }

            public string UserField4
            {
                get { return this.patient.UserField4; }
            }

            public string UserField5
            {
                get { return this.patient.UserField5; }
            }
        }

        /// <summary>
        /// Returns null for every field and never reads the stored patient, so such a patient
        /// contributes no artifact data, and even a null patient does not throw.
        /// </summary>
        private class PatientArtifactWithoutDenormalizedAppointment : IArtifactFieldAdapter
        {
            private ClientPatient patient;

            public PatientArtifactWithoutDenormalizedAppointment(ClientPatient patient)
            {
                this.patient = patient;
            }

            public string Description
            {
                get { return null; }
            }

            public string AccountNumber
            {
                get { return null; }
            }

            public DateTimeOffset? AdmitDate
            {
                get { return null; }
            }

            public DateTimeOffset? DischargeDate
            {
                get { return null; }
            }

            public string Bed
            {
                get { return null; }
            }

            public string Floor
            {
                get { return null; }
            }

            public string PatientLocation
            {
                get { return null; }
            }

            public Uri Location
            {
                get { return null; }
            }

            public DateTimeOffset? AppointmentDate
            {
                get { return null; }
            }

            public string OrderNumber
            {
                get { return null; }
            }

            public string UserField1
            {
                get { return null; }
            }

            public string UserField2
            {
                get { return null; }
            }

            public string UserField3
            {
                get { return null; }
            }

            public string UserField4
            {
                get { return null; }
            }

            public string UserField5
            {
                get { return null; }
            }
        }

        /// <summary>
        /// Passes every field straight through from the visit. Location comes directly from the
        /// visit's own Location, whereas the patient adapter goes through Location?.Id.
        /// </summary>
        private class PatientVisitArtifact : IArtifactFieldAdapter
        {
            /// <summary>
            /// Held by reference and not null-checked, so a null visit throws on the first property
            /// read.
            /// </summary>
            private ClientPatientVisit patientVisit;

            public PatientVisitArtifact(ClientPatientVisit patientVisit)
            {
                this.patientVisit = patientVisit;
            }

            public string Description
            {
                get { return this.patientVisit.Description; }
            }

            public string AccountNumber
            {
                get { return this.patientVisit.AccountNumber; }
            }

            public DateTimeOffset? AdmitDate
            {
                get { return this.patientVisit.AdmitDate; }
            }

            public DateTimeOffset? DischargeDate
            {
                get { return this.patientVisit.DischargeDate; }
            }

            public string Bed
            {
                get { return this.patientVisit.Bed; }
            }

            public string Floor
            {
                get { return this.patientVisit.Floor; }
            }

            public string PatientLocation
            {
                get { return this.patientVisit.PatientLocation; }
            }

            public Uri Location
            {
                get { return this.patientVisit.Location; }
            }

            public DateTimeOffset? AppointmentDate
            {
                get { return this.patientVisit.AppointmentDate; }
            }

            public string OrderNumber
            {
                get { return this.patientVisit.OrderNumber; }
            }

            public string UserField1
            {
                get { return this.patientVisit.UserField1; }
            }

            public string UserField2
            {
                get { return this.patientVisit.UserField2; }
            }

            public string UserField3
            {
                get { return this.patientVisit.UserField3; }
            }

            public string UserField4
            {
                get { return this.patientVisit.UserField4; }
            }

            public string UserField5
            {
                get { return this.patientVisit.UserField5; }
            }
        }
    }
}
