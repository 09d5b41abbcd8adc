/*
 * Links a client Uri to the original and correction transcription IDs.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class CorrectionItem
	{
		public Uri Client { get; set; }
		public int? CorrectionTranscriptionID { get; set; }
		public int? OriginalTranscriptionID { get; set; }
	}
}
