/*
 * The subject of an Encounter, embedded there, with birthdate, code, gender, Uri Id and name.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class EncounterTarget
	{
		public DateTimeOffset? Birthdate { get; set; }
		public string Code { get; set; }
		public string Gender { get; set; }
		public Uri Id { get; set; }
		public NameConstruct Name { get; set; }
	}
}
