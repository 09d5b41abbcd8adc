/*
 * Like TranscriptionLogSearch, but it selects the client by a ClientCode string instead of a Uri.
 */
namespace Solridex.ShadowSync.Model
{
	public class TranscriptionReportSearch
	{
		public string ClientCode { get; set; }
		public DateRangeConstruct DateDelivered { get; set; }
		public DateRangeConstruct DateTranscribed { get; set; }
	}
}
