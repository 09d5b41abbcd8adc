/*
 * Names two preview types with explicit values 0 and 1.
 */
namespace Solridex.InScribe.Windows.TranscriptionPreview {

    public enum TranscriptionPreviewType {
        PreviewWithTemplate = 0,
        ViewPrior = 1,
    }
}
