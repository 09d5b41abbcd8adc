namespace Solridex.InScribe.Subsystems.AutoText.Entities
{
    /// <summary>
    /// A field an auto-text can hold: Name is the client's label for it, Value the field text
    /// written into the auto-text.
    /// </summary>
    public class AutoTextField
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Value { get; set; }
    }
}
