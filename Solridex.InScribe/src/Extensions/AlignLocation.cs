/*
 * Declares a single alignment position, TopCenter, with the implicit value 0.
 */
namespace Solridex.InScribe.Extensions {

    public enum AlignLocation {
        TopCenter
    }
}
