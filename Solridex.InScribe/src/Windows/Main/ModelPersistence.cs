using Solridex.Core;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Demographics;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// Carries what the main window's dialogs edit back into the job.
    /// </summary>
    public static class ModelPersistence
    {
        /// <summary>
        /// A copy of the job's patient to edit; the name's parts are split from the full name
        /// when the patient was given only that. An empty patient when the job has none.
        /// </summary>
        public static PatientViewModel CreatePatientViewModel(Patient patient)
        {
            if (patient == null)
            {
                return new PatientViewModel();
            }

            patient.GetNameParts(out string firstName, out string middleName, out string lastName, out _);
            return new PatientViewModel
            {
                Id = patient.Id,
                Code = patient.Code,
                FullName = patient.FullName,
                FirstName = firstName,
                MiddleName = middleName,
                LastName = lastName,
                Gender = patient.Gender,
                Birthdate = patient.Birthdate,
                AppointmentDate = patient.AppointmentDate,
                HomePhone = patient.HomePhone,
                WorkPhone = patient.WorkPhone,
                Address1 = patient.Address1,
                Address2 = patient.Address2,
                Address3 = patient.Address3,
                City = patient.City,
                State = patient.State,
                ZipCode = patient.ZipCode,
                OrderNumber = patient.OrderNumber,
                UserField1 = patient.UserField1,
                UserField2 = patient.UserField2,
                UserField3 = patient.UserField3,
                UserField4 = patient.UserField4,
                UserField5 = patient.UserField5,
                AddToDB = patient.AddToDB
            };
        }

        /// <summary>
        /// The saved patient details go into the job's patient (one is made for a job without):
        /// its ID, name, gender, birth date, address and phones. The full name is written
        /// last-name-first from the parts when any part is given, else the one edited is kept.
        /// </summary>
        public static void ApplyEditPatientViewModelToJob(PatientDetailsViewModel patientDetailsViewModel, Job job)
        {
            PatientViewModel edited = patientDetailsViewModel.Patient;
            if (edited == null)
            {
                return;
            }

            if (job.Patient == null)
            {
                job.Patient = new Patient();
            }

            Patient patient = job.Patient;
            patient.Code = edited.Code;
            patient.FirstName = edited.FirstName;
            patient.MiddleName = edited.MiddleName;
            patient.LastName = edited.LastName;
            patient.FullName = NameExtensions.GetClinicianByLastNameAndFirstName(edited.FirstName, edited.MiddleName, edited.LastName, null, false)
                ?? edited.FullName;
            patient.Gender = edited.Gender;
            patient.Birthdate = edited.Birthdate;
            patient.HomePhone = edited.HomePhone;
            patient.WorkPhone = edited.WorkPhone;
            patient.Address1 = edited.Address1;
            patient.Address2 = edited.Address2;
            patient.Address3 = edited.Address3;
            patient.City = edited.City;
            patient.State = edited.State;
            patient.ZipCode = edited.ZipCode;
        }
    }
}
