namespace Solridex.InScribe.Subsystems.AutoText.Entities
{
    /// <summary>
    /// One of the user's auto-texts: its content in AutoTextFilePath (.htx). A canned comments
    /// file (.hcc) of the same name beside it makes it a canned comment, offered for the comments
    /// rather than expanded in the transcription; CannedCommentFilePath is null without one.
    /// </summary>
    public class AutoTextFile
    {
        public string Name { get; set; }

        public bool IsCannedComment { get; set; }

        public string AutoTextFilePath { get; set; }

        public string CannedCommentFilePath { get; set; }
    }
}
