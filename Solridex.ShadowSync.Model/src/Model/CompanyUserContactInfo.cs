/*
 * The e-mail and two phone strings of CompanyUser, without its other members.
 */
namespace Solridex.ShadowSync.Model
{
	public class CompanyUserContactInfo
	{
		public string Email { get; set; }
		public string Phone1 { get; set; }
		public string Phone2 { get; set; }
	}
}
