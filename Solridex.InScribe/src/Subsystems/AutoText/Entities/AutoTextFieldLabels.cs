namespace Solridex.InScribe.Subsystems.AutoText.Entities
{
    /// <summary>
    /// The labels the auto-text fields are shown under: the client's own labels where it has
    /// them, else the localized defaults.
    /// </summary>
    public class AutoTextFieldLabels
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

        public string PatientLetter { get; set; }

        public string UserField1 { get; set; }

        public string UserField2 { get; set; }

        public string UserField3 { get; set; }

        public string UserField4 { get; set; }

        public string UserField5 { get; set; }

        public string DateDictated { get; set; }
    }
}
