/*
 * Order for a patient. Accession, account, order and item identifiers are strings. It also holds
 * request and observation times, the ordering physician, and Uri references to the patient and
 * appointment.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class PatientOrder
	{
		public string AccessionNumber { get; set; }
		public string AccountNumber { get; set; }
		public Uri Appointment { get; set; }
		public DateTimeOffset? DateObserved { get; set; }
		public DateTimeOffset? DateRequested { get; set; }
		public string Description { get; set; }
		public Uri Id { get; set; }
		public string ItemCode { get; set; }
		public string Notes { get; set; }
		public string OrderNumber { get; set; }
		public string OrderStatusCode { get; set; }
		public string OrderingPhysician { get; set; }
		public Uri Patient { get; set; }
		/// <summary>
		/// The five user fields sit directly on the order rather than in an embedded
		/// UserFieldsConstruct.
		/// </summary>
		public string UserField1 { get; set; }
		public string UserField2 { get; set; }
		public string UserField3 { get; set; }
		public string UserField4 { get; set; }
		public string UserField5 { get; set; }
	}
}
