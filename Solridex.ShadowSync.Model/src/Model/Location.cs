/*
 * Location record with string codes, an int? LocationId and a Uri Id; Patient and Transcription
 * embed it whole.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class Location
	{
		public string ClientCode { get; set; }
		public string Code { get; set; }
		public string DictationId { get; set; }
		public Uri Id { get; set; }
		public string InTouchId { get; set; }
		public int? LocationId { get; set; }
		public string Name { get; set; }
	}
}
