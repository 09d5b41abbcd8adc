/*
 * Encounter record with nullable admit and discharge times, Uri links for identity, location and
 * type, and an embedded EncounterTarget. Its five user fields are held directly rather than in a
 * UserFieldsConstruct.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class Encounter
	{
		public DateTimeOffset? AdmitDate { get; set; }
		public DateTimeOffset? DischargeDate { get; set; }
		public string Description { get; set; }
		public Uri Id { get; set; }
		public Uri Location { get; set; }
		public string OrderNumber { get; set; }
		public EncounterTarget Target { get; set; }
		public Uri Type { get; set; }
		public string UserField1 { get; set; }
		public string UserField2 { get; set; }
		public string UserField3 { get; set; }
		public string UserField4 { get; set; }
		public string UserField5 { get; set; }
	}
}
