/*
 * Turns a header configuration field into the label text shown for it, as a visitor with one Visit
 * overload per field kind. Each overload returns the caller's label when it is non-empty.
 * Otherwise it picks a chain of fallbacks by the field's Property: a client-specific label where
 * one exists for that property, then the localized default from GlobalStrings, then a fixed
 * English text. Properties without a case, and UnknownField with no label, yield an empty string.
 * Both collaborators are held by reference and read on each call, so later changes to their values
 * reach the next label requested.
 */
using System;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Subsystems.Localization.Entities;

namespace Solridex.InScribe.Windows.Visitors
{
    public class InScribeLabelFieldVisitor : IFieldVisitor<string, string>
    {
        /// <summary>
        /// Neither reference is checked for null; GlobalStrings is only read when the client label
        /// ahead of it is null, or at once where a case has no client label.
        /// </summary>
        private ClientLabelsViewModel clientLabels;
        private LocalizedStrings localizedStrings;

        public InScribeLabelFieldVisitor(ClientLabelsViewModel clientLabels, LocalizedStrings localizedStrings)
        {
            this.clientLabels = clientLabels;
            this.localizedStrings = localizedStrings;
        }

        /// <summary>
        /// Unlike the other overloads this one has no defaults to fall back on: an empty label
        /// comes back empty and only null becomes an empty string.
        /// </summary>
        public string Visit(UnknownField field, string columnLabel)
        {
            return columnLabel ?? string.Empty;
        }

        /// <summary>
        /// The second argument plays the same role as columnLabel in the other overloads: any
        /// non-empty value is returned unchanged and the property is never consulted.
        /// </summary>
        public string Visit(HeaderField field, string state)
        {
            if (!string.IsNullOrEmpty(state))
            {
                return state;
            }

            switch (field.Property)
            {
                case HeaderFieldProperty.Author:

                    // The ?? operator only skips null, so a client label set to an empty string is
                    // returned as is and hides both the localized default and the fixed text. For
                    // example, Dictator null and DefaultAuthorLabel null give Author; Dictator
                    // "Provider" gives Provider without reading GlobalStrings.
                    return clientLabels.Dictator ?? localizedStrings.GlobalStrings.DefaultAuthorLabel ?? "Author";

                case HeaderFieldProperty.DateDictated:

                    // Header dates, document types and locations have no client-specific label, so
                    // only the localized default can replace the fixed text.
                    return localizedStrings.GlobalStrings.DefaultDictationDateLabel ?? "Date Dictated";

                case HeaderFieldProperty.DocumentType:

                    return localizedStrings.GlobalStrings.DefaultDocumentTypeLabel ?? "Document Type";
                    
                case HeaderFieldProperty.Location:

                    return localizedStrings.GlobalStrings.DefaultLocationLabel ?? "Location";
                   
                case HeaderFieldProperty.PatientLetter:
                    return clientLabels.PatientLetter ?? localizedStrings.GlobalStrings.DefaultPatientLetterLabel ?? "Patient Letter";

                default:

                    // Any header property not listed here gets an empty label.
                    return string.Empty;
            }
        }

