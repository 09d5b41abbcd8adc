/*
 * Reads a job's patient and returns the requested patient property as a display string, for
 * callers that dispatch each field to its Visit overload through IFieldVisitor<string>. The job is
 * fixed at construction, but its Patient is looked up on every visit rather than cached. Dates and
 * times go through two helpers that turn a missing value into null.
 */
using System;
using Solridex.InScribe.Subsystems.Job;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.Windows.ArtifactSearch
{
    /// <summary>
    /// Implementation that converts fields to their respective string values.
    /// </summary>
    /// <remarks>
    /// Only patient fields are supported; all other field types yield null.
    /// </remarks>
    public class PullReadOnlyStringFieldVisitor : IFieldVisitor<string>
    {
        private readonly Job job;

        /// <summary>
        /// The job is required, because Visit(PatientField) dereferences it without checking for
        /// null.
        /// </summary>
        public PullReadOnlyStringFieldVisitor(Job job)
        {
            this.job = job;
        }

        public string Visit(PatientField field)
        {
            // A job with no patient yields null for every patient property rather than an error.
            if (job.Patient == null)
            {
                return null;
            }
            // Any property not listed here falls through to default and returns null.
            switch (field.Property)
            {
                case PatientFieldProperty.Id:
                    return job.Patient.Code;
                case PatientFieldProperty.FirstName:
                    return job.Patient.FirstName;
                case PatientFieldProperty.LastName:
                    return job.Patient.LastName;
                case PatientFieldProperty.FullName:
                    return job.Patient.FullName;
                case PatientFieldProperty.Gender:
                    return job.Patient.Gender;
                case PatientFieldProperty.Birthdate:
                    return DateToString(job.Patient.Birthdate);
                case PatientFieldProperty.AppointmentDate:
                    return DateToString(job.Patient.AppointmentDate);
                // The appointment time is read from the same AppointmentDate value as the
                // appointment date, and only its time-of-day part is shown.
                case PatientFieldProperty.AppointmentTime:
                    return TimeToString(job.Patient.AppointmentDate);
                default:
                    return null;
            }
        }

        public string Visit(HeaderField field)
        {
            return null;
        }

        public string Visit(PatientVisitField field)
        {
            return null;
        }

        public string Visit(OrderField field)
        {
            return null;
        }

        public string Visit(UnknownField field)
        {
            return null;
        }

        private string DateToString(DateTime? date)
        {
            if (date != null)
            {
                // "d" is the current culture's short date pattern, so the result is month/day/year
                // under en-US and reads differently elsewhere.
                return date.Value.ToString("d");
            }
            return null;
        }

        private string TimeToString(DateTime? date)
        {
            if (date != null)
            {
                // Uses the current culture's short time pattern; under en-US a time of 14:05:30
                // shows as 2:05 PM, with the seconds dropped.
                return date.Value.ToShortTimeString();
            }
            return null;
        }
    }
}
