/*
 * Template record keyed by Code. It has Uri links to client, content type, document type, location
 * and user. It also has four int? character counts, visible and non-visible, with and without the
 * Template prefix.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class DictationTemplateInfo
	{
		public bool? CanDismiss { get; set; }
		public Uri Client { get; set; }
		public string Code { get; set; }
		public Uri ContentType { get; set; }
		public Uri DocumentType { get; set; }
		public Uri Location { get; set; }
		public string MTNotes { get; set; }
		public int? NonVisibleCharacters { get; set; }
		public int? TemplateNonVisibleCharacters { get; set; }
		public int? TemplateVisibleCharacters { get; set; }
		public Uri User { get; set; }
		public int? VisibleCharacters { get; set; }
	}
}
