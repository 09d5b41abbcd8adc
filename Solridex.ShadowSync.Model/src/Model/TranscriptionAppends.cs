/*
 * Holds only a nullable count of appends, used by Transcription.Appends.
 */
namespace Solridex.ShadowSync.Model
{
	public class TranscriptionAppends
	{
		public int? Count { get; set; }
	}
}
