using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Windows.CopyTranscription;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// What a copy of a job takes along.
    /// </summary>
    public static class JobCopyOptions
    {
        /// <summary>
        /// All of the job for a transcription, the dictation with its classification for a
        /// dictation, the dictation with the whole header for a dictation and header; the tags
        /// only when the user asks for them.
        /// </summary>
        public static CloneOptions For(CopyTranscriptionType copyType, bool withTags)
        {
            CloneOptions options;
            switch (copyType)
            {
                case CopyTranscriptionType.Dictation:
                    options = CloneOptions.Dictation;
                    break;
                case CopyTranscriptionType.DictationAndHeader:
                    options = CloneOptions.Header;
                    break;
                default:
                    options = CloneOptions.Default;
                    break;
            }

            return withTags ? options | CloneOptions.CopyTags : options & ~CloneOptions.CopyTags;
        }
    }
}
