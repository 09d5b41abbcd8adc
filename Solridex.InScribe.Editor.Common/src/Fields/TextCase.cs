namespace Solridex.InScribe.Editor.Common.Fields
{
    /// <summary>
    /// Casing rule a text case field function applies to field text.
    /// </summary>
    public enum TextCase
    {
        /// <summary>"LEFT KNEE"</summary>
        Upper,
        /// <summary>"left knee"</summary>
        Lower,
        /// <summary>Each word capitalized: "Left Knee"</summary>
        Title,
        /// <summary>Only the first letter capitalized: "Left knee"</summary>
        Sentence
    }
}
