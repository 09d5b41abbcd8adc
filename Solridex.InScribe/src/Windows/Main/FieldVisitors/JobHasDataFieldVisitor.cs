/*
 * Answers, field by field, whether the job already holds a value, reading the job's own properties
 * or those of its Patient and PatientVisit, and never changing them. Text counts as present only
 * when it has a non-whitespace character. Dates, times, links and header values count as present
 * when not null. Several patient and visit fields read the same job property, so filling one can
 * satisfy another. The patient's appointment time and the visit's appointment time are one example
 * of this.
 */
using System;
using System.Linq;
using Solridex.InScribe.Subsystems.Job;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.Windows.Main.FieldVisitors
{
    /// <summary>
    /// Whether the job holds a value for a demographic field, for the required-field check before
    /// completion. Empty text counts as no value. A field the job keeps no value for (an unknown
    /// field, or a property no demographic control writes) counts as filled, so that it cannot
    /// block completion.
    /// </summary>
    public class JobHasDataFieldVisitor : IFieldVisitor<bool>
    {
        /// <summary>
        /// Read only; this visitor never writes to the job.
        /// </summary>
        private readonly Job job;

        public JobHasDataFieldVisitor(Job job)
        {
            this.job = job;
        }

        #region "Public methods"

        public bool Visit(PatientField field)
        {
            // Patient may be null. Each case reads through ?., so a missing patient gives false
            // for patient fields, apart from the appointment time, which is read from the job
            // itself.
            Patient patient = this.job.Patient;
            switch (field.Property)
            {
                case PatientFieldProperty.Id:
                    return HasText(patient?.Code);
                case PatientFieldProperty.FirstName:
                    return HasText(patient?.FirstName);
                case PatientFieldProperty.LastName:
                    return HasText(patient?.LastName);
                case PatientFieldProperty.FullName:
                    return HasText(patient?.FullName);
                case PatientFieldProperty.Gender:
                    return HasText(patient?.Gender);
                case PatientFieldProperty.Birthdate:
                    return patient?.Birthdate != null;
                case PatientFieldProperty.AppointmentDate:
                    return patient?.AppointmentDate != null;
                case PatientFieldProperty.AppointmentTime:
                    // The patient's appointment time is read from the job, not the patient, so it
                    // matches the visit field of the same name.
                    return this.job.AppointmentTime != null;
                case PatientFieldProperty.URI:
                    return patient?.Id != null;
                default:
                    return true;
            }
        }

        public bool Visit(PatientVisitField field)
        {
            // The visit object is read only for room, facility, class, type, the physicians and
            // its link. The other visit fields come from job properties, the ones
            // ApplyArtifactFields writes when an appointment is applied.
            PatientVisit visit = this.job.PatientVisit;
            switch (field.Property)
            {
                case PatientVisitFieldProperty.AccountNumber:
                    return HasText(this.job.AccountNumber);
                case PatientVisitFieldProperty.AdmissionDate:
                    return this.job.AdmitDate != null;
                case PatientVisitFieldProperty.AppointmentDate:
                // Both the date and the combined date-and-time fields are judged by
                // AppointmentDate alone, so a job with a date but no time passes the combined
                // field.
                case PatientVisitFieldProperty.AppointmentDateAndTime:
                    return this.job.AppointmentDate != null;
                case PatientVisitFieldProperty.AppointmentTime:
                    return this.job.AppointmentTime != null;
                case PatientVisitFieldProperty.Bed:
                    return HasText(this.job.Bed);
                case PatientVisitFieldProperty.Description:
                    return HasText(this.job.Description);
                case PatientVisitFieldProperty.DischargeDate:
                    return this.job.DischargeDate != null;
                case PatientVisitFieldProperty.Floor:
                    return HasText(this.job.Floor);
                case PatientVisitFieldProperty.PatientLocation:
                    return HasText(this.job.PatientLocation);
                case PatientVisitFieldProperty.OrderNumber:
                    return HasText(this.job.OrderNumber);
                case PatientVisitFieldProperty.UserField1:
                    return HasText(this.job.UserField1);
                case PatientVisitFieldProperty.UserField2:
                    return HasText(this.job.UserField2);
                case PatientVisitFieldProperty.UserField3:
                    return HasText(this.job.UserField3);
                case PatientVisitFieldProperty.UserField4:
                    return HasText(this.job.UserField4);
                case PatientVisitFieldProperty.UserField5:
                    return HasText(this.job.UserField5);
                case PatientVisitFieldProperty.PatientAge:
                    // Age counts as present only when both the patient's birthdate and the job's
                    // appointment date are set; either one alone gives false.
                    return this.job.Patient?.Birthdate != null && this.job.AppointmentDate != null;
                case PatientVisitFieldProperty.Room:
                    return HasText(visit?.Room);
                case PatientVisitFieldProperty.Facility:
                    return HasText(visit?.Facility);
                case PatientVisitFieldProperty.PatientClass:
                    return HasText(visit?.PatientClass);
                case PatientVisitFieldProperty.PatientType:
                    return HasText(visit?.PatientType);
                case PatientVisitFieldProperty.AdmittingPhysician:
                    return HasText(visit?.AdmittingPhysician);
                case PatientVisitFieldProperty.AttendingPhysician:
                    return HasText(visit?.AttendingPhysician);
                case PatientVisitFieldProperty.ConsultingPhysician:
                    return HasText(visit?.ConsultingPhysician);
                case PatientVisitFieldProperty.PrimaryCarePhysician:
                    return HasText(visit?.PrimaryCarePhysician);
                case PatientVisitFieldProperty.ReferringPhysician:
                    return HasText(visit?.ReferringPhysician);
                case PatientVisitFieldProperty.URI:
                    return visit?.Id != null;
                default:
                    return true;
            }
        }

        public bool Visit(OrderField field)
        {
            // Every order field, whatever its property, is satisfied by the job having at least
            // one order. A null or empty collection gives false.
            return this.job.PatientOrders != null && this.job.PatientOrders.Any();
        }

        public bool Visit(HeaderField field)
        {
            // Header values are checked only for being set, not for their content.
            switch (field.Property)
            {
                case HeaderFieldProperty.DateDictated:
                    return this.job.DateDictated != null;
                case HeaderFieldProperty.Author:
                    return this.job.Author != null;
                case HeaderFieldProperty.DocumentType:
                    return this.job.DocumentType != null;
                case HeaderFieldProperty.Location:
                    return this.job.Location != null;
                case HeaderFieldProperty.PatientLetter:
                    return this.job.PatientLetter != null;
                default:
                    return true;
            }
        }

        public bool Visit(UnknownField field)
        {
            return true;
        }

        #endregion

        /// <summary>
        /// IsNullOrWhiteSpace makes a value of spaces only, such as "  ", count as empty.
        /// </summary>
        private static bool HasText(string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }
    }
}
