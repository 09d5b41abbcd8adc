namespace Solridex.InScribe.Subsystems.AutoText.Entities
{
    /// <summary>
    /// A function an auto-text field can carry: Value is a field using it, to be written into the
    /// auto-text and filled in.
    /// </summary>
    public class AutoTextFunction
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Value { get; set; }
    }
}
