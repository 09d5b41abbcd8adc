namespace Solridex.InScribe.Editor.Common.AutoText
{
    /// <summary>
    /// Represents an auto text word.
    /// </summary>
    /// <remarks>
    /// When <see cref="IEditor"/> raises an auto text event,
    /// it will send one of these objects to the <see cref="IEditorSink"/> event listener.
    /// </remarks>
    public class AutoTextWord
    {
        /// <summary>
        /// The trigger.
        /// </summary>
        public string AutoText { get; set; }

        /// <summary>
        /// The text to substitute.
        /// </summary>
        public string SubstituteText { get; set; }
    }
}
