/*
 * Holds attestation text and its type as two free-form strings.
 */
namespace Solridex.ShadowSync.Model
{
	public class Attestation
	{
		public string Content { get; set; }
		public string Type { get; set; }
	}
}
