/*
 * Company user with an embedded name, contact strings, an int? UserId and PasswordDaysLeft. Unlike
 * ClientUser, it has no Uri Id.
 */
namespace Solridex.ShadowSync.Model
{
	public class CompanyUser
	{
		public string Email { get; set; }
		public NameConstruct Name { get; set; }
		public int? PasswordDaysLeft { get; set; }
		public string Phone1 { get; set; }
		public string Phone2 { get; set; }
		public int? UserId { get; set; }
		public string UserName { get; set; }
	}
}
