/*
 * Creates the text boxes that show and edit patient-visit and patient fields of the current job in
 * a demographic panel. For each handled enum value it picks a binding path under CurrentJob, a
 * maximum input length and a binding mode, and both CreateControl overloads then apply the same
 * styling, read-only handling and focus-on-Enter behaviour. Order, unknown and header fields, and
 * unlisted properties, yield null. Most fields follow the panel's read-only flag and bind two-way.
 * Physician, class and type fields are always read-only and one-way, and patient age is produced
 * from two dates through a multi-binding.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;

using Solridex.InScribe.ValueConverters;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.WpfPatterns.AttachedProperties;

namespace Solridex.InScribe.Windows.Main.FieldVisitors
{
	public class TextDataFieldVisitor : IFieldVisitor<TextBox, DemographicControl>
	{
        /// <summary>
        /// TextBox.MaxLength of 0 means no length limit, so fields using this constant accept input
        /// of any length.
        /// </summary>
        private const int DEFAULT_MAX_LENGTH = 0;
        private const int ACCOUNT_NUMBER_MAX_LENGTH = 50;
        private const int BED_MAX_LENGTH = 20;
        private const int DESCRIPTION_MAX_LENGTH = 30;
        private const int FLOOR_MAX_LENGTH = 50;
        private const int ORDER_NUMBER_MAX_LENGTH = 50;
        private const int USER_FIELD_MAX_LENGTH = 100;
        private const int PATIENT_CODE_MAX_LENGTH = 20;
        private const int PATIENT_FULL_NAME_MAX_LENGTH = 100;
        private const int PATIENT_GENDER_MAX_LENGTH = 1;

        /// <summary>
        /// Core builder shared by the path-based overload and the patient-age multi-binding. It
        /// accepts any BindingBase, so both kinds go through the same setup.
        /// </summary>
        private TextBox CreateControl(BindingBase binding, bool isReadOnly, int maxLength)
        {
            TextBox control = new TextBox();
            // MaxLength only limits text the user types. Text that arrives through the binding is
            // not truncated, so longer stored values still display in full.
            control.MaxLength = maxLength;

            // Read-only boxes get the system light control brush so they look distinct from
            // editable ones. Editable boxes keep the default background.
            if (isReadOnly)
            {
                control.Background = System.Windows.SystemColors.ControlLightBrush;
            }

            control.IsReadOnly = isReadOnly;
            // The binding has no Source, so it resolves against the DataContext the text box
            // inherits once it is placed in the panel.
            control.SetBinding(TextBox.TextProperty, binding);
            MoveFocusOnEnter.SetIsEnabled(control, true);
            control.Margin = new System.Windows.Thickness(1);
            return control;
        }

        /// <summary>
        /// Wraps a path in a binding with the PropertyChanged trigger. In two-way mode each
        /// keystroke is therefore written to the source, instead of waiting for the box to lose
        /// focus.
        /// </summary>
        private TextBox CreateControl(string bindingPath, bool isReadOnly, int maxLength, BindingMode mode)
        {
            Binding binding = new Binding(bindingPath)
            {
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Mode = mode
            };

            return CreateControl(binding, isReadOnly, maxLength);
        }

        public TextBox Visit(OrderField field, DemographicControl state)
        {
            return null;
        }

        public TextBox Visit(UnknownField field, DemographicControl state)
        {
            return null;
        }

        public TextBox Visit(HeaderField field, DemographicControl state)
        {
            return null;
        }

        public TextBox Visit(PatientVisitField field, DemographicControl state)
        {
            // Paths do not always match the enum names. For example, AdmissionDate binds
            // CurrentJob.AdmitDate. The date and time fields here are free text with no length
            // limit.
            switch (field.Property)
            {
                case PatientVisitFieldProperty.AccountNumber:
                    return this.CreateControl("CurrentJob.AccountNumber", state.IsReadOnly, ACCOUNT_NUMBER_MAX_LENGTH, BindingMode.TwoWay);
                case PatientVisitFieldProperty.AdmissionDate:
                    return this.CreateControl("CurrentJob.AdmitDate", state.IsReadOnly, DEFAULT_MAX_LENGTH,
                                              BindingMode.TwoWay);
                case PatientVisitFieldProperty.AppointmentDate:
                    return this.CreateControl("CurrentJob.AppointmentDate", state.IsReadOnly, DEFAULT_MAX_LENGTH, BindingMode.TwoWay);
                case PatientVisitFieldProperty.AppointmentTime:
                    return this.CreateControl("CurrentJob.AppointmentTime", state.IsReadOnly,
                                              DEFAULT_MAX_LENGTH, BindingMode.TwoWay);
                case PatientVisitFieldProperty.Bed:
                    return this.CreateControl("CurrentJob.Bed", state.IsReadOnly, BED_MAX_LENGTH, BindingMode.TwoWay);
                case PatientVisitFieldProperty.Description:
                    return this.CreateControl("CurrentJob.Description", state.IsReadOnly, DESCRIPTION_MAX_LENGTH, BindingMode.TwoWay);
                case PatientVisitFieldProperty.DischargeDate:
                    return this.CreateControl("CurrentJob.DischargeDate", state.IsReadOnly, DEFAULT_MAX_LENGTH,
                                              BindingMode.TwoWay);
                case PatientVisitFieldProperty.Floor:
                    return this.CreateControl("CurrentJob.Floor", state.IsReadOnly, FLOOR_MAX_LENGTH,
                                              BindingMode.TwoWay);
                case PatientVisitFieldProperty.OrderNumber:
                    TextBox orderNumberText = this.CreateControl("CurrentJob.OrderNumber", state.IsReadOnly, ORDER_NUMBER_MAX_LENGTH,
                                              BindingMode.TwoWay);
                    // The command path has no Source either, so SearchAppointmentsByOrderNumber is
                    // looked up on the same DataContext as the text, not under CurrentJob.
                    orderNumberText.SetBinding(CommitTextAttachedProperty.CommandProperty, new Binding("SearchAppointmentsByOrderNumber"));
                    return orderNumberText;
                case PatientVisitFieldProperty.UserField1:
                    return this.CreateControl("CurrentJob.UserField1", state.IsReadOnly, USER_FIELD_MAX_LENGTH,
                                              BindingMode.TwoWay);
                case PatientVisitFieldProperty.UserField2:
                    return this.CreateControl("CurrentJob.UserField2", state.IsReadOnly, USER_FIELD_MAX_LENGTH,
                                              BindingMode.TwoWay);
                case PatientVisitFieldProperty.UserField3:
                    return this.CreateControl("CurrentJob.UserField3", state.IsReadOnly, USER_FIELD_MAX_LENGTH,
                                              BindingMode.TwoWay);
                case PatientVisitFieldProperty.UserField4:
                    return this.CreateControl("CurrentJob.UserField4", state.IsReadOnly, USER_FIELD_MAX_LENGTH,
                                              BindingMode.TwoWay);
                case PatientVisitFieldProperty.UserField5:
                    return this.CreateControl("CurrentJob.UserField5", state.IsReadOnly, USER_FIELD_MAX_LENGTH,
                                              BindingMode.TwoWay);
                // Physician, class and type fields ignore state.IsReadOnly. They are always
                // read-only, always get the light background, and bind one-way, so nothing is
                // written back to CurrentJob.PatientVisit.
                case PatientVisitFieldProperty.AdmittingPhysician:
                    return this.CreateControl("CurrentJob.PatientVisit.AdmittingPhysician", true, DEFAULT_MAX_LENGTH,
                                              BindingMode.OneWay);
                case PatientVisitFieldProperty.AttendingPhysician:
                    return this.CreateControl("CurrentJob.PatientVisit.AttendingPhysician", true, DEFAULT_MAX_LENGTH,
                                              BindingMode.OneWay);
                case PatientVisitFieldProperty.ConsultingPhysician:
                    return this.CreateControl("CurrentJob.PatientVisit.ConsultingPhysician", true, DEFAULT_MAX_LENGTH,
                                              BindingMode.OneWay);
                case PatientVisitFieldProperty.PatientClass:
                    return this.CreateControl("CurrentJob.PatientVisit.PatientClass", true, DEFAULT_MAX_LENGTH,
                                              BindingMode.OneWay);
                case PatientVisitFieldProperty.PatientType:
                    return this.CreateControl("CurrentJob.PatientVisit.PatientType", true, DEFAULT_MAX_LENGTH,
                                              BindingMode.OneWay);
                case PatientVisitFieldProperty.PrimaryCarePhysician:
                    return this.CreateControl("CurrentJob.PatientVisit.PrimaryCarePhysician", true, DEFAULT_MAX_LENGTH,
                                              BindingMode.OneWay);
                case PatientVisitFieldProperty.ReferringPhysician:
                    return this.CreateControl("CurrentJob.PatientVisit.ReferringPhysician", true, DEFAULT_MAX_LENGTH,
                                              BindingMode.OneWay);
                // Age has no single source property, so it is rebuilt by the converter whenever
                // either bound date changes.
                case PatientVisitFieldProperty.PatientAge:

                    Binding patientBirthDate = new Binding("CurrentJob.Patient.Birthdate")
                    {
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                        Mode = BindingMode.OneWay
                    };

                    Binding appointmentDate = new Binding("CurrentJob.AppointmentDate")
                    {
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                        Mode = BindingMode.OneWay
                    };

                    // MultiBinding passes values to its converter in the order the bindings were
                    // added. The birthdate is the first value and the appointment date the second,
                    // so swapping the Add calls changes what the converter receives.
                    MultiBinding multiBinding = new MultiBinding();
                    multiBinding.Bindings.Add(patientBirthDate);
                    multiBinding.Bindings.Add(appointmentDate);
                    multiBinding.Converter = new AgeFromDatesMultiValueConverter();

                    // The age box is always read-only and has a three-character input limit. That
                    // limit does not clip the converter's output.
                    return this.CreateControl(multiBinding, true, 3);
                default:
                    return null;
            }
        }

        public TextBox Visit(PatientField field, DemographicControl state)
        {
            switch (field.Property)
            {
                // Patient ID binds to the Code property. Like the full name, it also gets a
                // command binding on CommitTextAttachedProperty, resolved from the DataContext
                // rather than from CurrentJob.Patient.
                case PatientFieldProperty.Id:
                    TextBox txtPatientId = this.CreateControl("CurrentJob.Patient.Code", state.IsReadOnly, PATIENT_CODE_MAX_LENGTH,
                                              BindingMode.TwoWay);
                    txtPatientId.SetBinding(CommitTextAttachedProperty.CommandProperty, new Binding("SearchPatientsByID"));
                    return txtPatientId;
                case PatientFieldProperty.FullName:
                    TextBox txtPatientName = this.CreateControl("CurrentJob.Patient.FullName", state.IsReadOnly, PATIENT_FULL_NAME_MAX_LENGTH,
                                              BindingMode.TwoWay);
                    txtPatientName.SetBinding(CommitTextAttachedProperty.CommandProperty, new Binding("SearchPatientsByFullName"));
                    return txtPatientName;
                // Gender and birthdate follow the panel's read-only flag. Gender accepts one typed
                // character, while birthdate is free text with no length limit.
                case PatientFieldProperty.Gender:
                    return this.CreateControl("CurrentJob.Patient.Gender", state.IsReadOnly, PATIENT_GENDER_MAX_LENGTH,
                                              BindingMode.TwoWay);
                case PatientFieldProperty.Birthdate:
                    return this.CreateControl("CurrentJob.Patient.Birthdate", state.IsReadOnly, DEFAULT_MAX_LENGTH,
                                              BindingMode.TwoWay);
                // Any other patient property gets no text box here, including AppointmentDate,
                // which ShortcutKeyFieldVisitor does map.
                default:
                    return null;
            }
        }
    }
}
