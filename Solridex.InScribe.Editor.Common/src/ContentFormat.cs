namespace Solridex.InScribe.Editor.Common
{
    /// <summary>
    /// Denotes the type of content bytes passed to an <see cref="IEditor"/>.
    /// </summary>
    public enum ContentFormat
    {
        /// <summary>
        /// HTML content bytes.
        /// </summary>
        HTML = 0x1,

        /// <summary>
        /// CDA content bytes.
        /// </summary>
        CDA = 0x2,
    }
}
