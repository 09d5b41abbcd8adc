/*
 * Declares copy types with implicit values starting at 0, and a choice of whether tags are copied.
 */
namespace Solridex.InScribe.Windows.CopyTranscription {

    public enum CopyTranscriptionType {
          Transcription
        , Dictation
        , DictationAndHeader
    }

    public enum CopyTranscriptionAction {
          CopyWithoutTags = 0
        , CopyWithTags = 1
    }
}
