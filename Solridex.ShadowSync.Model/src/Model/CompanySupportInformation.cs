/*
 * Two strings: a license description and a system name.
 */
namespace Solridex.ShadowSync.Model
{
	public class CompanySupportInformation
	{
		public string LicenseDescription { get; set; }
		public string SystemName { get; set; }
	}
}
