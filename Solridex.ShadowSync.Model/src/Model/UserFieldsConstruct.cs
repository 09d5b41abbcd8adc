/*
 * An order number and five user field strings. DictationInfo, Patient, Transcription,
 * TranscriptionSearch and WorkItem each embed this as Data.
 */
namespace Solridex.ShadowSync.Model
{
	public class UserFieldsConstruct
	{
		public string OrderNumber { get; set; }
		public string UserField1 { get; set; }
		public string UserField2 { get; set; }
		public string UserField3 { get; set; }
		public string UserField4 { get; set; }
		public string UserField5 { get; set; }
	}
}
