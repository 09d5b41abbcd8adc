/*
 * Client-level settings. Every flag is a nullable bool, so null is distinct from false. Defaults
 * and preferred formats are Uri references, and EmailVerificationExpiration is a nullable
 * TimeSpan.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class ClientSettings
	{
		public bool? CanSaveInSyncDictations { get; set; }
		public bool? CanSaveInSyncPassword { get; set; }
		public bool? CanSaveMobilePassword { get; set; }
		public Uri DefaultDocumentType { get; set; }
		public Uri DefaultLocation { get; set; }
		public TimeSpan? EmailVerificationExpiration { get; set; }
		public bool? IsBenchmarkKBEnabled { get; set; }
		public Uri PreferredTranscriptionFormat { get; set; }
		public bool? ShowCommentOnCopy { get; set; }
		public bool? UseProblemList { get; set; }
		public Uri WorkflowType { get; set; }
	}
}
