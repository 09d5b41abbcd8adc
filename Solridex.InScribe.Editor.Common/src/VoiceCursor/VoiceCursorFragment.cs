namespace Solridex.InScribe.Editor.Common.VoiceCursor
{
    /// <summary>
    /// A stretch of recognized text tied to the part of the dictation it was heard in, so that
    /// playback and the voice cursor can follow each other.
    /// </summary>
    public class VoiceCursorFragment
    {
        /// <summary>
        /// The id of the fragment's element in the document.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Start and End are the fragment's bounds as the page reports them.
        /// </summary>
        public int Start { get; set; }

        public int End { get; set; }

        public int Speed { get; set; }
    }
}
