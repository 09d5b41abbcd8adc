namespace Solridex.InScribe.ServiceProxy.Data
{
    /// <summary>
    /// A downloaded text document (transcription, template, support notes) and its media type
    /// without the charset.
    /// </summary>
    public class StringMediaContent
    {
        public string ContentString { get; set; }
        public string MediaType { get; set; }
    }

    /// <summary>
    /// A downloaded dictation audio file and its media type.
    /// </summary>
    public class DictationContent
    {
        public string MediaType { get; set; }
        public byte[] ContentBytes { get; set; }
    }

    /// <summary>
    /// Describes the workstation a login comes from. The program sets none of it yet, so the
    /// login sends nothing from it.
    /// </summary>
    public class WorkstationParameters
    {
    }
}
