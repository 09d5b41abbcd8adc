/*
 * Every member is a plain string holding the label text for one field, covering patient,
 * encounter, appointment, order and location fields, plus five numbered user fields.
 */
namespace Solridex.ShadowSync.Model
{
	public class ClientLabels
	{
		public string AccountNumber { get; set; }
		public string AdmitDate { get; set; }
		/// <summary>
		/// Singular and plural forms, such as Appointment and Appointments, are separate
		/// properties, so each must be set on its own.
		/// </summary>
		public string Appointment { get; set; }
		public string AppointmentDate { get; set; }
		public string Appointments { get; set; }
		public string Bed { get; set; }
		public string Birthdate { get; set; }
		public string Dictator { get; set; }
		public string DischargeDate { get; set; }
		public string Encounter { get; set; }
		public string Floor { get; set; }
		public string Gender { get; set; }
		public string Order { get; set; }
		public string OrderDescription { get; set; }
		public string OrderNumber { get; set; }
		public string Orders { get; set; }
		public string OrdersOrderNumber { get; set; }
		public string Patient { get; set; }
		public string PatientClass { get; set; }
		public string PatientId { get; set; }
		public string PatientLetter { get; set; }
		public string PatientName { get; set; }
		public string PatientType { get; set; }
		public string Patients { get; set; }
		/// <summary>
		/// These share their names with the UserField1 to UserField5 properties of Encounter,
		/// PatientOrder, PatientVisit and UserFieldsConstruct.
		/// </summary>
		public string UserField1 { get; set; }
		public string UserField2 { get; set; }
		public string UserField3 { get; set; }
		public string UserField4 { get; set; }
		public string UserField5 { get; set; }
	}
}
