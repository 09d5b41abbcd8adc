/*
 * Company user permissions and limits: nullable bool flags, int? work item limits and QA level,
 * and an e-mail verification policy with its expiration.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class CompanyUserSettings
	{
		public bool? CanAddAssociates { get; set; }
		public bool? CanCheckForNewDictations { get; set; }
		public bool? CanCreateNewTranscriptions { get; set; }
		public bool? CanEditPatient { get; set; }
		public bool? CanPrint { get; set; }
		public bool? CanViewPool { get; set; }
		public bool? CanViewPriorTranscriptions { get; set; }
		public TimeSpan? EmailVerificationExpiration { get; set; }
		/// <summary>
		/// Holds a policy name from EmailVerificationPolicyType.ValueToName, stored as the string
		/// rather than as its index.
		/// </summary>
		public string EmailVerificationPolicy { get; set; }
		public int? MaximumIncompleteLocalWorkItemCount { get; set; }
		public int? MaximumLocalWorkItemCount { get; set; }
		public int? QALevel { get; set; }
		public bool? ShowFinalCounts { get; set; }
	}
}
