/*
 * Document type with several string identifiers, an int? DocumentId, a Uri Id and a nullable
 * EmulationPromptType; null there differs from None.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class DocumentType
	{
		public string ClientCode { get; set; }
		public string Code { get; set; }
		public string DictationId { get; set; }
		public int? DocumentId { get; set; }
		public EmulationPromptType? EmulationPromptType { get; set; }
		public Uri Id { get; set; }
		public string InTouchId { get; set; }
		public string Name { get; set; }
	}
}
