/*
 * Builds the version 1 CDA options. The constructor stamps version 1 on the base, and AddSection
 * appends each section, made from its four strings, to a flat list that starts empty.
 */
using System.Collections.Generic;

namespace Solridex.InScribe.Editor.Common.CDA
{
    /// <summary>
    /// Options whose sections are a flat list.
    /// </summary>
    public class CDAOptionsVersion1 : CDAOptions
    {
        public CDAOptionsVersion1()
            : base(1)
        {
        }

        public List<CDASectionVersion1> AvailableSections { get; } = new List<CDASectionVersion1>();

        /// <summary>
        /// Duplicates are kept, and sections stay in the order they were added.
        /// </summary>
        public void AddSection(string title, string code, string codeSystem, string codeSystemName)
        {
            this.AvailableSections.Add(new CDASectionVersion1
            {
                Title = title,
                Code = code,
                CodeSystem = codeSystem,
                CodeSystemName = codeSystemName
            });
        }
    }
}
