/*
 * Holds the default English labels of the fields a client may rename, one get-only property per
 * label, each set once by its initializer. Several labels share a text while keeping separate
 * names, so each place that binds to one can be renamed on its own without touching the others.
 */
namespace Solridex.InScribe.Subsystems.Localization.Entities
{
    /// <summary>
    /// The labels a client may rename (ClientLabels); each is the default shown where the client
    /// gives none. Window code binds to them by path ("GlobalStrings.Default...Label"), so they
    /// are properties.
    /// </summary>
    public class GlobalStrings
    {
        public string DefaultAccessionNumberLabel { get; } = "Accession Number";

        public string DefaultAccountNumberLabel { get; } = "Account Number";

        public string DefaultAdmitDateLabel { get; } = "Admission Date";

        public string DefaultAdmittingPhysicianLabel { get; } = "Admitting Physician";

        /// <summary>
        /// The value is a short abbreviation, not a spelled-out label; DefaultBirthDateLabel is
        /// also short.
        /// </summary>
        public string DefaultAppointmentDateLabel { get; } = "DOS";

        /// <summary>
        /// Same text as DefaultOrderDescriptionLabel; the two are separate properties.
        /// </summary>
        public string DefaultAppointmentDescriptionLabel { get; } = "Description";

        public string DefaultAppointmentLabel { get; } = "Appointment";

        public string DefaultAppointmentsLabel { get; } = "Appointments";

        public string DefaultAppointmentTimeLabel { get; } = "Time";

        public string DefaultAttendingPhysicianLabel { get; } = "Attending Physician";

        public string DefaultAuthorLabel { get; } = "Author";

        public string DefaultBedLabel { get; } = "Bed";

        public string DefaultBirthDateLabel { get; } = "DOB";

        public string DefaultClientLocationIdLabel { get; } = "Location ID";

        public string DefaultClientLocationNameLabel { get; } = "Location Name";

        public string DefaultConsultingPhysicianLabel { get; } = "Consulting Physician";

        public string DefaultDateObservedLabel { get; } = "Date Observed";

        public string DefaultDictationDateLabel { get; } = "Date Dictated";

        public string DefaultDischargeDateLabel { get; } = "Discharge Date";

        public string DefaultDocumentTypeLabel { get; } = "Document Type";

        /// <summary>
        /// Same text as DefaultPatientFirstNameLabel, and DefaultLastNameLabel matches
        /// DefaultPatientLastNameLabel in the same way.
        /// </summary>
        public string DefaultFirstNameLabel { get; } = "First Name";

        public string DefaultFloorLabel { get; } = "Floor";

        public string DefaultGenderLabel { get; } = "Gender";

        public string DefaultLastNameLabel { get; } = "Last Name";

        public string DefaultLocationLabel { get; } = "Location";

        public string DefaultOrderDescriptionLabel { get; } = "Description";

        public string DefaultOrderingPhysicianLabel { get; } = "Ordering Physician";

        public string DefaultOrderLabel { get; } = "Order";

        /// <summary>
        /// Its text is "Order", the same as DefaultOrderLabel, while DefaultOrdersOrderNumberLabel
        /// spells out "Order Number".
        /// </summary>
        public string DefaultOrderNumberLabel { get; } = "Order";

        public string DefaultOrdersLabel { get; } = "Orders";

        public string DefaultOrdersOrderNumberLabel { get; } = "Order Number";

        public string DefaultOrderStatusLabel { get; } = "Order Status";

        public string DefaultPatientAgeLabel { get; } = "Age";

        public string DefaultPatientClassLabel { get; } = "Patient Class";

        public string DefaultPatientFirstNameLabel { get; } = "First Name";

        public string DefaultPatientIDLabel { get; } = "Patient ID";

        public string DefaultPatientLabel { get; } = "Patient";

        public string DefaultPatientLastNameLabel { get; } = "Last Name";

        public string DefaultPatientLetterLabel { get; } = "Patient Letter";

        public string DefaultPatientNameLabel { get; } = "Name";

        public string DefaultPatientsLabel { get; } = "Patients";

        public string DefaultPatientTypeLabel { get; } = "Patient Type";

        public string DefaultPrimaryCarePhysicianLabel { get; } = "Primary Care Physician";

        public string DefaultReferringPhysicianLabel { get; } = "Referring Physician";

        public string DefaultSchedulingResourceLabel { get; } = "Scheduling Resource";

        /// <summary>
        /// The five user field labels follow one numbered pattern, "UF1" up to "UF5", for
        /// DefaultUserField1Label to DefaultUserField5Label.
        /// </summary>
        public string DefaultUserField1Label { get; } = "UF1";

        public string DefaultUserField2Label { get; } = "UF2";

        public string DefaultUserField3Label { get; } = "UF3";

        public string DefaultUserField4Label { get; } = "UF4";

        public string DefaultUserField5Label { get; } = "UF5";
    }
}
