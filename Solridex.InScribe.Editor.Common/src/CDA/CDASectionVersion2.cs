/*
 * Adds optional section and parent-section ids to the version-one CDA section.
 */
namespace Solridex.InScribe.Editor.Common.CDA
{
    public class CDASectionVersion2 : CDASectionVersion1
    {
        public int? SectionId { get; set; }
        public int? ParentSectionId { get; set; }
    }
}
