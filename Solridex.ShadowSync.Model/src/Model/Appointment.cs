/*
 * A mutable appointment record; Date and HasDictation are nullable, so an unknown value differs
 * from a default date or from false.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class Appointment
	{
		public string AccountNumber { get; set; }
		public UserFieldsConstruct Data { get; set; }
		public DateTimeOffset? Date { get; set; }
		public string Description { get; set; }
		public bool? HasDictation { get; set; }
		public Location Location { get; set; }
		public Patient Patient { get; set; }
		public Resource Resource { get; set; }
	}
}
