/*
 * Per-user permission flags for a client user, each a nullable bool so that null differs from
 * false. Also holds a Uri transcription format, a string e-mail verification policy and an int?
 * SessionTimeout.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class ClientUserSettings
	{
		public bool? CanAccessSearchAll { get; set; }
		public bool? CanDictate { get; set; }
		public bool? CanResumeMobileSession { get; set; }
		public bool? CanSaveInSyncPassword { get; set; }
		public bool? CanSaveMobilePassword { get; set; }
		public bool? CanViewComments { get; set; }
		public string EmailVerificationPolicy { get; set; }
		public Uri PreferredTranscriptionFormat { get; set; }
		public bool? RequiresAdditionalSignature { get; set; }
		public int? SessionTimeout { get; set; }
	}
}