        /// <summary>
        /// Worked example: for AccountNumber with columnLabel empty, AccountNumber null in
        /// clientLabels and DefaultAccountNumberLabel set to "Acct #", the result is "Acct #";
        /// passing columnLabel "Account" returns "Account" before the switch is reached.
        /// </summary>
        public string Visit(PatientVisitField field, string columnLabel)
        {
            if (!string.IsNullOrEmpty(columnLabel))
            {
                return columnLabel;
            }

            switch (field.Property)
            {
                case PatientVisitFieldProperty.AccountNumber:
                    return clientLabels.AccountNumber ?? localizedStrings.GlobalStrings.DefaultAccountNumberLabel ?? "Account Number";

                case PatientVisitFieldProperty.AdmissionDate:

                     return clientLabels.AdmitDate ?? localizedStrings.GlobalStrings.DefaultAdmitDateLabel ?? "Admission Date";

                case PatientVisitFieldProperty.AdmittingPhysician:

                    return localizedStrings.GlobalStrings.DefaultAdmittingPhysicianLabel ?? "Admitting Physician";

                case PatientVisitFieldProperty.AppointmentDate:

                    return clientLabels.AppointmentDate ?? localizedStrings.GlobalStrings.DefaultAppointmentDateLabel ?? "DOS";

                // The date-and-time property reuses the date-only chain, so it gets the same label
                // as AppointmentDate rather than one combined with the time label.
                case PatientVisitFieldProperty.AppointmentDateAndTime:

                    return clientLabels.AppointmentDate ?? localizedStrings.GlobalStrings.DefaultAppointmentDateLabel ?? "DOS";

                // Time has no client label; the same chain appears in the patient overload, so
                // both field kinds show the same time label.
                case PatientVisitFieldProperty.AppointmentTime:

                    return localizedStrings.GlobalStrings.DefaultAppointmentTimeLabel ?? "Time";

                case PatientVisitFieldProperty.AttendingPhysician:

                    return localizedStrings.GlobalStrings.DefaultAttendingPhysicianLabel ?? "Attending Physician";

                case PatientVisitFieldProperty.Bed:

                    return clientLabels.Bed ?? localizedStrings.GlobalStrings.DefaultBedLabel ?? "Bed";

                case PatientVisitFieldProperty.ClientLocationId:

                    return localizedStrings.GlobalStrings.DefaultClientLocationIdLabel ?? "Location ID";

                case PatientVisitFieldProperty.ClientLocationName:

                    return localizedStrings.GlobalStrings.DefaultClientLocationNameLabel ?? "Location Name";

                case PatientVisitFieldProperty.ConsultingPhysician:

                    return localizedStrings.GlobalStrings.DefaultConsultingPhysicianLabel ?? "Consulting Physician";

                case PatientVisitFieldProperty.Description:

                    // Reads DefaultAppointmentDescriptionLabel, not the order description label
                    // that the OrderField overload uses with its own client override.
                    return localizedStrings.GlobalStrings.DefaultAppointmentDescriptionLabel ?? "Description";

                case PatientVisitFieldProperty.DischargeDate:

                    return clientLabels.DischargeDate ?? localizedStrings.GlobalStrings.DefaultDischargeDateLabel ?? "Discharge Date";

                case PatientVisitFieldProperty.Floor:

                    return clientLabels.Floor ?? localizedStrings.GlobalStrings.DefaultFloorLabel ?? "Floor";
                
                // This reads the OrderNumber label, while the order number in the OrderField visit
                // reads OrdersOrderNumber; the two are set separately.
                case PatientVisitFieldProperty.OrderNumber:

                    return clientLabels.OrderNumber ?? localizedStrings.GlobalStrings.DefaultOrderNumberLabel ?? "Order";

                case PatientVisitFieldProperty.PatientAge:

                    return localizedStrings.GlobalStrings.DefaultPatientAgeLabel ?? "Age";

                case PatientVisitFieldProperty.PatientClass:

                    return clientLabels.PatientClass ?? localizedStrings.GlobalStrings.DefaultPatientClassLabel ?? "Patient Class";

                case PatientVisitFieldProperty.PatientType:

                    return clientLabels.PatientType ?? localizedStrings.GlobalStrings.DefaultPatientTypeLabel ?? "Patient Type";

                case PatientVisitFieldProperty.PrimaryCarePhysician:

                    return localizedStrings.GlobalStrings.DefaultPrimaryCarePhysicianLabel ?? "Primary Care Physician";

                case PatientVisitFieldProperty.ReferringPhysician:

                    return localizedStrings.GlobalStrings.DefaultReferringPhysicianLabel ?? "Referring Physician";

                case PatientVisitFieldProperty.SchedulingResource:

                    return localizedStrings.GlobalStrings.DefaultSchedulingResourceLabel ?? "Scheduling Resource";

                // The five user fields each map to their own client label and localized default;
                // the short fixed texts apply only when both are null.
                case PatientVisitFieldProperty.UserField1:

                    return clientLabels.UserField1 ?? localizedStrings.GlobalStrings.DefaultUserField1Label ?? "UF1";

                case PatientVisitFieldProperty.UserField2:

                    return clientLabels.UserField2 ?? localizedStrings.GlobalStrings.DefaultUserField2Label ?? "UF2";

                case PatientVisitFieldProperty.UserField3:

                    return clientLabels.UserField3 ?? localizedStrings.GlobalStrings.DefaultUserField3Label ?? "UF3";

                case PatientVisitFieldProperty.UserField4:

                    return clientLabels.UserField4 ?? localizedStrings.GlobalStrings.DefaultUserField4Label ?? "UF4";

                case PatientVisitFieldProperty.UserField5:

                    return clientLabels.UserField5 ?? localizedStrings.GlobalStrings.DefaultUserField5Label ?? "UF5";

                default:

                    // Same empty-string result as the header overload for properties without a
                    // case.
                    return string.Empty;
            }
        }

