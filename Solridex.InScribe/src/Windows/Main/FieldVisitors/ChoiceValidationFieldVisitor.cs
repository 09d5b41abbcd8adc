/*
 * Clears job values that a choice-limited demographic control would not accept, one field at a
 * time. The caller passes each field with its control as the state. The matching Visit overload
 * picks the job property and hands its value, the control and a setter that nulls it to Validate.
 * The job is changed in place, so a false result always means that property has just been set to
 * null.
 */
using System;
using System.Linq;
using Solridex.InScribe.Subsystems.Job;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.Windows.Main.FieldVisitors
{
    /// <summary>
    /// Keeps a demographic text field that offers choices to one of them: a job value that is
    /// not among the control's choices (compared without case) is cleared before the job is
    /// saved. The result tells whether the value was kept. Fields that are not free text, and
    /// empty values, are left alone.
    /// </summary>
    public class ChoiceValidationFieldVisitor : IFieldVisitor<bool, DemographicControl>
    {
        /// <summary>
        /// The job whose properties are read and, on a mismatch, set to null.
        /// </summary>
        private readonly Job job;

        public ChoiceValidationFieldVisitor(Job job)
        {
            this.job = job;
        }

        #region "Public methods"

        public bool Visit(PatientField field, DemographicControl state)
        {
            Patient patient = this.job.Patient;
            // With no patient there is no value to test, so every patient field passes.
            if (patient == null)
            {
                return true;
            }

            // Only Id, FullName and Gender are checked; every other patient property passes. The
            // clearing lambdas capture the local patient, so they null the same object that was
            // read.
            switch (field.Property)
            {
                case PatientFieldProperty.Id:
                    return Validate(patient.Code, state, () => patient.Code = null);
                case PatientFieldProperty.FullName:
                    return Validate(patient.FullName, state, () => patient.FullName = null);
                case PatientFieldProperty.Gender:
                    return Validate(patient.Gender, state, () => patient.Gender = null);
                default:
                    return true;
            }
        }

        public bool Visit(PatientVisitField field, DemographicControl state)
        {
            // Account number, bed, description, floor, order number and the five user fields are
            // checked. Each lambda writes back to the property it read.
            switch (field.Property)
            {
                case PatientVisitFieldProperty.AccountNumber:
                    return Validate(this.job.AccountNumber, state, () => this.job.AccountNumber = null);
                case PatientVisitFieldProperty.Bed:
                    return Validate(this.job.Bed, state, () => this.job.Bed = null);
                case PatientVisitFieldProperty.Description:
                    return Validate(this.job.Description, state, () => this.job.Description = null);
                case PatientVisitFieldProperty.Floor:
                    return Validate(this.job.Floor, state, () => this.job.Floor = null);
                case PatientVisitFieldProperty.OrderNumber:
                    return Validate(this.job.OrderNumber, state, () => this.job.OrderNumber = null);
                case PatientVisitFieldProperty.UserField1:
                    return Validate(this.job.UserField1, state, () => this.job.UserField1 = null);
                case PatientVisitFieldProperty.UserField2:
                    return Validate(this.job.UserField2, state, () => this.job.UserField2 = null);
                case PatientVisitFieldProperty.UserField3:
                    return Validate(this.job.UserField3, state, () => this.job.UserField3 = null);
                case PatientVisitFieldProperty.UserField4:
                    return Validate(this.job.UserField4, state, () => this.job.UserField4 = null);
                case PatientVisitFieldProperty.UserField5:
                    return Validate(this.job.UserField5, state, () => this.job.UserField5 = null);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Order, header and unknown fields have no job text to check against choices, so they
        /// pass.
        /// </summary>
        public bool Visit(OrderField field, DemographicControl state)
        {
            return true;
        }

        public bool Visit(HeaderField field, DemographicControl state)
        {
            return true;
        }

        public bool Visit(UnknownField field, DemographicControl state)
        {
            return true;
        }

        #endregion

        /// <summary>
        /// Passes on a null or empty value, on a control without a choice list, or when any choice
        /// equals the value under ordinal case-insensitive rules. For example, "male" passes
        /// against ["Male", "Female"] while "M" is cleared. clear runs only on a failure, so the
        /// side effect and the false result go together.
        /// </summary>
        private static bool Validate(string value, DemographicControl control, Action clear)
        {
            if (string.IsNullOrEmpty(value) || control.Choices == null
                || control.Choices.Any(i => string.Equals(i, value, StringComparison.OrdinalIgnoreCase)))
            {
                return true;
            }

            clear();
            return false;
        }
    }
}
