/*
 * Dictation metadata. Patient and account are strings. Client, source, document type, location and
 * user are Uri references. Extra fields sit in an embedded UserFieldsConstruct.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class DictationInfo
	{
		public string AccountNumber { get; set; }
		public DateTimeOffset? AppointmentDate { get; set; }
		public Uri Client { get; set; }
		public string Comment { get; set; }
		public UserFieldsConstruct Data { get; set; }
		public Uri DictationSource { get; set; }
		public Uri DocumentType { get; set; }
		public bool? IsStat { get; set; }
		public Uri Location { get; set; }
		public string Patient { get; set; }
		public Uri User { get; set; }
	}
}
