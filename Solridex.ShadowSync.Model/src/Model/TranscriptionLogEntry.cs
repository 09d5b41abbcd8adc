/*
 * A log line pairing a Transcription with its price and line counts.
 */
namespace Solridex.ShadowSync.Model
{
	public class TranscriptionLogEntry
	{
		public decimal? DocumentPrice { get; set; }
		public int? Lines { get; set; }
		public int? QTLines { get; set; }
		public Transcription Transcription { get; set; }
	}
}
