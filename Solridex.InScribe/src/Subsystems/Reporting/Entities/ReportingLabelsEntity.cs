/*
 * Carries caption text as plain strings; TranscriptionLogReport reads PatientId, PatientName,
 * Dictator, DocumentType and Location from it as column header text.
 */
namespace Solridex.InScribe.Subsystems.Reporting.Entities
{
    /// <summary>
    /// Every property is a string, dates and times included, so no formatting happens here; unset
    /// values stay null.
    /// </summary>
    public class ReportingLabelsEntity
    {
        public string Encounter { get; set; }

        public string AppointmentDate { get; set; }

        public string AppointmentTime { get; set; }

        public string BirthDate { get; set; }

        public string Dictator { get; set; }

        public string Gender { get; set; }

        public string OrderNumber { get; set; }

        public string PatientId { get; set; }

        public string PatientName { get; set; }

        public string UserField1 { get; set; }

        public string UserField2 { get; set; }

        public string UserField3 { get; set; }

        public string UserField4 { get; set; }

        public string UserField5 { get; set; }

        public string PatientLetter { get; set; }

        public string DateDictated { get; set; }

        public string Client { get; set; }

        public string DocumentType { get; set; }

        public string Location { get; set; }
    }
}
