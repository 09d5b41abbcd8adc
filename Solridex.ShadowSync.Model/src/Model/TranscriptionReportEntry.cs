/*
 * A flat report row. Author, document type, location and patient are plain strings rather than
 * references. It also holds the price, line counts, receipt code and an int? TranscriptionId.
 */
namespace Solridex.ShadowSync.Model
{
	public class TranscriptionReportEntry
	{
		public string Author { get; set; }
		public decimal? DocumentPrice { get; set; }
		public string DocumentType { get; set; }
		public bool? IsShadowScribe { get; set; }
		public bool? IsStat { get; set; }
		public int? Lines { get; set; }
		public string Location { get; set; }
		public string PatientId { get; set; }
		public string PatientName { get; set; }
		public int? QTLines { get; set; }
		public string ReceiptCode { get; set; }
		public int? TranscriptionId { get; set; }
	}
}
