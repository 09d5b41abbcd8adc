/*
 * Per-document-type settings: a preferred format Uri and two nullable flags.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class DocumentTypeSettings
	{
		public Uri PreferredTranscriptionFormat { get; set; }
		public bool? RequiresAdditionalSignature { get; set; }
		public bool? UpdateAllArtifactFieldsOnApply { get; set; }
	}
}
