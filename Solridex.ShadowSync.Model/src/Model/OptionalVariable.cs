/*
 * A name and value string pair; WorkItem keeps a list of these.
 */
namespace Solridex.ShadowSync.Model
{
	public class OptionalVariable
	{
		public string Name { get; set; }
		public string Value { get; set; }
	}
}
