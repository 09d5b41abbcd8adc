/*
 * A plain pair of client code and display name, both strings.
 */
namespace Solridex.ShadowSync.Model
{
	public class AssociateType
	{
		public string ClientCode { get; set; }
		public string Name { get; set; }
	}
}
