using System;
using System.Runtime.InteropServices;
using Solridex.InScribe.Editor.Common;

namespace Solridex.InScribe.Editor.CKEditor
{
    /// <summary>
    /// These values follow CKEditor's TRISTATE numbering: disabled 0, on 1, off 2. Do not renumber
    /// them. A default value reads as Disabled.
    /// </summary>
    public enum CKEditorTriState
    {
        Disabled = 0,
        On = 1,
        Off = 2
    }

    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Unicode)]
    internal static class StringLiterals
    {
        public const string EDITOR_NOT_INITIALIZED = "The editor has not been initialized.";
    }

    /// <summary>
    /// Undo manager modes
    /// </summary>
    public enum UndoManagerMode
    {
        /// <summary>
        /// Default undo handling.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Uses a JavaScript undo manager to record content changes.
        /// </summary>
        JavaScript = 1,

        /// <summary>
        /// Use an external managed undo manager for recording content changes.
        /// </summary>
        DotNet = 2
    }

    /// <summary>
    /// A repository for words and set of operations to perform on this repository.
    /// </summary>
    internal interface IIgnoreWordsList
    {
        /// <summary>
        /// Resets instance (makes it empty).
        /// </summary>
        void Reset();

        /// <summary>
        /// Adds a word to repository.
        /// </summary>
        /// <param name="word">Word.</param>
        void Add(string word);

        /// <summary>
        /// Words.
        /// </summary>
        string[] Words { get; }

        /// <summary>
        /// Changed event.
        /// </summary>
        event EventHandler Changed;
    }

    /// <summary>
    /// An internal component of the editor.
    /// </summary>
    internal interface IEditorComponent : IDisposable
    {
        /// <summary>
        /// Initializes the editor component.
        /// </summary>
        /// <param name="editorHost">Editor Host</param>
        void Initialize(IEditorComponentHost editorHost);
    }

    /// <summary>
    /// Encapsulates the editor host interface.
    /// </summary>
    public interface IEditorComponentHost : IServiceProvider
    {
        /// <summary>
        /// Fires an editor event.
        /// </summary>
        /// <param name="eventName">Event to fire.</param>
        /// <param name="data">data</param>
        void FireEditorEvent(String eventName, Object data);

        /// <summary>
        /// Enter DOM change mode.
        /// </summary>
        void EnterDomChangeMode();

        /// <summary>
        /// Leave DOM change mode.
        /// </summary>
        void LeaveDomChangeMode();


        /// <summary>
        /// Debug print
        /// </summary>
        /// <param name="output">Message</param>
        void DebugPrint(String output);

        /// <summary>
        /// Directly invoke a javaScript function.
        /// </summary>
        /// <param name="scriptName">Script name.</param>
        /// <param name="args">Arguments of the JavaScript function.</param>
        /// <returns>JavaScript evaluation result.</returns>
        object DirectInvokeScript(String scriptName, params object[] args);

        /// <summary>
        /// Indicates that a voice fragment was double clicked.
        /// </summary>
        void FireVrFragmentDoubleClick(string id, int start, int end, int speed);

        /// <summary>
        /// Resolves an object.
        /// </summary>
        /// <param name="guid">Guid</param>
        object ResolveObject(Guid guid);

        /// <summary>
        /// Resolves an object.
        /// </summary>
        /// <typeparam name="T">Type.</typeparam>
        /// <returns>Object instance.</returns>
        T ResolveObject<T>() where T : class;

        /// <summary>
        /// Acquires a service.
        /// </summary>
        /// <typeparam name="T">Service type.</typeparam>
        /// <returns>Service instance.</returns>
        T GetService<T>();

        /// <summary>
        /// Acquires a component.
        /// </summary>
        object GetComponent(Guid guid);

        /// <summary>
        /// Acquires a component.
        /// </summary>
        /// <typeparam name="T">Component type.</typeparam>
        /// <returns>Component instance.</returns>
        T GetComponent<T>() where T : class;


        /// <summary>
        /// Gets the CKE DOM document.
        /// </summary>
        Object CkeDomDocument { get; }

        /// <summary>
        /// Gets the mode of the undo manager.
        /// </summary>
        UndoManagerMode UndoManagerMode { get; }

        /// <summary>
        /// Gets/sets a value indicating whether Scayt is enable.
        /// </summary>
        Boolean IsScaytEnabled { get; set; }

        /// <summary>
        /// Gets a value indicating whether the editor is visible.
        /// </summary>
        Boolean IsVisible { get; }

        /// <summary>
        /// Fired when the instance is ready.
        /// </summary>
        event EventHandler CkeEditorInstanceReady;

        /// <summary>
        /// Fired when the editor is shutting down.
        /// </summary>
        event EventHandler EditorShutdown;

        /// <summary>
        /// Fired before contents is set in the object.
        /// </summary>
        event EventHandler BeforeSetContent;

        /// <summary>
        /// Fired after contents is set in the object.
        /// </summary>
        event EventHandler AfterSetContent;

        /// <summary>
        /// Fired when a scayt context menu event required.
        /// </summary>
        event EventHandler<ScaytContextMenuEventArgs> ScaytContextMenu;


        /// <summary>
        /// Fires when content has been pasted.
        /// </summary>
        event EventHandler Pasted;

        /// <summary>
        /// Fires when a dialog is shown.
        /// </summary>
        event EventHandler DialogShow;

        /// <summary>
        /// Fires when a dialog is closed.
        /// </summary>
        event EventHandler DialogHide;

        /// <summary>
        /// Reports an exception.
        /// </summary>
        /// <param name="ex">Exception to report.</param>
        void OnException(Exception ex);


        /// <summary>
        /// Sets focus to the editor.
        /// </summary>
        void SetFocus();

        /// <summary>
        /// Called when spellcheck is done.
        /// </summary>
        void OnSpellcheckDone();

        /// <summary>
        /// Traces an information string.
        /// </summary>
        /// <param name="message">Message to trace.</param>
        void TraceInformation(String message);

        /// <summary>
        /// Gets the window focus state
        /// </summary>
        /// <returns>true, the window has focus</returns>
        bool HasFocus();
    }


    /// <summary>
    /// Voice cursor logic
    /// </summary>
    internal interface IVoiceCursorLogic
    {
        string VoiceCursorColor { get; set; }

        /// <summary>
        /// Set cursor attachment state
        /// </summary>
        Boolean IsCursorAttached { get; set; }

        /// <summary>
        /// Evaluates the current cursor fragment
        /// </summary>
        /// <param name="id">id of the fragment</param>
        /// <param name="start">start offset of the fragment</param>
        /// <param name="end">end offset of the fragment</param>
        /// <param name="speed">Speed of the fragment</param>
        /// <param name="cursorAttached">Cursor attachment state</param>
        void GetCurrentFragment(out string id, out int start, out int end, out int speed, out Boolean cursorAttached);

        /// <summary>
        /// Evaluates the current cursor fragment
        /// </summary>
        /// <param name="id">id of the fragment</param>
        /// <param name="start">start offset of the fragment</param>
        /// <param name="end">end offset of the fragment</param>
        /// <param name="speed">Speed of the fragment</param>
        void GetCursorFragment(out string id, out int start, out int end, out int speed);

        /// <summary>
        /// Moves cursor
        /// </summary>
        /// <param name="time">Time</param>
        /// <param name="id">id of the fragment</param>
        /// <param name="start">start offset of the fragment</param>
        /// <param name="end">end offset of the fragment</param>
        /// <param name="speed">Speed of the fragment</param>
        void GoToFragment(int time, out string id, out int start, out int end, out int speed);

        /// <summary>
        /// Called when the cursor is detached
        /// </summary>
        event EventHandler VoiceCursorDetached;

        void Start();
        void Stop();
    }
}
