using System.Collections.Generic;

namespace Solridex.InScribe.Editor.Common.CDA
{
    /// <summary>
    /// Options whose sections may nest: each can carry an id and its parent's id.
    /// </summary>
    public class CDAOptionsVersion2 : CDAOptions
    {
        public CDAOptionsVersion2()
            : this(2)
        {
        }

        protected CDAOptionsVersion2(int version)
            : base(version)
        {
        }

        public List<CDASectionVersion2> AvailableSections { get; } = new List<CDASectionVersion2>();

        public void AddSection(string title, string code, string codeSystem, string codeSystemName, int? sectionId, int? parentSectionId)
        {
            CDASectionVersion2 section = this.CreateSection();
            section.Title = title;
            section.Code = code;
            section.CodeSystem = codeSystem;
            section.CodeSystemName = codeSystemName;
            section.SectionId = sectionId;
            section.ParentSectionId = parentSectionId;
            this.AvailableSections.Add(section);
        }

        /// <summary>
        /// Each version adds sections of its own type.
        /// </summary>
        protected virtual CDASectionVersion2 CreateSection()
        {
            return new CDASectionVersion2();
        }
    }
}
