/*
 * Settings for one company and client pairing: nullable bool switches, an int? StatusLevels, and
 * AutomaticDictationCheckIn as a TimeSpan? interval.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class CompanyClientRelationship
	{
		/// <summary>
		/// Because this is a TimeSpan?, null leaves the interval unset, which is not the same as a
		/// zero interval.
		/// </summary>
		public TimeSpan? AutomaticDictationCheckIn { get; set; }
		public bool? CanAddAssociates { get; set; }
		public bool? CanKeepWorkLocal { get; set; }
		public bool? EnableClientFeedback { get; set; }
		public bool? EnableRetrieveAndCorrect { get; set; }
		public bool? IsClientPrimaryCompany { get; set; }
		public bool? MarkTextFromPriorTranscriptionAsQT { get; set; }
		public bool? QABeforeRelease { get; set; }
		public bool? QAIsOptional { get; set; }
		public int? StatusLevels { get; set; }
	}
}
