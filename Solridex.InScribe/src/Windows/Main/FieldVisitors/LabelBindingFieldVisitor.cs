/*
 * Builds the WPF bindings that give each header field its label text, with one Visit overload per
 * field kind. Each overload that checks state.Label returns a binding to the control's own Label
 * when it is set. Otherwise it switches on field.Property and passes a configured-label path on
 * the view model, a localized-default path and an English fallback to CreateMultiBinding.
 * CreateMultiBinding returns a plain Binding when only one source applies, or a MultiBinding
 * joined by the shared converter. The three fields are set once in the constructor and read by
 * every Visit call, so one instance can build labels for any number of fields.
 */
using System;
using System.Windows;
using System.Windows.Data;

using Solridex.InScribe.Subsystems.Localization.Entities;
using Solridex.InScribe.ValueConverters;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.Windows.Main.FieldVisitors
{
    /// <summary>
    /// Produces the label binding for each header field. A label set on the DemographicControl
    /// always wins; otherwise the text comes from the view model's configured label, the localized
    /// default, or a hard-coded fallback, in that order. Null means the field has no label.
    /// </summary>
    public class LabelBindingFieldVisitor : IFieldVisitor<BindingBase, DemographicControl>
    {
        /// <summary>
        /// Set as the explicit Source of every "Labels.*" binding, so those paths resolve against
        /// this object whatever DataContext the label control inherits.
        /// </summary>
        private readonly MainWindowViewModel vm;
        /// <summary>
        /// Set as the explicit Source of every "GlobalStrings.*" binding; a dotted path such as
        /// "GlobalStrings.DefaultAuthorLabel" reads GlobalStrings first, then the named property on
        /// it.
        /// </summary>
        private readonly LocalizedStrings localizedStrings;
        /// <summary>
        /// One converter instance serves every MultiBinding this visitor creates, so any state it
        /// kept would be shared across all labels.
        /// </summary>
        private readonly NonEmptyStringMultiConverter converter;

        /// <summary>
        /// Neither argument is checked here. The values are used only later, when a Visit call
        /// builds a binding that names them as its Source.
        /// </summary>
        public LabelBindingFieldVisitor(MainWindowViewModel vm, LocalizedStrings localizedStrings)
        {
            this.vm = vm;
            this.localizedStrings = localizedStrings;
            converter = new NonEmptyStringMultiConverter();
        }

        /// <summary>
        /// Either path may be null to skip that source. If both are given, the view model value is
        /// tried first and the converter picks a non-empty string, so a blank configured label
        /// falls back to the localized default.
        /// </summary>
        private BindingBase CreateMultiBinding(string vmPath, string lsPath, string fallback)
        {
            // This check runs before the lsPath check, so a call with both paths null would take
            // this branch. Every call site in this class passes a non-null lsPath.
            if (vmPath == null)
            {
                // With no view model path, the localized string alone is used, and the fallback
                // shows only if that binding cannot resolve.
                return CreateBinding(localizedStrings, lsPath, fallback);
            }

            // No call site in this class passes a null lsPath, so this branch is reached only by
            // new cases that add one.
            if (lsPath == null)
            {
                // With no localized path, the view model label alone is used, and the fallback
                // covers an unresolvable path.
                return CreateBinding(vm, vmPath, fallback);
            }

            // The view model binding gets no fallback of its own. Only the localized binding
            // carries the English text, so the multi-binding's last resort is that string.
            MultiBinding multiBinding = new MultiBinding
            {
                Converter = converter,
                Bindings =
                {
                    CreateBinding(vm, vmPath, null),
                    CreateBinding(localizedStrings, lsPath, fallback)
                }
            };

            // The children are evaluated in the order they were added, so the converter receives
            // the view model value first and the localized value second.
            return multiBinding;
        }

        /// <summary>
        /// FallbackValue applies only when the path cannot be resolved, not when it resolves to
        /// null or an empty string.
        /// </summary>
        private BindingBase CreateBinding(object source, string path, string fallback)
        {
            // A new Binding is built on each call, so no two labels share a binding object.
            Binding binding = new Binding
            {
                Source = source,
                Path = new PropertyPath(path),
                FallbackValue = fallback
            };

            return binding;
        }

        /// <summary>
        /// state is read without a null check, so a null state throws NullReferenceException before
        /// the switch. A null return means no label, and the caller has to handle it.
        /// </summary>
        public BindingBase Visit(OrderField field, DemographicControl state)
        {
            // An explicit label on the control overrides every default below. It is bound rather
            // than copied, so later changes to state.Label still show.
            if (state.Label != null)
            {
                return new Binding {Source = state, Path = new PropertyPath("Label")};
            }

            // Each case chooses its own path pair. A property not listed here returns null even if
            // a localized default for it exists.
            switch (field.Property)
            {
                case OrderFieldProperty.Description:
                    // For example, if Labels.OrderDescription is empty and the localized default
                    // is "Description", the converter receives "" and "Description" and the label
                    // reads "Description". A non-empty configured label such as "Req. Desc" is
                    // passed first instead.
                    return this.CreateMultiBinding("Labels.OrderDescription",
                                                   "GlobalStrings.DefaultOrderDescriptionLabel", "Description");
                case OrderFieldProperty.OrderingPhysician:
                    // A null vmPath makes this a single binding to the localized string, so the
                    // configuration cannot change this label.
                    return this.CreateMultiBinding(null, "GlobalStrings.DefaultOrderingPhysicianLabel",
                                                   "Ordering Physician");
                case OrderFieldProperty.OrderNumber:
                    // The view model path differs from the "Labels.OrderNumber" path used for the
                    // visit's order number, so the two order-number labels are configured
                    // separately.
                    return this.CreateMultiBinding("Labels.OrdersOrderNumber",
                                                   "GlobalStrings.DefaultOrdersOrderNumberLabel",
                                                   "Order Number");
                case OrderFieldProperty.OrderStatus:
                    return this.CreateMultiBinding(null, "GlobalStrings.DefaultOrderStatusLabel", "Order Status");
                // Any property not listed gets no label binding.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Unknown fields have no defaults, so they show only the control's own label, which may be
        /// null.
        /// </summary>
        public BindingBase Visit(UnknownField field, DemographicControl state)
        {
            // Unlike the other overloads, this one never returns null and never falls back to
            // defaults. The caller always gets a binding, even when state.Label is null.
            return new Binding {Source = state, Path = new PropertyPath("Label")};
        }

        /// <summary>
        /// This overload follows the same steps as the order-field overload: the control's label
        /// first, then a switch that returns null for unlisted properties.
        /// </summary>
        public BindingBase Visit(HeaderField field, DemographicControl state)
        {
            if (state.Label != null)
            {
                return new Binding {Source = state, Path = new PropertyPath("Label")};
            }

            switch (field.Property)
            {
                case HeaderFieldProperty.Author:
                    // The configured label is read from Labels.Dictator, while the localized and
                    // English defaults are the Author ones. Renaming either side changes only that
                    // source.
                    return this.CreateMultiBinding("Labels.Dictator",
                                                   "GlobalStrings.DefaultAuthorLabel", "Author");
                case HeaderFieldProperty.DateDictated:
                    // The date, document type and location labels have no view model path, so only
                    // the localized string or "Date Dictated" can appear.
                    return this.CreateMultiBinding(null, "GlobalStrings.DefaultDictationDateLabel",
                                                   "Date Dictated");
                case HeaderFieldProperty.DocumentType:
                    return this.CreateMultiBinding(null,
                                                   "GlobalStrings.DefaultDocumentTypeLabel", "Document Type");
                case HeaderFieldProperty.Location:
                    return this.CreateMultiBinding(null,
                                                   "GlobalStrings.DefaultLocationLabel", "Location");
                case HeaderFieldProperty.PatientLetter:
                    return this.CreateMultiBinding("Labels.PatientLetter",
                                                   "GlobalStrings.DefaultPatientLetterLabel", "Patient Letter");
                default:
                    return null;
            }
        }

        /// <summary>
        /// This overload has the largest mapping. Cases that pass a view model path can be
        /// overridden by configuration, and cases that pass null can change only through
        /// localization.
        /// </summary>
        public BindingBase Visit(PatientVisitField field, DemographicControl state)
        {
            if (state.Label != null)
            {
                return new Binding {Source = state, Path = new PropertyPath("Label")};
            }

            switch (field.Property)
            {
                case PatientVisitFieldProperty.AccountNumber:
                    return this.CreateMultiBinding("Labels.AccountNumber",
                                                   "GlobalStrings.DefaultAccountNumberLabel", "Account Number");
                case PatientVisitFieldProperty.AdmissionDate:
                    return this.CreateMultiBinding("Labels.AdmitDate",
                                                   "GlobalStrings.DefaultAdmitDateLabel", "Admission Date");
                case PatientVisitFieldProperty.AdmittingPhysician:
                    return this.CreateMultiBinding(null,
                                                   "GlobalStrings.DefaultAdmittingPhysicianLabel", "Admitting Physician");
                case PatientVisitFieldProperty.AppointmentDate:
                    // AppointmentDate and AppointmentDateAndTime share one label source, so both
                    // show the same text.
                    return this.CreateMultiBinding("Labels.AppointmentDate",
                                                   "GlobalStrings.DefaultAppointmentDateLabel", "DOS");
                case PatientVisitFieldProperty.AppointmentDateAndTime:
                    return this.CreateMultiBinding("Labels.AppointmentDate",
                                                   "GlobalStrings.DefaultAppointmentDateLabel", "DOS");
                case PatientVisitFieldProperty.AppointmentTime:
                    return this.CreateMultiBinding(null,
                                                   "GlobalStrings.DefaultAppointmentTimeLabel", "Time");
                case PatientVisitFieldProperty.AttendingPhysician:
                    return this.CreateMultiBinding(null,
                                                   "GlobalStrings.DefaultAttendingPhysicianLabel", "Attending Physician");
                case PatientVisitFieldProperty.Bed:
                    return this.CreateMultiBinding("Labels.Bed",
                                                   "GlobalStrings.DefaultBedLabel", "Bed");
                case PatientVisitFieldProperty.ClientLocationId:
                    return this.CreateMultiBinding(null,
                                                   "GlobalStrings.DefaultClientLocationIdLabel", "Location ID");
                case PatientVisitFieldProperty.ClientLocationName:
                    return this.CreateMultiBinding(null,
                                                   "GlobalStrings.DefaultClientLocationNameLabel", "Location Name");
                case PatientVisitFieldProperty.ConsultingPhysician:
                    return this.CreateMultiBinding(null,
                                                   "GlobalStrings.DefaultConsultingPhysicianLabel", "Consulting Physician");
                case PatientVisitFieldProperty.Description:
                    // The visit description uses the appointment-description default, not the
                    // order description's, and it has no configured override.
                    return this.CreateMultiBinding(null,
                                                   "GlobalStrings.DefaultAppointmentDescriptionLabel", "Description");
                case PatientVisitFieldProperty.DischargeDate:
                    return this.CreateMultiBinding("Labels.DischargeDate",
                                                   "GlobalStrings.DefaultDischargeDateLabel", "Discharge Date");
                case PatientVisitFieldProperty.Floor:
                    return this.CreateMultiBinding("Labels.Floor",
                                                   "GlobalStrings.DefaultFloorLabel", "Floor");
                case PatientVisitFieldProperty.OrderNumber:
                    return this.CreateMultiBinding("Labels.OrderNumber",
                                                   "GlobalStrings.DefaultOrderNumberLabel", "Order");
                case PatientVisitFieldProperty.PatientAge:
                    // Age has no configured override, so "Age" shows only if the localized binding
                    // cannot resolve.
                    return this.CreateMultiBinding(null,
                                                   "GlobalStrings.DefaultPatientAgeLabel", "Age");
                case PatientVisitFieldProperty.PatientClass:
                    return this.CreateMultiBinding("Labels.PatientClass",
                                                   "GlobalStrings.DefaultPatientClassLabel", "Patient Class");
                case PatientVisitFieldProperty.PatientType:
                    return this.CreateMultiBinding("Labels.PatientType",
                                                   "GlobalStrings.DefaultPatientTypeLabel", "Patient Type");
                case PatientVisitFieldProperty.PrimaryCarePhysician:
                    return this.CreateMultiBinding(null,
                                                   "GlobalStrings.DefaultPrimaryCarePhysicianLabel", "Primary Care Physician");
                case PatientVisitFieldProperty.ReferringPhysician:
                    return this.CreateMultiBinding(null,
                                                   "GlobalStrings.DefaultReferringPhysicianLabel", "Referring Physician");
                case PatientVisitFieldProperty.SchedulingResource:
                    return this.CreateMultiBinding(null,
                                                   "GlobalStrings.DefaultSchedulingResourceLabel", "Scheduling Resource");
                case PatientVisitFieldProperty.UserField1:
                    // Each user field has its own view model and localized paths. The UF1 to UF5
                    // fallback is attached only to the localized binding, and never to the
                    // configured one.
                    return this.CreateMultiBinding("Labels.UserField1",
                                                   "GlobalStrings.DefaultUserField1Label", "UF1");
                case PatientVisitFieldProperty.UserField2:
                    return this.CreateMultiBinding("Labels.UserField2",
                                                   "GlobalStrings.DefaultUserField2Label", "UF2");
                case PatientVisitFieldProperty.UserField3:
                    return this.CreateMultiBinding("Labels.UserField3",
                                                   "GlobalStrings.DefaultUserField3Label", "UF3");
                case PatientVisitFieldProperty.UserField4:
                    return this.CreateMultiBinding("Labels.UserField4",
                                                   "GlobalStrings.DefaultUserField4Label", "UF4");
                case PatientVisitFieldProperty.UserField5:
                    return this.CreateMultiBinding("Labels.UserField5",
                                                   "GlobalStrings.DefaultUserField5Label", "UF5");
                default:
                    // Returns null for any other property of a visit field.
                    return null;
            }
        }

        /// <summary>
        /// Uses the same pattern again for patient fields.
        /// </summary>
        public BindingBase Visit(PatientField field, DemographicControl state)
        {
            if (state.Label != null)
            {
                return new Binding {Source = state, Path = new PropertyPath("Label")};
            }

            switch (field.Property)
            {
                case PatientFieldProperty.AppointmentDate:
                    // This case uses the same three arguments as both visit appointment-date
                    // cases, so all three properties show one label.
                    return this.CreateMultiBinding("Labels.AppointmentDate",
                                                   "GlobalStrings.DefaultAppointmentDateLabel", "DOS");
                case PatientFieldProperty.Birthdate:
                    return this.CreateMultiBinding("Labels.BirthDate",
                                                   "GlobalStrings.DefaultBirthDateLabel", "DOB");
                case PatientFieldProperty.FirstName:
                    // First and last names take only localized defaults, while FullName below can
                    // also be configured through Labels.PatientName.
                    return this.CreateMultiBinding(null,
                                                   "GlobalStrings.DefaultFirstNameLabel", "First Name");
                case PatientFieldProperty.FullName:
                    return this.CreateMultiBinding("Labels.PatientName",
                                                   "GlobalStrings.DefaultPatientNameLabel", "Name");
                case PatientFieldProperty.Gender:
                    return this.CreateMultiBinding("Labels.Gender",
                                                   "GlobalStrings.DefaultGenderLabel", "Gender");
                case PatientFieldProperty.Id:
                    // The localized path is spelled with "ID" in capitals, unlike the view model
                    // path "Labels.PatientId". A path must match its property name as spelled.
                    return this.CreateMultiBinding("Labels.PatientId",
                                                   "GlobalStrings.DefaultPatientIDLabel", "ID");
                case PatientFieldProperty.LastName:
                    return this.CreateMultiBinding(null,
                                                   "GlobalStrings.DefaultLastNameLabel", "Last Name");
                default:
                    return null;
            }
        }
    }
}
