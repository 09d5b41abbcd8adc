/*
 * Declares the contracts between the script side of the editor and managed code. The undo manager
 * and the bridge are IDispatch interfaces exposed to COM, so script calls their members by name;
 * IUndoManager is a smaller internal view for managed callers.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

namespace Solridex.InScribe.Editor.CKEditor
{
    internal interface IUndoManager
    {
        Boolean CanUndo();
        void Undo();
    }

    /// <summary>
    /// Mirrors the snapshot calls that script makes around commands and content changes, so managed
    /// code can record undo state.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IScriptingUndoManager
    {
        void SaveSnapshot(bool onContentOnly);
        void UpdateSnapshot();
        void LockSnapshot(Boolean skipUpdate, Boolean forceUpdate);
        void UnlockSnapshot();
        void Reset();
        Boolean CanUndo();
        Boolean CanRedo();
        void Undo();
        void Redo();
        void NotifyBeforeCommandExec(String name, Boolean canUndo);
        void NotifyAfterCommandExec(String name, Boolean canUndo);
        void NotifyContentDom(object editableDocument);
        void NotifyModeChanged(Boolean readOnly);
    }

    /// <summary>
    /// Script reports command states and editor events through this bridge, asks for the undo
    /// manager and components, and sends trace text.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IJavaScriptBridge
    {
        void OnCommandStateChange(String name, Int32 state);
        void OnEditorEvent(String eventName, params object[] eventArgs);
        void OnInstanceReady();
        String ManagedHostIdentity { get; }
        Boolean HasUndoManager();
        object GetUndoManager(object ckeDocument);
        object GetComponent(String guid);
        void Trace(String text);
    }
}
