/*
 * A version string and info text, with nullable upgrade-available and upgrade-required flags.
 */
namespace Solridex.ShadowSync.Model
{
	public class ProgramVersion
	{
		public string Info { get; set; }
		public bool? IsUpgradeAvailable { get; set; }
		public bool? IsUpgradeRequired { get; set; }
		public string VersionNumber { get; set; }
	}
}
