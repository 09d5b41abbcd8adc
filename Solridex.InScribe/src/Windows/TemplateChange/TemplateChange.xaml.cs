/*
 * Lists five actions with explicit values 0 through 4.
 */
namespace Solridex.InScribe.Windows.TemplateChange {

    public enum TemplateChangeAction {
        None = 0,
        Overwrite = 1,
        Insert = 2,
        Keep = 3,
        Cancel = 4
    }
}
