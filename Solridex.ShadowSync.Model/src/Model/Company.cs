/*
 * Company record: a string code and name and a nullable active flag.
 */
namespace Solridex.ShadowSync.Model
{
	public class Company
	{
		public string Code { get; set; }
		public bool? IsActive { get; set; }
		public string Name { get; set; }
	}
}
