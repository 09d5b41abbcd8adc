/*
 * Lists the patient, encounter, location and physician values that demographic fields can name.
 */
namespace Solridex.InScribe.Editor.Common.Fields
{
    public enum DemographicsFieldReference
    {
        /// <summary>
        /// Numbering starts at zero and each later member takes the next integer, so PatientName is
        /// 1 and ReferringPhysician is 31; inserting or reordering members shifts every value after
        /// that point.
        /// </summary>
        PatientID = 0,
        PatientName,
        PatientGender,
        PatientBirthdate,
        PatientAge,
        DictatedDate,
        DocumentType,
        Location,
        EncounterDate,
        AuthorName,
        OrderNumber,
        UserField1,
        UserField2,
        UserField3,
        UserField4,
        UserField5,
        PatientNameFirst,
        PatientNameLast,
        AccountNumber,
        AdmitDate,
        DischargeDate,
        LocationDescription,
        Facility,
        Floor,
        Bed,
        PatientClass,
        PatientType,
        AdmittingPhysician,
        AttendingPhysician,
        ConsultingPhysician,
        PrimaryCarePhysician,
        ReferringPhysician,
    }
}
