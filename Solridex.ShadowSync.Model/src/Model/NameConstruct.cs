/*
 * Name parts plus a separate FullName string. Nothing here derives FullName from the parts, so the
 * two are set independently.
 */
namespace Solridex.ShadowSync.Model
{
	public class NameConstruct
	{
		public string First { get; set; }
		public string FullName { get; set; }
		public string Last { get; set; }
		public string Middle { get; set; }
		public string Prefix { get; set; }
		public string Suffix { get; set; }
		public bool? UseCommaBeforeSuffix { get; set; }
	}
}
