/*
 * Code, description and name strings, with no identifier member.
 */
namespace Solridex.ShadowSync.Model
{
	public class LocationResource
	{
		public string Code { get; set; }
		public string Description { get; set; }
		public string Name { get; set; }
	}
}
