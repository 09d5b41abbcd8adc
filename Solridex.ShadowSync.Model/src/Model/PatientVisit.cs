/*
 * Visit record combining admission and appointment data, the physicians involved as plain strings,
 * and the patient's facility, floor, room and bed. It also has Uri references to the patient,
 * location, schedule resource and type.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class PatientVisit
	{
		public string AccountNumber { get; set; }
		public DateTimeOffset? AdmitDate { get; set; }
		public string AdmittingPhysician { get; set; }
		public string AppointmentClientCode { get; set; }
		public DateTimeOffset? AppointmentDate { get; set; }
		public string AppointmentStatusID { get; set; }
		public string AttendingPhysician { get; set; }
		public string Bed { get; set; }
		public string ConsultingPhysician { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// DictationCount and TranscriptionCount are int? values stored as given; nothing here
		/// computes them.
		/// </summary>
		public int? DictationCount { get; set; }
		public DateTimeOffset? DischargeDate { get; set; }
		public string Facility { get; set; }
		public string Floor { get; set; }
		public Uri Id { get; set; }
		public Uri Location { get; set; }
		public string OrderNumber { get; set; }
		/// <summary>
		/// Here the patient is a Uri reference, whereas WorkItem embeds the full Patient object
		/// next to this visit.
		/// </summary>
		public Uri Patient { get; set; }
		public string PatientClass { get; set; }
		public string PatientLocation { get; set; }
		public string PatientType { get; set; }
		public string PrimaryCarePhysician { get; set; }
		public string ReferringPhysician { get; set; }
		public string Room { get; set; }
		public Uri ScheduleResource { get; set; }
		public int? TranscriptionCount { get; set; }
		public Uri Type { get; set; }
		public string UserField1 { get; set; }
		public string UserField2 { get; set; }
		public string UserField3 { get; set; }
		public string UserField4 { get; set; }
		public string UserField5 { get; set; }
	}
}
