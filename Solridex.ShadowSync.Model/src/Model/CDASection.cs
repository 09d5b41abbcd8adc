/*
 * Section entry with code-system strings, a title, and nullable integer SectionId and
 * ParentSectionId values.
 */
namespace Solridex.ShadowSync.Model
{
	public class CDASection
	{
		public string Code { get; set; }
		public string CodeSystem { get; set; }
		public string CodeSystemName { get; set; }
		public int? ParentSectionId { get; set; }
		public int? SectionId { get; set; }
		public string Title { get; set; }
	}
}