        public string Visit(PatientField field, string columnLabel)
        {
            if (!string.IsNullOrEmpty(columnLabel))
            {
                return columnLabel;
            }

            switch (field.Property)
            {
                // Shares the appointment date chain with the patient visit overload, so both field
                // kinds show the same label for one client.
                case PatientFieldProperty.AppointmentDate:

                    return clientLabels.AppointmentDate ?? localizedStrings.GlobalStrings.DefaultAppointmentDateLabel ?? "DOS";

                case PatientFieldProperty.Birthdate:

                    return clientLabels.BirthDate ?? localizedStrings.GlobalStrings.DefaultBirthDateLabel ?? "DOB";

                // First and last name have only localized defaults, while FullName can be
                // overridden per client through PatientName.
                case PatientFieldProperty.FirstName:

                    return localizedStrings.GlobalStrings.DefaultPatientFirstNameLabel ?? "First Name";

                case PatientFieldProperty.FullName:

                    return clientLabels.PatientName ?? localizedStrings.GlobalStrings.DefaultPatientNameLabel ?? "Name";

                case PatientFieldProperty.Gender:

                    return clientLabels.Gender ?? localizedStrings.GlobalStrings.DefaultGenderLabel ?? "Gender";

                case PatientFieldProperty.Id:

                    return clientLabels.PatientId ?? localizedStrings.GlobalStrings.DefaultPatientIDLabel ?? "ID";

                case PatientFieldProperty.LastName:

                    return localizedStrings.GlobalStrings.DefaultPatientLastNameLabel ?? "Last Name";

                case PatientFieldProperty.AppointmentTime:

                    return localizedStrings.GlobalStrings.DefaultAppointmentTimeLabel ?? "Time";

                default:

                    return string.Empty;
            }
        }

        /// <summary>
        /// Order fields follow the same rule; of these only the description and order number have
        /// client-specific overrides.
        /// </summary>
        public string Visit(OrderField field, string columnLabel)
        {
            if (!string.IsNullOrEmpty(columnLabel))
            {
                return columnLabel;
            }

            switch (field.Property)
            {
                case OrderFieldProperty.Description:

                    return clientLabels.OrderDescription ?? localizedStrings.GlobalStrings.DefaultOrderDescriptionLabel ?? "Description";

                case OrderFieldProperty.OrderingPhysician:

                    return localizedStrings.GlobalStrings.DefaultOrderingPhysicianLabel ?? "Ordering Physician";

                case OrderFieldProperty.OrderNumber:

                    // Its fixed fallback is Order Number, where the patient visit order number
                    // falls back to Order.
                    return clientLabels.OrdersOrderNumber ?? localizedStrings.GlobalStrings.DefaultOrdersOrderNumberLabel ?? "Order Number";

                // Status, accession number and date observed have no client overrides.
                case OrderFieldProperty.OrderStatus:

                    return localizedStrings.GlobalStrings.DefaultOrderStatusLabel ?? "Order Status";

                case OrderFieldProperty.AccessionNumber:

                    return localizedStrings.GlobalStrings.DefaultAccessionNumberLabel ?? "Accession Number";

                case OrderFieldProperty.DateObserved:

                    return localizedStrings.GlobalStrings.DefaultDateObservedLabel ?? "Date Observed";

                default:

                    // Unlisted order properties get an empty label, as in the other overloads.
                    return string.Empty;
            }
        }
    }
}
