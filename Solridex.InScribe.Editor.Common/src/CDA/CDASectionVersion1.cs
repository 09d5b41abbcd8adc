namespace Solridex.InScribe.Editor.Common.CDA
{
    /// <summary>
    /// A section the CDA document may hold: its title and the code that names it in a code system.
    /// </summary>
    public class CDASectionVersion1
    {
        public string Title { get; set; }
        public string Code { get; set; }
        public string CodeSystem { get; set; }
        public string CodeSystemName { get; set; }
    }
}
