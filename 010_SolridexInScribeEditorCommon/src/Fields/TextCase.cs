namespace Solridex.InScribe.Editor.Common.Fields
{
    /// <summary>
    /// Casing rule a text case field function applies to field text.
    /// </summary>
    public enum TextCase
    {
        Upper,
        Lower,
        Title,
        Sentence
    }
}
