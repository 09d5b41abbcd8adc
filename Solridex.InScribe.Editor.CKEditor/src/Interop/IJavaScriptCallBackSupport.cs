/*
 * Delegate shape for script callbacks; the handler hands back its return value through the ref
 * result.
 */
namespace Solridex.InScribe.Editor.CKEditor.Interop
{
    public delegate void JavaScriptCallbackDelegate(ref object result, object[] args);
}
