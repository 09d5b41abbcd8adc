/*
 * Lists three choices: None is 0, Remove is 1 and Keep is 2.
 */
namespace Solridex.InScribe.Windows.ArtifactTypeChange {

    public enum ArtifactTypeChangeAction {
        None = 0,
        Remove = 1,
        Keep = 2
    }
}
