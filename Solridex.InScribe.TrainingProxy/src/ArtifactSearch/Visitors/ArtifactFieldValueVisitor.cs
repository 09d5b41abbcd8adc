/*
 * Reads one field's value off an Artifact and wraps it in the matching IData kind (text, date,
 * time, moment, integer or Uri). Each Visit overload first takes the Content of the part it needs
 * (patient, visit or order), then switches on the field's Property. Matches dispatches a
 * criterion's field back through these overloads and compares the result by data kind. Location
 * code and name are looked up in the locations given at construction, so that list must hold the
 * visits' locations for those columns to fill. Header and unknown fields give null, so a criterion
 * on them never matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solridex.InScribe.TrainingProxy.Entities;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.TrainingProxy.ArtifactSearch.Visitors
{
    /// <summary>
    /// Reads a field's value off an artifact, for the columns of a result row and for matching a
    /// criterion. A field the artifact does not have (a visit field on a bare patient) gives null.
    /// </summary>
    public class ArtifactFieldValueVisitor : IFieldVisitor<IData, Artifact>
    {
        /// <summary>
        /// The Location records FindLocation scans to turn a visit's Location Uri into a code and a
        /// name.
        /// </summary>
        private readonly IEnumerable<Location> locations;

        public ArtifactFieldValueVisitor(IEnumerable<Location> locations)
        {
            // A null list becomes an empty sequence, so FindLocation needs no null check; the
            // location columns then come out as TextData with null Data.
            this.locations = locations ?? Enumerable.Empty<Location>();
        }

        public IData Visit(PatientField field, Artifact artifact)
        {
            // With no patient record or no Content, the result is null rather than a TextData
            // holding null; Matches treats both as no match.
            var patient = artifact.Patient?.Content;
            if (patient == null)
            {
                return null;
            }
            switch (field.Property)
            {
                // The Code on the patient model wins; the training record's own Code is used only
                // when that one is null.
                case PatientFieldProperty.Id: return Text(patient.Code ?? artifact.Patient.Code);
                case PatientFieldProperty.FirstName: return Text(patient.Name?.First);
                case PatientFieldProperty.LastName: return Text(patient.Name?.Last);
                case PatientFieldProperty.FullName: return Text(patient.Name?.FullName);
                case PatientFieldProperty.Gender: return Text(patient.Gender);
                case PatientFieldProperty.Birthdate: return Date(patient.Birthdate);
                case PatientFieldProperty.AppointmentDate: return Date(patient.AppointmentDate);
                // Only the clock part of the appointment is kept, read in its own offset: an
                // appointment at 14:30+02:00 gives 14:30.
                case PatientFieldProperty.AppointmentTime: return new TimeData { Data = patient.AppointmentDate?.TimeOfDay };
                // The URI is the training record's Id, not a value from Content.
                case PatientFieldProperty.URI: return new UriData { Data = artifact.Patient.Id };
                default: return null;
            }
        }

        public IData Visit(PatientVisitField field, Artifact artifact)
        {
            var visit = artifact.Visit?.Content;
            if (visit == null)
            {
                return null;
            }
            switch (field.Property)
            {
                case PatientVisitFieldProperty.AccountNumber: return Text(visit.AccountNumber);
                case PatientVisitFieldProperty.AdmissionDate: return Date(visit.AdmitDate);
                case PatientVisitFieldProperty.DischargeDate: return Date(visit.DischargeDate);
                case PatientVisitFieldProperty.AppointmentDate: return Date(visit.AppointmentDate);
                // Unlike AppointmentDate, which goes through Date and loses the offset, this keeps
                // the whole DateTimeOffset.
                case PatientVisitFieldProperty.AppointmentDateAndTime: return new MomentData { Data = visit.AppointmentDate };
                case PatientVisitFieldProperty.AppointmentTime: return new TimeData { Data = visit.AppointmentDate?.TimeOfDay };
                case PatientVisitFieldProperty.AdmittingPhysician: return Text(visit.AdmittingPhysician);
                case PatientVisitFieldProperty.AttendingPhysician: return Text(visit.AttendingPhysician);
                case PatientVisitFieldProperty.ConsultingPhysician: return Text(visit.ConsultingPhysician);
                case PatientVisitFieldProperty.PrimaryCarePhysician: return Text(visit.PrimaryCarePhysician);
                case PatientVisitFieldProperty.ReferringPhysician: return Text(visit.ReferringPhysician);
                case PatientVisitFieldProperty.Bed: return Text(visit.Bed);
                case PatientVisitFieldProperty.Room: return Text(visit.Room);
                case PatientVisitFieldProperty.Floor: return Text(visit.Floor);
                case PatientVisitFieldProperty.Facility: return Text(visit.Facility);
                case PatientVisitFieldProperty.PatientLocation: return Text(visit.PatientLocation);
                case PatientVisitFieldProperty.PatientClass: return Text(visit.PatientClass);
                case PatientVisitFieldProperty.PatientType: return Text(visit.PatientType);
                case PatientVisitFieldProperty.Description: return Text(visit.Description);
                case PatientVisitFieldProperty.OrderNumber: return Text(visit.OrderNumber);
                case PatientVisitFieldProperty.AppointmentStatusId: return Text(visit.AppointmentStatusID);
                case PatientVisitFieldProperty.AppointmentClientCode: return Text(visit.AppointmentClientCode);
                case PatientVisitFieldProperty.ClientLocationURI: return new UriData { Data = visit.Location };
                // A Location Uri with no entry in the locations list gives TextData with null
                // Data, just as a missing Code does.
                case PatientVisitFieldProperty.ClientLocationId: return Text(this.FindLocation(visit.Location)?.Content?.Code);
                case PatientVisitFieldProperty.ClientLocationName: return Text(this.FindLocation(visit.Location)?.Content?.Name);
                case PatientVisitFieldProperty.UserField1: return Text(visit.UserField1);
                case PatientVisitFieldProperty.UserField2: return Text(visit.UserField2);
                case PatientVisitFieldProperty.UserField3: return Text(visit.UserField3);
                case PatientVisitFieldProperty.UserField4: return Text(visit.UserField4);
                case PatientVisitFieldProperty.UserField5: return Text(visit.UserField5);
                case PatientVisitFieldProperty.DictationCount: return new IntegerData { Data = visit.DictationCount };
                case PatientVisitFieldProperty.TranscriptionCount: return new IntegerData { Data = visit.TranscriptionCount };
                case PatientVisitFieldProperty.URI: return new UriData { Data = artifact.Visit.Id };
                default: return null;
            }
        }

        public IData Visit(OrderField field, Artifact artifact)
        {
            var order = artifact.Order?.Content;
            if (order == null)
            {
                return null;
            }
            switch (field.Property)
            {
                case OrderFieldProperty.OrderNumber: return Text(order.OrderNumber);
                case OrderFieldProperty.Description: return Text(order.Description);
                case OrderFieldProperty.OrderStatus: return Text(order.OrderStatusCode);
                case OrderFieldProperty.OrderingPhysician: return Text(order.OrderingPhysician);
                case OrderFieldProperty.AccessionNumber: return Text(order.AccessionNumber);
                case OrderFieldProperty.DateObserved: return Date(order.DateObserved);
                case OrderFieldProperty.URI: return new UriData { Data = artifact.Order.Id };
                default: return null;
            }
        }

        /// <summary>
        /// Header fields have no value on an artifact, so Matches on them always returns false.
        /// </summary>
        public IData Visit(HeaderField field, Artifact artifact)
        {
            return null;
        }

        public IData Visit(UnknownField field, Artifact artifact)
        {
            return null;
        }

        /// <summary>
        /// A criterion holds when the artifact's value equals it; text is compared trimmed and
        /// without regard to case, as a person types it.
        /// </summary>
        public bool Matches(Artifact artifact, FieldData criterion)
        {
            // ApplyVisitor calls back into whichever Visit overload fits the field's kind, with
            // this artifact as the state.
            var value = criterion.Field.ApplyVisitor(this, artifact);
            var text = criterion.Data as TextData;
            if (text != null)
            {
                var valueText = value as TextData;
                // A text criterion matches only a text value that is not null: " smith " matches
                // "Smith", but it never matches a date or a missing value.
                return valueText?.Data != null && string.Equals(valueText.Data.Trim(), text.Data.Trim(), StringComparison.CurrentCultureIgnoreCase);
            }
            var date = criterion.Data as DateData;
            if (date != null && value is DateData)
            {
                // Dates are compared by calendar day only, so a value at 08:15 matches a criterion
                // for midnight of the same day.
                return ((DateData)value).Data?.Date == date.Data?.Date;
            }
            // Any other kind falls to the value's own Equals; a missing value never matches.
            return value != null && value.Equals(criterion.Data);
        }

        private Location FindLocation(Uri id)
        {
            // A null id returns null without scanning the list; with duplicate Ids the first match
            // wins, since Uri's == compares the addresses.
            return (id == null) ? null : this.locations.FirstOrDefault(l => l.Id == id);
        }

        private static TextData Text(string value)
        {
            return new TextData { Data = value };
        }

        private static DateData Date(DateTimeOffset? value)
        {
            // DateTime drops the offset and keeps the clock reading as recorded, so the day that
            // Matches compares is the local day.
            return new DateData { Data = value?.DateTime };
        }
    }
}
