/*
 * Keeps an undo/redo history for an MSHTML editable document by storing text diffs of the body's
 * innerHTML rather than full copies. Keyboard, mouse, selection, paste/cut/drop and command events
 * are queued as a batch. Each MSHTML dirty-range notification then inspects that batch to decide
 * whether to open a new undo level, extend the current one, or fold an automatic change into the
 * top level. Two Snapshot values are shared throughout: _image follows the live content and
 * selection, and _snapshot marks the boundary of the current undo level. Each stored level is a
 * patch that turns the later state back into the earlier one. Initialize attaches to the host,
 * NotifyContentDom starts listening on a document and resets the history, and Stop or Dispose
 * detach everything again.
 */
namespace Solridex.InScribe.Editor.CKEditor
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Documents;
    using System.Windows.Interop;
    using DiffMatchPatch;
    using Solridex.InScribe.Editor.Common;
    using Solridex.InScribe.Editor.CKEditor.Interop;
    using static Solridex.InScribe.Editor.CKEditor.Interop.IE;

    /// <summary>
    /// Exposed to COM with IScriptingUndoManager as its default interface so script can call it,
    /// and registered as an IHTMLChangeSink so MSHTML calls Notify whenever the markup changes.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IScriptingUndoManager))]
    [Guid("01A75559-8F07-4A22-B820-57773AB1A31F")]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Unicode)]
    public class UndoManager : IScriptingUndoManager, IHTMLChangeSink, IUnknown, IUndoManager, IEditorComponent, IDisposable
    {
        #region Type defines

        /// <summary>
        /// Internally used event info structure to handle backlog etc. during change detection.
        /// </summary>
        private class UndoManagerEvent
        {
            /// <summary>
            /// Available events to feed the CKE UndoManagerLock and UndoManagerUnlock scripting functions.
            /// </summary>
            public enum Kinds
            {
                /// <summary>
                /// Dummy first enum value (0)
                /// </summary>
                None,
                /// <summary>
                /// Reset all undo manager internal state.
                /// </summary>
                Initialize,
                /// <summary>
                /// Purpose unknown.
                /// </summary>
                UserAction,
                /// <summary>
                /// A keydown event was detected.
                /// </summary>
                KeyDown,
                /// <summary>
                /// A keydown of type backspace was produced.
                /// </summary>
                Backspace,
                /// <summary>
                /// A keydown of type delete (a.k.a. del) was detected
                /// </summary>
                Delete,
                /// <summary>
                /// A character key was typed (not backspace!)
                /// </summary>
                CharTyped,
                /// <summary>
                /// One of linefeed, whitespace or punctuation was typed.
                /// </summary>
                WordBreakCharTyped,
                /// <summary>
                /// Queued right after a content change whose batch held a word-break character, so
                /// that the next automatic change gets a level of its own instead of being merged
                /// into the word just finished.
                /// </summary>
                PostWordBreak,
                /// <summary>
                /// Raised by the document's onselectionchange handler and handled at once,
                /// recording the caret bookmark while the content is unchanged.
                /// </summary>
                SelChange,
                /// <summary>
                /// General content change, like loading a document
                /// </summary>
                ContentChange,
                /// <summary>
                /// Save content to an undo level.
                /// </summary>
                Save,
                /// <summary>
                /// Queued by UpdateSnapshot; DispatchEvent has no dedicated case for it, so it only
                /// joins the batch.
                /// </summary>
                Update,
                /// <summary>
                /// Lock undo manager by incrementing counter
                /// </summary>
                Lock,
                /// <summary>
                /// Unlock undo manager by decrementing counter.
                /// </summary>
                Unlock,
                /// <summary>
                /// A mouse action, like mouse down, click or double click was detected.
                /// </summary>
                Mouse,
                /// <summary>
                /// An editor command is about to be executed.
                /// </summary>
                BeforeExecuteCommand,
                /// <summary>
                /// An editor command has been executed.
                /// </summary>
                AfterExecuteCommand,
                /// <summary>
                /// An undo or redo was performed.
                /// </summary>
                UndoRedo,
            }

            public readonly Kinds Kind;
            /// <summary>
            /// Tick count taken when the event was created.
            /// </summary>
            public readonly UInt32 TimeStamp;
            /// <summary>
            /// System last-input time at creation; AnyUserEvents compares it with _lastChangeTime
            /// to tell whether a command followed fresh input.
            /// </summary>
            public readonly UInt32 LastUserInputTimeStamp;
            /// <summary>
            /// Markup container version at creation, or -1 when no container is attached.
            /// </summary>
            public readonly Int32 Version;
            public readonly EventArgs Args;

            /// <summary>
            /// Both timestamps are read here, so they describe the moment of dispatch, not the
            /// moment the batch is processed.
            /// </summary>
            public UndoManagerEvent(Kinds kind, int version, EventArgs args = null)
            {
                this.Kind = kind;
                this.TimeStamp = LastUserInput.GetTickCount();
                this.LastUserInputTimeStamp = LastUserInput.GetLastInputTime();
                this.Version = version;
                this.Args = args;
            }

            [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "This method really is an instance method.")]
            public override string ToString()
            {
                return this.Kind.ToString();
            }
        }

        /// <summary>
        /// Carries the two flags passed to LockSnapshot along with the Lock event.
        /// </summary>
        private class LockEventArgs : EventArgs
        {
            public readonly bool DontUpdate;
            public readonly bool ForceUpdate;
            public LockEventArgs(bool dontUpdate, bool forceUpdate)
            {
                this.DontUpdate = dontUpdate;
                this.ForceUpdate = forceUpdate;
            }
        }

        /// <summary>
        /// One captured document state: the markup version, the body innerHTML and a text-range
        /// bookmark for the caret. A Version of -1 marks the state as unknown.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct Snapshot
        {
            public Int32 Version;
            public String Content;
            public String SelectionBookmark;

            /// <summary>
            /// Only this snapshot's version is checked for -1, and -1 always yields false, forcing
            /// a save. For example, versions 5 and 5 compare equal without reading the content,
            /// while version -1 against identical content still returns false.
            /// </summary>
            public Boolean HasSameContent(Snapshot other)
            {
                return (
                    (Version != -1)
                    && (Version == other.Version || Content == other.Content)
                );
            }
        }

        /// <summary>
        /// These logging helpers carry [Conditional], so unless UNDO_MANAGER_LOGGING is defined,
        /// each call and the evaluation of its arguments are removed from the build.
        /// </summary>
        internal static class Diagnostics
        {
            [Conditional("UNDO_MANAGER_LOGGING")]
            public static void Log(string message = null, [CallerFilePath] string fileName = null, [CallerLineNumber] int lineNumber = 0, [CallerMemberName] string memberName = null)
            {
                // Produces "file(line): member, thread N: message", with the caller details filled
                // in by the compiler attributes.
                var text = string.Format("{0}({1}): {2}, thread {3}: {4}",
                                fileName,
                                lineNumber,
                                memberName,
                                Thread.CurrentThread.ManagedThreadId,
                                message ?? string.Empty);
                Debug.WriteLine(text);
            }

            [Conditional("UNDO_MANAGER_LOGGING")]
            public static void WriteLine(string format, params object[] args)
            {
                Debug.WriteLine(format, args);
            }

            [Conditional("UNDO_MANAGER_LOGGING")]
            public static void WriteLine(object obj)
            {
                Debug.WriteLine(obj);
            }

            [Conditional("UNDO_MANAGER_LOGGING")]
            public static void Print(string format, params object[] args)
            {
                Debug.Print(format, args);
            }
        }
        #endregion

        #region Private fields
        /// <summary>
        /// Milliseconds after the last change during which a change with no queued user events
        /// counts as automatic.
        /// </summary>
        private const int AUTOMATIC_CHANGE_TIMEFRAME = 1000;
        /// <summary>
        /// Key codes compared against keydown events to detect Backspace and Delete.
        /// </summary>
        private const int BACKSPACE_KEYCODE = 8;
        private const int DEL_KEYCODE = 46;
        /// <summary>
        /// Number of consecutive Backspace (or Delete) changes grouped into one undo level before a
        /// new level is opened.
        /// </summary>
        private const int BACKSPACE_BATCH_SIZE = 25;
        private const int DELETE_BATCH_SIZE = 25;

        /// <summary>
        /// Guards Start against running twice; Stop clears it.
        /// </summary>
        private bool _started;

        /// <summary>
        /// If set to true, then <see cref="Dispose"/> has been called.
        /// </summary>
        private bool _disposed;

        private bool _readOnly;
        /// <summary>
        /// Seeded in Start from a :focus query and then kept current by the body's onfocus and
        /// onblur handlers.
        /// </summary>
        private bool _hasFocus;

        /// <summary>Used to prevent user events from triggering updates when the content is being set.</summary>
        private bool _settingContent;

        /// <summary>
        /// Latest captured state of the document, refreshed by PrivateUpdateImage.
        /// </summary>
        private Snapshot _image;
        /// <summary>
        /// State at the start of the current undo level; new levels are diffs from _image back to
        /// this value.
        /// </summary>
        private Snapshot _snapshot;

        /// <summary>
        /// Length of the current run of Backspace or Delete changes; it resets when a batch lacks
        /// that key or when the run reaches its batch size.
        /// </summary>
        private int _backspaceCount;
        private int _deleteCount;

        /// <summary>
        /// Undo/redo availability last reported to script; UpdateCommandState notifies script only
        /// when one of these changes.
        /// </summary>
        private bool _lastCheckedCanUndo;
        private bool _lastCheckedCanRedo;

        /// <summary>
        /// Supplies host events, exception reporting and script invocation; it is null before
        /// Initialize and after Dispose.
        /// </summary>
        private IEditorComponentHost _editorHost;

        /// <summary>
        /// Each component should register disposable objects in this list and
        /// dispose them when requested to stop.
        /// </summary>
        private readonly List<IDisposable> _disposables = new List<IDisposable>();

        /// <summary>
        /// These COM references are set by Start and cleared by Stop.
        /// </summary>
        private IHTMLDocument2 _document;

        private IHTMLElement _bodyElement;
        private IMarkupServices _markupServices;
        private IMarkupContainer2 _markupContainer2;
        /// <summary>
        /// uint.MaxValue means "not registered for dirty-range notifications"; Stop checks it
        /// before unregistering.
        /// </summary>
        private uint _changeNotifyCookie = uint.MaxValue;

        /// <summary>
        /// Set by NotifyContentDom before Start runs; most entry points return early while it is
        /// false.
        /// </summary>
        private bool _editableDocumentIsReady;

        /// <summary>
        /// TimeStamp counter (GetTickCount) for the last change seen. This value is updated
        /// on a per event basis after the batch has been run to completion.
        /// </summary>
        private uint _lastChangeTime;

        /// <summary>
        /// Events received since the last content change; ContentChange handling inspects them and
        /// then clears them.
        /// </summary>
        private readonly Queue<UndoManagerEvent> _events = new Queue<UndoManagerEvent>();
        /// <summary>
        /// Set when queued user events are still waiting; the idle handler then discards the batch
        /// if no content change consumed it.
        /// </summary>
        private bool _needEventsCleanup;

        /// <summary>
        /// Each unit holds patches that turn the state after a level back into the state before it.
        /// </summary>
        private readonly Stack<ChangeUnit> _undoStack = new Stack<ChangeUnit>();

        /// <summary>
        /// Emptied whenever a new undo level is saved or a user-driven change arrives.
        /// </summary>
        private readonly Stack<ChangeUnit> _redoStack = new Stack<ChangeUnit>();
        private readonly diff_match_patch _dmp = new diff_match_patch();
        /// <summary>
        /// Set while plain characters are being typed, so the expensive innerHTML read is deferred
        /// to an idle moment.
        /// </summary>
        private bool _needImageUpdate;

        private bool HasFocus
        {
            get { return _hasFocus; }
        }
        #endregion

        #region Ctor

        /// <summary>
        /// Create new instance.
        /// </summary>
        internal UndoManager()
        { }

        #endregion

        #region Helper methods

        /// <summary>
        /// Clears the flag as well, so the idle handler does not clear the queue a second time.
        /// </summary>
        private void ClearEvents()
        {
            _needEventsCleanup = false;
            _events.Clear();
        }

        /// <summary>
        /// Reports whether the batch holds any user-driven event. BeforeExecuteCommand counts only
        /// when the last input is newer than the last recorded change, meaning the command followed
        /// fresh input.
        /// </summary>
        private bool AnyUserEvents()
        {
            return _events.Any(e =>
            {
                return e.Kind == UndoManagerEvent.Kinds.KeyDown
                    || e.Kind == UndoManagerEvent.Kinds.CharTyped
                    || e.Kind == UndoManagerEvent.Kinds.WordBreakCharTyped
                    || e.Kind == UndoManagerEvent.Kinds.Backspace
                    || e.Kind == UndoManagerEvent.Kinds.Delete
                    || e.Kind == UndoManagerEvent.Kinds.UserAction
                    || (e.Kind == UndoManagerEvent.Kinds.BeforeExecuteCommand && e.LastUserInputTimeStamp > _lastChangeTime)
                    || e.Kind == UndoManagerEvent.Kinds.Mouse;
            });
        }

        /// <summary>
        /// An UndoRedo in the batch always makes the change automatic, so edits made by Undo or
        /// Redo never open a new level or clear the redo stack.
        /// </summary>
        private bool IsAutomaticChange()
        {
            if (_events.Any(e => e.Kind == UndoManagerEvent.Kinds.UndoRedo))
            {
                return true;
            }
            // Without user events, the change is automatic only inside the time window. Example:
            // last change at tick 10000, now 10400, gives 400 < 1000, so it is automatic; at 11200
            // the gap is 1200, so it is not. Both values are uint, so the difference stays correct
            // across a counter wrap.
            return AnyUserEvents()
                ? false
                : LastUserInput.GetTickCount() - _lastChangeTime < AUTOMATIC_CHANGE_TIMEFRAME;
        }

        private void UpdateLastChangeTime()
        {
            _lastChangeTime = LastUserInput.GetTickCount();
        }

        /// <summary>
        /// Stamps the new event with the current markup version.
        /// </summary>
        private void DispatchEvent(UndoManagerEvent.Kinds kind)
        {
            DispatchEvent(new UndoManagerEvent(kind, GetVersion()));
        }

        /// <summary>
        /// Central state machine that every source of events funnels into. Any exception is passed
        /// to the host's OnException instead of propagating back to the COM or script caller.
        /// </summary>
        private void DispatchEvent(UndoManagerEvent thisEvent)
        {
            this.EnsureNotDisposed();
            // Events are dropped before a document exists and while the host is replacing the
            // content; AfterSetContent then resets the history.
            if (!_editableDocumentIsReady || _settingContent)
            {
                return;
            }

            // Append event
            _events.Enqueue(thisEvent);
            try
            {
                // These flags are remembered after the if-chain to reset the run counters and to
                // trigger PostWordBreak.
                bool hasWordBreakCharTyped = false,
                    hasBackspace = false,
                    hasDelete = false;

                // Process special events immediately (if any)
                switch (thisEvent.Kind)
                {
                    case UndoManagerEvent.Kinds.SelChange:
                        // A differing version means the content has changed since the image was
                        // taken, so the selection is left to the content-change handling, which
                        // captures it together with the content.
                        if (_image.Version != GetVersion())
                        {
                            return;
                        }
                        // Because the version is unchanged, PrivateUpdateImage does not reread
                        // innerHTML. The save then pushes a level only if deferred typing left the
                        // snapshot behind, and it always moves the snapshot onto the fresh
                        // bookmark.
                        _image.SelectionBookmark = GetSelectionBookmark();
                        PrivateUpdateImage();
                        PrivateSaveSnapshot();
                        break;

                    // Produced by Notify for each dirty-range notification from MSHTML.
                    case UndoManagerEvent.Kinds.ContentChange:

                        // Check for the simple case first: all events are automatic.
                        try
                        {
                            // User-driven change: the kind of key or action in the batch decides
                            // how the change is grouped.
                            if (!IsAutomaticChange())
                            {
                                // Check for word break
                                if (hasWordBreakCharTyped = _events.Any(e => e.Kind == UndoManagerEvent.Kinds.WordBreakCharTyped))
                                {
                                    // A word break closes the level, so the typed word plus its
                                    // break become one undo step.
                                    PrivateUpdateImage();
                                    PrivateSaveSnapshot();
                                }
                                else if (_events.Any(e => e.Kind == UndoManagerEvent.Kinds.CharTyped))
                                {
                                    // Plain typing keeps extending the current level; the image is
                                    // refreshed later by the idle handler.
                                    _needImageUpdate = true;
                                }
                                else if (hasBackspace = _events.Any(e => e.Kind == UndoManagerEvent.Kinds.Backspace))
                                {
                                    // The first Backspace of a run first saves any pending change,
                                    // so the deletions start a level of their own. At the 25th,
                                    // the level holding all 25 deletions is saved and the count
                                    // restarts, so the 26th begins a new level.
                                    if (_backspaceCount++ == 0)
                                    {
                                        PrivateSaveSnapshot();
                                    }
                                    PrivateUpdateImage();

                                    if (BACKSPACE_BATCH_SIZE == _backspaceCount)
                                    {
                                        PrivateSaveSnapshot();
                                        _backspaceCount = 0;
                                    }
                                }
                                else if (hasDelete = _events.Any(e => e.Kind == UndoManagerEvent.Kinds.Delete))
                                {
                                    // Same grouping as Backspace, applied to runs of Delete.
                                    if (_deleteCount++ == 0)
                                    {
                                        PrivateSaveSnapshot();
                                    }
                                    PrivateUpdateImage();

                                    if (DELETE_BATCH_SIZE == _deleteCount)
                                    {
                                        PrivateSaveSnapshot();
                                        _deleteCount = 0;
                                    }
                                }
                                else
                                {
                                    // Any other user action, such as paste, a mouse action or a
                                    // command, gets its own level: pending changes are saved
                                    // first, then the new change is saved.
                                    PrivateSaveSnapshot();
                                    PrivateUpdateImage();
                                    PrivateSaveSnapshot();
                                }
                                // A batch without Backspace or Delete ends the respective run, so
                                // a later key press starts counting from zero.
                                if (_backspaceCount > 0 && !hasBackspace)
                                {
                                    _backspaceCount = 0;
                                }
                                if (_deleteCount > 0 && !hasDelete)
                                {
                                    _deleteCount = 0;
                                }
                                // A user-driven change makes the redo history unreachable.
                                _redoStack.Clear();
                            }
                            else if (_events.Any(e => e.Kind == UndoManagerEvent.Kinds.PostWordBreak))
                            {
                                // An automatic change right after a word break is kept as a
                                // separate level rather than merged into the word's level.
                                PrivateSaveSnapshot();
                                PrivateUpdateImage();
                                PrivateSaveSnapshot();
                            }
                            else if (_snapshot.HasSameContent(_image))
                            {
                                // Nothing was pending before this automatic change, so it is
                                // merged into the top undo level instead of creating a new one.
                                PrivateUpdateImage();
                                PrivateUpdateSnapshot();
                            }
                            else
                            {
                                // User changes were still pending; they are saved first, and the
                                // automatic change becomes a level of its own.
                                PrivateSaveSnapshot();
                                PrivateUpdateImage();
                                PrivateSaveSnapshot();
                            }
                            // Reset events
                            ClearEvents();
                            // PostWordBreak is queued after the clear, so it is the only event
                            // left for the next notification.
                            if (hasWordBreakCharTyped)
                            {
                                DispatchEvent(UndoManagerEvent.Kinds.PostWordBreak);
                            }
                            UpdateCommandState();
                        }
                        finally
                        {
                            // The change time is recorded even when handling fails, because it is
                            // the base for the automatic-change window.
                            UpdateLastChangeTime();
                        }
                        break;

                    default:
                        // Other events simply wait for the next content change. If the batch holds
                        // user events, the idle handler drops it when no change followed.
                        if (AnyUserEvents())
                        {
                            // Execute event later when batch finishes (avoid const overhead of checking for automatic change etc. for each event)
                            _needEventsCleanup = true;
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                _editorHost.OnException(e);
            }
        }

        private void _editorHost_CkeEditorInstanceReady(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Check if component is disposed and throw <see cref="ObjectDisposedException"/>
        /// if so.
        /// </summary>
        /// <exception cref="System.ObjectDisposedException">component is disposed.</exception>
        private void EnsureNotDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("UndoManager");
            }
        }

        /// <summary>
        /// A host shutdown tears the component down through Dispose.
        /// </summary>
        private void _editorHost_EditorShutdown(object sender, EventArgs e)
        {
            this.Dispose();
        }

        /// <summary>
        /// Drops the current batch and suppresses all events while the host replaces the content.
        /// </summary>
        private void _editorHost_BeforeSetContent(object sender, EventArgs e)
        {
            this.ClearEvents();
            _settingContent = true;
        }

        /// <summary>
        /// The loaded content becomes the new base state, with an empty history.
        /// </summary>
        private void _editorHost_AfterSetContent(object sender, EventArgs e)
        {
            _settingContent = false;
            Reset();
        }

        private string GetContentImage()
        {
            // A null innerHTML becomes an empty string, so diffing always works on strings.
            return _bodyElement.innerHTML ?? "";
        }

        /// <summary>
        /// Returns a bookmark only for caret or text selections. Control selections and COM
        /// failures yield null; failures are written to Trace.
        /// </summary>
        [DebuggerNonUserCode]
        private string GetSelectionBookmark()
        {
            try
            {
                var docSelection = _document.selection;

                if (docSelection == null)
                {
                    return null;
                }

                switch (docSelection.type)
                {
                    case "None":
                    case "Text":
                        var range = docSelection.createRange() as IHTMLTxtRange;

                        if (range == null)
                        {
                            return null;
                        }
                        else
                        {
                            return range.getBookmark();
                        }

                    default: // Control
                        return null;
                }
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                Trace.TraceError(e.ToString());
                return null;
            }
        }

        /// <summary>
        /// The selection is emptied before a new text range is created. With a null bookmark, the
        /// range is selected as it was created.
        /// </summary>
        private void RestoreSelectionFromBookmark(string bookmark)
        {
            var docSelection = _document.selection;
            docSelection.empty();
            var range = docSelection.createRange() as IHTMLTxtRange;
            if (bookmark != null)
            {
                range.moveToBookmark(bookmark);
            }
            range.select();
        }

        /// <summary>
        /// Replacing innerHTML changes the markup version, which in turn causes a dirty-range
        /// notification.
        /// </summary>
        private void ApplySnapshot(string snapshot)
        {
            _bodyElement.innerHTML = snapshot;
        }

        /// <summary>
        /// Returns -1 when no container is attached, the same value Snapshot uses to mark an
        /// unknown state.
        /// </summary>
        private Int32 GetVersion()
        {
            if (_markupContainer2 != null)
            {
                return _markupContainer2.GetVersionNumber();
            }
            return -1;
        }

        #endregion

        #region Interfaces

        #region ChangeUnit

        /// <summary>
        /// One undo or redo level. Undo(apply) either restores the document or only rewinds
        /// _snapshot.
        /// </summary>
        private abstract class ChangeUnit
        {
            public abstract void Undo(bool apply = true);
        }

        /// <summary>
        /// The patches must be applied to the content they were made from, namely the state after
        /// this level, which _snapshot holds at this point. patch_apply returns an array whose
        /// first item is the patched text.
        /// </summary>
        internal void UndoPatches(List<Patch> patches, string selectionBookmark, bool apply)
        {
            var snapshot = (string)_dmp.patch_apply(patches, _snapshot.Content)[0];

            // With apply, the document, selection, image and snapshot all move to the restored
            // state.
            if (apply)
            {
                ApplySnapshot(snapshot);
                RestoreSelectionFromBookmark(selectionBookmark);
                PrivateUpdateImage();
                _snapshot = _image; // Copy (struct contains reference type members)
            }
            else
            {
                // Without apply, only the snapshot is rewound. Version -1 makes HasSameContent
                // false, so PrivateUpdateSnapshot can rebuild a wider level from this state.
                _snapshot.Version = -1;
                _snapshot.Content = snapshot;
                _snapshot.SelectionBookmark = selectionBookmark;
            }
        }

        /// <summary>
        /// Stores the patches for one level together with the caret bookmark of the earlier state,
        /// so undoing a level also restores where the caret was.
        /// </summary>
        private class DiffChangeUnit : ChangeUnit
        {
            private List<Patch> _patches;
            private String _selectionBookmark;
            private UndoManager _undoManager;

            public DiffChangeUnit(UndoManager undoManager, List<Patch> patches, String selectionBookmark)
            {
                _patches = patches;
                _selectionBookmark = selectionBookmark;
                _undoManager = undoManager;
            }

            public override void Undo(bool apply = true)
            {
                _undoManager.UndoPatches(_patches, _selectionBookmark, apply);
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Reads the bookmark on every call but rereads innerHTML only when the markup version
        /// changed. For example, from version 7 to 7 only the bookmark is updated; from 7 to 8 the
        /// content is read again.
        /// </summary>
        private void PrivateUpdateImage()
        {
            _needImageUpdate = false;
            var oldVersion = _image.Version;
            // it is important to call getBookmark() before update _imgElm.version
            _image.SelectionBookmark = GetSelectionBookmark();
            _image.Version = GetVersion();
            if (_image.Version != oldVersion)
            {
                _image.Content = GetContentImage();
            }
        }

        /// <summary>
        /// Merges the change from _snapshot to _image into the top level. It pops the top unit
        /// without applying it, which rewinds _snapshot to the state before that level, then pushes
        /// one patch from the current image back to that state. With an empty stack, the snapshot
        /// is simply moved to the image.
        /// </summary>
        private void PrivateUpdateSnapshot()
        {
            if (!_snapshot.HasSameContent(_image) &&
                _undoStack.Any())
            {
                // Update snapshot.
                _undoStack.Pop().Undo(false);
                var patches = _dmp.patch_make(_image.Content, _snapshot.Content);
                var lastUndoLevel = new DiffChangeUnit(this, patches, _snapshot.SelectionBookmark);
                _undoStack.Push(lastUndoLevel);
            }
            _snapshot = _image;
        }

        /// <summary>
        /// Pushes a level when the image differs from the snapshot. For example, snapshot "ab" and
        /// image "abc" give a patch turning "abc" into "ab". The snapshot then always advances to
        /// the image.
        /// </summary>
        private void PrivateSaveSnapshot()
        {
            if (!_snapshot.HasSameContent(_image))
            {
                var patches = _dmp.patch_make(_image.Content, _snapshot.Content);
                var lastUndoLevel = new DiffChangeUnit(this, patches, _snapshot.SelectionBookmark);
                _undoStack.Push(lastUndoLevel);
                _redoStack.Clear();
            }
            _snapshot = _image;
        }

        #endregion

        #region IUndoManager

        public void SaveSnapshot(bool onContentOnly)
        {
            this.EnsureNotDisposed();
            if (!_editableDocumentIsReady)
            {
                return;
            }

            Diagnostics.Log();
            // Only queues a Save event; DispatchEvent has no dedicated case for it, so nothing is
            // saved at this point.
            DispatchEvent(UndoManagerEvent.Kinds.Save);
        }

        public void UpdateSnapshot()
        {
            this.EnsureNotDisposed();
            if (!_editableDocumentIsReady)
            {
                return;
            }

            Diagnostics.Log();
            DispatchEvent(UndoManagerEvent.Kinds.Update);
        }

        /// <summary>
        /// There is no readiness check here, but DispatchEvent drops the event when no document is
        /// ready.
        /// </summary>
        public void LockSnapshot(bool dontUpdate, bool forceUpdate)
        {
            this.EnsureNotDisposed();
            Diagnostics.Log("dontUpdate = " + dontUpdate.ToString() + ", forceUpdate = " + forceUpdate.ToString());
            DispatchEvent(new UndoManagerEvent(UndoManagerEvent.Kinds.Lock, GetVersion(), new LockEventArgs(dontUpdate, forceUpdate)));
        }

        public void UnlockSnapshot()
        {
            this.EnsureNotDisposed();
            Diagnostics.Log();
            DispatchEvent(UndoManagerEvent.Kinds.Unlock);
        }

        /// <summary>
        /// Needs a started document, because it queries the markup container. The document's own
        /// IOleUndoManager is disabled so that only these stacks record history.
        /// </summary>
        public void Reset()
        {
            this.EnsureNotDisposed();
            if (!_editableDocumentIsReady)
            {
                return;
            }

            Diagnostics.Log();
            _undoStack.Clear();
            _redoStack.Clear();
            IOleUndoManager manager;
            _markupContainer2.As<ComExt.IServiceProvider>().QueryService<IOleUndoManager>(out manager);
            manager.Enable(false);

            // An image with version -1 guarantees that PrivateUpdateImage sees a version change
            // and reads the content.
            _image = new Snapshot { Version = -1, Content = String.Empty, SelectionBookmark = String.Empty };
            PrivateUpdateImage();

            // With both stacks empty, PrivateUpdateSnapshot just copies the image, making the
            // current content the base state.
            _snapshot = new Snapshot { Version = -1 };
            PrivateUpdateSnapshot();

            _lastCheckedCanRedo = _lastCheckedCanUndo = false;
            _backspaceCount = 0;
            _deleteCount = 0;

            ClearEvents();
            UpdateLastChangeTime();

            // Initialize is queued after the clear, so a new batch starts from it.
            DispatchEvent(UndoManagerEvent.Kinds.Initialize);
            this.UpdateCommandState();
        }

        /// <summary>
        /// Also true when the markup version has moved past the snapshot, meaning unsaved changes
        /// exist that Undo will save first. Example: an empty stack and version 12 against snapshot
        /// version 10 gives true.
        /// </summary>
        public bool CanUndo()
        {
            return (!_disposed && _editableDocumentIsReady) && (_undoStack.Any() || _snapshot.Version != GetVersion());
        }

        public bool CanRedo()
        {
            return (!_disposed && _editableDocumentIsReady) && _redoStack.Any();
        }

        /// <summary>
        /// Pending changes are turned into levels before undoing. The first save covers an image
        /// already refreshed by the idle handler; the update and second save cover everything after
        /// it.
        /// </summary>
        public void Undo()
        {
            this.EnsureNotDisposed();
            if (!_editableDocumentIsReady)
            {
                return;
            }

            Diagnostics.Log();
            // Update current level.
            PrivateSaveSnapshot();
            PrivateUpdateImage();
            PrivateSaveSnapshot();

            // Undo
            if (!_undoStack.Any())
            {
                return;
            }

            var image = _image; // Copy (struct contains reference type members)
            _undoStack.Pop().Undo(true);

            // The redo unit patches the restored content forward to the pre-undo state, using the
            // image copied before the undo.
            var patches = _dmp.patch_make(_snapshot.Content, image.Content);
            var redoLevel = new DiffChangeUnit(this, patches, image.SelectionBookmark);
            _redoStack.Push(redoLevel);
            // Marks the batch, so the change notification from the restored content counts as
            // automatic.
            DispatchEvent(UndoManagerEvent.Kinds.UndoRedo);
        }

        public void Redo()
        {
            this.EnsureNotDisposed();
            if (!_editableDocumentIsReady)
            {
                return;
            }

            Diagnostics.Log();
            if (!_redoStack.Any())
            {
                return;
            }

            var lastUndoLevel = _redoStack.Pop();
            // The image is refreshed before redoing, so it holds the state that the new undo unit
            // must return to.
            PrivateUpdateImage();
            var image = _image;
            lastUndoLevel.Undo(true);
            // The new undo unit turns the redone content back into that pre-redo image.
            var patches = _dmp.patch_make(_snapshot.Content, image.Content);
            var undoLevel = new DiffChangeUnit(this, patches, image.SelectionBookmark);
            _undoStack.Push(undoLevel);
            DispatchEvent(UndoManagerEvent.Kinds.UndoRedo);
        }

        public void NotifyBeforeCommandExec(string name, bool canUndo)
        {
            if (!_editableDocumentIsReady)
            {
                return;
            }

            Diagnostics.Log();
            // Treated as a user event only when input occurred after the last change; see
            // AnyUserEvents.
            DispatchEvent(UndoManagerEvent.Kinds.BeforeExecuteCommand);
        }

        public void NotifyAfterCommandExec(string name, bool canUndo)
        {
            if (!_editableDocumentIsReady)
            {
                return;
            }

            Diagnostics.Log();
            DispatchEvent(UndoManagerEvent.Kinds.AfterExecuteCommand);
        }

        /// <summary>
        /// Calling it again does nothing, and so does calling it on an instance never initialized,
        /// since _editorHost is then null.
        /// </summary>
        public void Dispose()
        {
            if (_disposed || _editorHost is null)
            {
                return;
            }
            // The flag is set before cleanup, so later entry points throw ObjectDisposedException.
            _disposed = true;
            _editorHost.CkeEditorInstanceReady -= _editorHost_CkeEditorInstanceReady;
            _editorHost.EditorShutdown -= this._editorHost_EditorShutdown;
            _editorHost.BeforeSetContent -= this._editorHost_BeforeSetContent;
            _editorHost.AfterSetContent -= this._editorHost_AfterSetContent;
            Stop();

            _editorHost = null;
        }

        #endregion

        #region Last checked states
        /// <summary>
        /// Compares fresh CanUndo and CanRedo results with the last reported values and calls into
        /// script only when either changed.
        /// </summary>
        private void UpdateCommandState()
        {
            this.EnsureNotDisposed();
            if (!_editableDocumentIsReady)
            {
                return;
            }
            var oldCanUndo = _lastCheckedCanUndo;
            var oldCanRedo = _lastCheckedCanRedo;

            _lastCheckedCanUndo = CanUndo();
            _lastCheckedCanRedo = CanRedo();

            if (_lastCheckedCanUndo != oldCanUndo || _lastCheckedCanRedo != oldCanRedo)
            {
                // Strange, but no way around this: to pass the javascript object
                // to the callback function, we need RIGHT NOW to directly invoke a
                // script that will result in a callback to us.
                _editorHost.DirectInvokeScript("solridexFireUndoRedoStateChanged");
            }
        }
        #endregion

        #region IHTMLChangeSink

        /// <summary>
        /// MSHTML calls this after RegisterForDirtyRange in Start; each call becomes a
        /// ContentChange event.
        /// </summary>
        public void Notify()
        {
            this.EnsureNotDisposed();
            try
            {
                DispatchEvent(UndoManagerEvent.Kinds.ContentChange);
            }
            catch (Exception e)
            {
                _editorHost.OnException(e);
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Wrapped in its own method so that Stop can call it through ComExt.ComTryInvoke.
        /// </summary>
        [DebuggerNonUserCode]
        private void UnRegisterForDirtyRange()
        {
            _markupContainer2.UnRegisterForDirtyRange(_changeNotifyCookie);
        }

        /// <summary>
        /// Stop this component from responding to events.
        /// </summary>
        /// <remarks>
        /// Usually this method is called when the document becomes invalid, for example on a call to <see cref="IHTMLEditHost.ClearSelection"/>.
        /// </remarks>
        private void Stop()
        {
            // Unregisters only when a registration exists, then restores the "not registered"
            // sentinel.
            if (_changeNotifyCookie != UInt32.MaxValue)
            {
                ComExt.ComTryInvoke(UnRegisterForDirtyRange);
                _changeNotifyCookie = UInt32.MaxValue;
            }

            // COMException thrown while detaching DOM handlers is ignored.
            _disposables.DisposeAll(typeof(COMException)); // Ignore COM errors
            _disposables.Clear();
            System.Windows.Interop.ComponentDispatcher.ThreadIdle -= ComponentDispatcher_ThreadIdle;
            _markupServices = null;
            _markupContainer2 = null;
            _bodyElement = null;
            _document = null;
            _started = false;
        }

        /// <summary>
        /// Runs whenever the dispatcher thread goes idle.
        /// </summary>
        private void ComponentDispatcher_ThreadIdle(object sender, EventArgs e)
        {
            // The deferred image refresh waits until no input messages are pending, so a burst of
            // typing does not reread innerHTML on every key.
            if (_needImageUpdate && !Win32.AnyInputMessage())
            {
                PrivateUpdateImage();
            }
            // Discards a batch of user events that no content change consumed.
            if (_needEventsCleanup)
            {
                ClearEvents();
            }
        }

        private void Start(object editableDocument)
        {
            // Start may not run twice without a Stop in between.
            if (_started)
            {
                throw new InvalidOperationException();
            }

            _document = (IHTMLDocument2)editableDocument;
            _markupServices = (IMarkupServices)_document;
            _bodyElement = _document.body;
            IMarkupPointer markupPointer;
            _markupServices.CreateMarkupPointer(out markupPointer);

            // A markup pointer placed just inside the start of the body yields the body's markup
            // container, whose version numbers and dirty-range notifications drive this class.
            markupPointer.MoveAdjacentToElement(_bodyElement,
                _ELEMENT_ADJACENCY.ELEM_ADJ_AfterBegin);
            IMarkupContainer markupContainer;

            markupPointer.GetContainer(out markupContainer);
            _markupContainer2 = (IMarkupContainer2)markupContainer;

            // From here on, MSHTML calls Notify on every change; the cookie is kept for
            // unregistering.
            _markupContainer2.RegisterForDirtyRange(this, out _changeNotifyCookie);

            // Seeds the focus flag, because the onfocus handler fires only on later focus changes.
            _hasFocus = ((IDispatch)_document).As<DispHtmlDocument>().querySelector(":focus") != null;

            var onGotFocusHandler = new JavaScriptCallback((ref object c, object[] d) =>
            {
                _hasFocus = true;
            });
            // Every DOM handler is kept in _disposables, so Stop can detach all of them.
            _disposables.Add(new DomEventHandler(_bodyElement, "onfocus", onGotFocusHandler));
            var onLostFocusHandler = new JavaScriptCallback((ref object c, object[] d) =>
            {
                _hasFocus = false;
            });
            _disposables.Add(new DomEventHandler(_bodyElement, "onblur", onLostFocusHandler));

            var onSelectionChangeHandler = new JavaScriptCallback((ref object c, object[] d) =>
            {
                DispatchEvent(UndoManagerEvent.Kinds.SelChange);
            });
            // Selection changes are watched on the document, not the body.
            _disposables.Add(new DomEventHandler(_document, "onselectionchange", onSelectionChangeHandler));

            var userActionEventHandler = new JavaScriptCallback((ref object c, object[] d) =>
            {
                DispatchEvent(UndoManagerEvent.Kinds.UserAction);
            });
            // Drop, paste and cut all count as one generic user action, which later gets a level
            // of its own.
            _disposables.AddRange(new[] { "ondrop", "onpaste", "oncut" }
                .Select(eventName => new DomEventHandler(_bodyElement, eventName, userActionEventHandler) as IDisposable));

            var mouseHandler = new JavaScriptCallback((ref object c, object[] d) =>
            {
                DispatchEvent(UndoManagerEvent.Kinds.Mouse);
            });
            // Clicks and double clicks are user events, so the next content change is treated as
            // user-driven.
            _disposables.AddRange(new[] { "onclick", "ondblclick" }
                .Select(eventName => new DomEventHandler(_bodyElement, eventName, mouseHandler) as IDisposable));

            // On keypress, keyCode is the character typed. Only caret input without Ctrl or Alt is
            // classified; for example, 'a' gives CharTyped and ' ' gives WordBreakCharTyped.
            var onKeyPressHandler = new JavaScriptCallback((ref object result, object[] args) =>
            {
                if (_document.selection.type == "None")
                {
                    var e = args[0] as IHTMLEventObj;
                    if (!e.altKey && !e.ctrlKey)
                    {
                        var keyChar = (char)e.keyCode;
                        // The whitespace test comes first, so a space counts as a word break even
                        // though Char.IsSeparator would also match it.
                        if (keyChar == '\r' || Char.IsWhiteSpace(keyChar) || Char.IsPunctuation(keyChar))
                        {
                            DispatchEvent(UndoManagerEvent.Kinds.WordBreakCharTyped);
                            return;
                        }
                        if (Char.IsLetterOrDigit(keyChar) || Char.IsSeparator(keyChar))
                        {
                            DispatchEvent(UndoManagerEvent.Kinds.CharTyped);
                            return;
                        }
                    }
                }
            });
            _disposables.Add(new DomEventHandler(_document, "onkeypress", onKeyPressHandler));

            // Backspace and Delete get their own kinds only with a caret and no modifier keys.
            var onKeyDownHandler = new JavaScriptCallback((ref object result, object[] args) =>
            {
                if (_document.selection.type == "None")
                {
                    var e = args[0] as IHTMLEventObj;
                    if (!e.altKey && !e.ctrlKey && !e.shiftKey)
                    {
                        switch (e.keyCode)
                        {
                            case BACKSPACE_KEYCODE:
                                DispatchEvent(UndoManagerEvent.Kinds.Backspace);
                                return;
                            case DEL_KEYCODE:
                                DispatchEvent(UndoManagerEvent.Kinds.Delete);
                                return;
                        }
                    }
                }
                // Any other key, including Backspace over a selection, becomes a generic KeyDown,
                // so its change is saved as a separate level.
                DispatchEvent(UndoManagerEvent.Kinds.KeyDown);
            });

            _disposables.Add(new DomEventHandler(_document, "onkeydown", onKeyDownHandler));

            System.Windows.Interop.ComponentDispatcher.ThreadIdle += ComponentDispatcher_ThreadIdle;

            // Reset runs before _started is set; it relies on _editableDocumentIsReady, which
            // NotifyContentDom sets before calling Start.
            this.Reset();
            this._started = true;
        }
        #endregion

        #region Config

        /// <summary>
        /// Subscribes only in DotNet undo mode; otherwise _editorHost stays null and the component
        /// stays inactive.
        /// </summary>
        public void Initialize(IEditorComponentHost editorHost)
        {
            if (editorHost.UndoManagerMode != UndoManagerMode.DotNet)
            {
                return;
            }
            _editorHost = editorHost;
            _editorHost.CkeEditorInstanceReady += this._editorHost_CkeEditorInstanceReady;
            _editorHost.EditorShutdown += this._editorHost_EditorShutdown;
            _editorHost.BeforeSetContent += this._editorHost_BeforeSetContent;
            _editorHost.AfterSetContent += this._editorHost_AfterSetContent;
        }

        public void NotifyContentDom(object editableDocument)
        {
            try
            {
                // A new document replaces the old one, so the old listeners and COM references are
                // released first.
                if (_editableDocumentIsReady)
                {
                    Stop();
                }
                // Must be set before Start, because the Reset inside Start returns early while it
                // is false.
                _editableDocumentIsReady = true;
                this.Start(editableDocument);
            }
            catch (Exception e)
            {
                _editorHost.OnException(e);
            }
        }

        /// <summary>
        /// A mode switch discards the history, and Reset returns early when no document is ready.
        /// </summary>
        public void NotifyModeChanged(bool readOnly)
        {
            _readOnly = readOnly;
            Reset();
        }
        #endregion

        #endregion
    }
}
