/*
 * Lists four actions with explicit values 0 through 3.
 */
namespace Solridex.InScribe.Windows.IncompleteTranscription {

    public enum IncompleteTranscriptionAction {
        Complete = 0,
        Remove = 1,
        Keep = 2,
        CheckInAll = 3,
    }
}
