/*
 * Patient record with demographics, an embedded address, name and Location, and extra fields in a
 * UserFieldsConstruct. Unlike PatientVisit, it holds its location as a whole Location object, not
 * a Uri.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class Patient
	{
		public bool? AddToDB { get; set; }
		public AddressConstruct Address { get; set; }
		public DateTimeOffset? AppointmentDate { get; set; }
		public DateTimeOffset? Birthdate { get; set; }
		public string Code { get; set; }
		public string Company { get; set; }
		public UserFieldsConstruct Data { get; set; }
		public string Gender { get; set; }
		public string HomePhone { get; set; }
		public Uri Id { get; set; }
		public Location Location { get; set; }
		public NameConstruct Name { get; set; }
		public string WorkPhone { get; set; }
	}
}
