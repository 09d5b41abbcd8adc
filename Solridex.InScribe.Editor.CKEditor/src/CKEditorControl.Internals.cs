using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;
using Solridex.InScribe.Editor.CKEditor.Interop;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Editor.Common.AutoText;
using Solridex.InScribe.Editor.Common.Fields;
using Solridex.InScribe.Editor.Common.Spellchecking;
using Solridex.InScribe.Editor.Common.VoiceCursor;
using static Solridex.InScribe.Editor.CKEditor.Interop.IE;

namespace Solridex.InScribe.Editor.CKEditor
{
    /// <summary>
    /// The members the other fragments call and none of them holds: the page load, the script
    /// and command runners, the handlers of the page's editor events, the sink notifications, the
    /// component host services and the voice cursor.
    /// </summary>
    public partial class CKEditorControl
    {
        #region Fields

        private readonly HashSet<IEditorSink> editorSinks;
        private readonly List<IEditorComponent> _components = new List<IEditorComponent>();
        private readonly Dictionary<string, Action<object[]>> _eventHandlers = new Dictionary<string, Action<object[]>>();
        private readonly Dictionary<string, CKEditorTriState> _commandStates = new Dictionary<string, CKEditorTriState>();
        private readonly SemaphoreSlim _invokeScriptSemaphore = new SemaphoreSlim(1, 1);
        private readonly TaskCompletionSource<object> _instanceReadyCompletionSource = new TaskCompletionSource<object>();
        private readonly List<string> _ignoreWords = new List<string>();

        /// <summary>
        /// The undo manager built here (UndoManager) is the one the page is given.
        /// </summary>
        private readonly UndoManagerMode _undoManagerMode = UndoManagerMode.DotNet;

        private bool _loaded;

        #endregion

        #region Page load

        /// <summary>
        /// Builds the components, shows the page (or the landing page the registry names instead)
        /// with this control as window.external, and waits until the page reports its editor
        /// instance ready.
        /// </summary>
        private async Task LoadContentAsync(Uri ckEditorEndpoint)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "LoadContentAsync");
            try
            {
                // Components exist before the page asks for the undo manager while it starts.
                this.InitializeComponents();
                this._voiceCursorLogic = this.GetComponent<VoiceCursorLogic>();
                this.Dispatcher.ShutdownStarted += (sender, e) => this.Shutdown();

                string landingPage = Diagnostics.GetRegValue<string>(Diagnostics.LANDING_URL_REGVALUE_NAME, null);
                Uri address = string.IsNullOrEmpty(landingPage) ? ckEditorEndpoint : new Uri(landingPage);

                var loaded = new TaskCompletionSource<bool>();
                LoadCompletedEventHandler onLoadCompleted = (sender, e) => loaded.TrySetResult(true);
                this.webBrowser.ObjectForScripting = this;
                this.webBrowser.LoadCompleted += onLoadCompleted;
                try
                {
                    this.webBrowser.Navigate(address);
                    await loaded.Task;
                }
                finally
                {
                    this.webBrowser.LoadCompleted -= onLoadCompleted;
                }

                this._loaded = true;
                await this._instanceReadyCompletionSource.Task;
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void Shutdown()
        {
            if (this.EditorShutdown != null)
            {
                this.EditorShutdown(this, EventArgs.Empty);
            }

            this.UninitializeComponents();
        }

        private void ThrowIfNotLoaded()
        {
            if (!this._loaded)
            {
                throw new InvalidOperationException(StringLiterals.EDITOR_NOT_INITIALIZED);
            }
        }

        private bool IsEditorInstanceReady()
        {
            return this._instanceReadyCompletionSource.Task.IsCompleted;
        }

        /// <summary>
        /// New content is pending from setEditorContent until the page calls back.
        /// </summary>
        private bool IsSetEditorContentPending()
        {
            var completionSource = this._setEditorContentCompletionSource;
            return completionSource != null && !completionSource.Task.IsCompleted;
        }

        internal bool IsEditorInteractive()
        {
            return this.IsEditorInstanceReady() && !this.IsSetEditorContentPending();
        }

        private bool WebBrowserHasFocus()
        {
            IntPtr focus = Win32.GetFocus();
            IntPtr browser = this.webBrowser.Handle;
            return focus != IntPtr.Zero && browser != IntPtr.Zero && (focus == browser || Win32.IsChild(browser, focus));
        }

        private void FocusOnInternalIEElement()
        {
            ((IHTMLDocument2)this.CkeDomDocument).parentWindow.focus();
        }

        /// <summary>
        /// Nothing installs the mouse hook in the code here; the procedure passes every message on.
        /// </summary>
        private IntPtr OnMouseHook(int nCode, IntPtr wParam, IntPtr lParam)
        {
            return Interop.User32.CallNextHookEx(this.MouseProcHook, nCode, wParam, lParam);
        }

        #endregion

        #region Content

        private string SaveTempContent(string content)
        {
            string fileName = Path.GetTempFileName();
            File.WriteAllText(fileName, content, new UTF8Encoding(false));
            return fileName;
        }

        /// <summary>
        /// Loads a file written by SaveTempContent. The callers put the working directory back
        /// (currentDir) themselves.
        /// </summary>
        private async Task LoadDocumentAsync(string fileName, string currentDir)
        {
            string content = File.ReadAllText(fileName, Encoding.UTF8);
            await this.SetEditorContentAsync(content);
        }

        /// <summary>
        /// The content of the editable document as it stands, bookmarks included.
        /// </summary>
        private string GetEditorContent()
        {
            return ((IHTMLDocument2)this.CkeDomDocument).body.innerHTML ?? string.Empty;
        }

        #endregion

        #region Commands and scripts

        internal dynamic ExecuteCommand(string command)
        {
            return this.ExecuteCommand(command, (object)null);
        }

        internal dynamic ExecuteCommand(string command, object parameter)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "ExecuteCommand: {0}", command);
            try
            {
                return this.DirectInvokeScript("executeCommand", command, parameter);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// started turns true once the page has the command, so the caller knows the answer will
        /// come back through its completion source.
        /// </summary>
        internal dynamic ExecuteCommand(string command, ref bool started)
        {
            var result = this.ExecuteCommand(command, (object)null);
            started = true;
            return result;
        }

        internal CKEditorTriState GetCommandState(string command)
        {
            CKEditorTriState state;
            return this._commandStates.TryGetValue((command ?? string.Empty).ToUpperInvariant(), out state) ? state : CKEditorTriState.Disabled;
        }

        /// <summary>
        /// Runs a script statement in the page window.
        /// </summary>
        private void RunJavascriptCommand(string script)
        {
            ThrowIfNotLoaded();
            ((IHTMLDocument2)this.webBrowser.Document).parentWindow.execScript(script, "JavaScript");
        }

        /// <summary>
        /// Runs a command whose answer the page sends back later through an editor event that
        /// completes the given source; cancelling the token cancels the wait.
        /// </summary>
        private Task<T> PerformAsync<T>(Func<object> action, ref TaskCompletionSource<T> completionSource, CancellationToken cancellationToken)
        {
            if (completionSource != null && !completionSource.Task.IsCompleted)
            {
                throw new InvalidOperationException("The editor is still busy with the previous request.");
            }

            var source = new TaskCompletionSource<T>();
            completionSource = source;
            var registration = cancellationToken.Register(() => source.TrySetCanceled());
            source.Task.ContinueWith(task => registration.Dispose(), TaskScheduler.Default);
            try
            {
                action();
            }
            catch (Exception ex)
            {
                source.TrySetException(ex);
            }

            return source.Task;
        }

        /// <summary>
        /// Runs a command that answers at once while holding the given source, so it does not run
        /// inside a load or another exchange that uses the same source.
        /// </summary>
        private Task<TResult> PerformAsync<TResult, TBusy>(Func<TResult> action, ref TaskCompletionSource<TBusy> busy)
        {
            if (busy != null && !busy.Task.IsCompleted)
            {
                throw new InvalidOperationException("The editor is still busy with the previous request.");
            }

            busy = new TaskCompletionSource<TBusy>();
            try
            {
                return Task.FromResult(action());
            }
            catch (Exception ex)
            {
                return Task.FromException<TResult>(ex);
            }
            finally
            {
                busy.TrySetCanceled();
                busy = null;
            }
        }

        #endregion

        #region Sinks

        private IEditorSink[] GetSinks()
        {
            lock (this.editorSinks)
            {
                return this.editorSinks.ToArray();
            }
        }

        internal void OnException(Exception ex)
        {
            this.traceSource.TraceEvent(TraceEventType.Error, 0, "Editor error: {0}", ex);
            foreach (var sink in this.GetSinks())
            {
                sink.OnException(this, ex);
            }
        }

        /// <summary>
        /// Spellcheck is over: command states (undo above all) have changed.
        /// </summary>
        private void OnSpellcheckDone()
        {
            CommandManager.InvalidateRequerySuggested();
        }

        private void OnJavaScriptError(Uri url, int line, string message)
        {
            foreach (var sink in this.GetSinks())
            {
                sink.OnJavaScriptError(this, url, line, message);
            }
        }

        private void OnVoiceCursorFragmentDoubleClick(string id, int start, int end, int speed)
        {
            var fragment = new VoiceCursorFragment { Id = id, Start = start, End = end, Speed = speed };
            foreach (var sink in this.GetSinks())
            {
                sink.OnVoiceCursorFragmentDoubleClick(this, fragment);
            }
        }

        #endregion

        #region Editor events of the page

        /// <summary>
        /// The payload of a page event: the data of the CKEditor event passed as first argument.
        /// </summary>
        private static dynamic GetEventData(object[] evtArgs)
        {
            if (evtArgs == null || evtArgs.Length < 1 || evtArgs[0] == null)
            {
                return null;
            }

            return ((dynamic)evtArgs[0]).data;
        }

        /// <summary>
        /// The field the page selected (selectField), as bracket text; empty when no uncompleted
        /// field is left.
        /// </summary>
        private void OnTemplateTextV6(object[] evtArgs)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnTemplateTextV6");
            try
            {
                string text = GetEventData(evtArgs) as string;
                Field field = string.IsNullOrEmpty(text) ? null : BracketedFieldParser.Parse(text);
                var completionSource = this._selectNextFieldTaskCompletionSource;
                if (completionSource != null)
                {
                    completionSource.TrySetResult(field);
                }

                if (field != null)
                {
                    foreach (var sink in this.GetSinks())
                    {
                        sink.OnFieldSelected(this, field);
                    }
                }
            }
            catch (Exception ex)
            {
                this.OnException(ex);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The page found an auto text word (data.autoText); the sinks fill in its substitute
        /// text, which goes back to the page in data.substituteText.
        /// </summary>
        private void OnAutoText(object[] evtArgs)
        {
            if (this.SuspendAutotext)
            {
                return;
            }

            try
            {
                dynamic data = GetEventData(evtArgs);
                var word = new AutoTextWord { AutoText = data.autoText as string };
                foreach (var sink in this.GetSinks())
                {
                    sink.OnAutoText(this, word);
                }

                data.substituteText = word.SubstituteText;
            }
            catch (Exception ex)
            {
                this.OnException(ex);
            }
        }

        private void OnAutoTextComplete(object[] evtArgs)
        {
            if (this.SuspendAutotext)
            {
                return;
            }

            foreach (var sink in this.GetSinks())
            {
                sink.OnAutoTextComplete(this);
            }
        }

        /// <summary>
        /// The page's spellcheck command: the sinks start the session (SpellCheckAsync).
        /// </summary>
        private void OnCkeSpellcheck(object[] evtArgs)
        {
            foreach (var sink in this.GetSinks())
            {
                sink.OnSpellCheck(this);
            }
        }

        private void OnCkeScaytContextMenu(object[] evtArgs)
        {
            if (this.ScaytContextMenu != null)
            {
                this.ScaytContextMenu(this, new ScaytContextMenuEventArgs());
            }
        }

        private void OnCkeSpellcheckOptions(object[] evtArgs)
        {
            try
            {
                this.EnsureSpellcheckLogic().ShowSpellcheckOptionsDialogHelper();
            }
            catch (Exception ex)
            {
                this.OnException(ex);
            }
        }

        private void OnPaste(object[] evtArgs)
        {
            if (this.Pasted != null)
            {
                this.Pasted(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A paste changed the content, so the document is dirty without asking the page.
        /// </summary>
        private void OnAfterPaste(object[] evtArgs)
        {
            this._isDirty = true;
        }

        /// <summary>
        /// IE's selection keeps its active end at the end; to have it at the start the selection
        /// is collapsed to its end and made again with Shift+Left, one key per character.
        /// </summary>
        private async void OnReverseCurrentSelection(object[] evtArgs)
        {
            const uint VK_SHIFT = 0x10;
            const uint VK_LEFT = 0x25;
            try
            {
                var document = (IHTMLDocument2)this.CkeDomDocument;
                var range = document.selection.createRange() as IHTMLTxtRange;
                if (range == null || string.IsNullOrEmpty(range.text))
                {
                    return;
                }

                int length = range.text.Length;
                range.collapse(false);
                range.select();
                KeyboardSend.KeyDown(VK_SHIFT, false);
                for (int i = 0; i < length; i++)
                {
                    KeyboardSend.KeyDown(VK_LEFT, true);
                    KeyboardSend.KeyUp(VK_LEFT, true);
                }

                KeyboardSend.KeyUp(VK_SHIFT, false);
                await TaskExtras.TimerYieldEx(1, 1000);
            }
            catch (Exception ex)
            {
                this.OnException(ex);
            }
        }

        /// <summary>
        /// The page may not create ActiveX objects itself; it names one (data.progId) and gets it
        /// back in data.result.
        /// </summary>
        private void OnCreateActiveXObject(object[] evtArgs)
        {
            try
            {
                dynamic data = GetEventData(evtArgs);
                Type type = Type.GetTypeFromProgID((string)data.progId, true);
                data.result = Activator.CreateInstance(type);
            }
            catch (Exception ex)
            {
                this.OnException(ex);
            }
        }

        private void OnActivateWindow(object[] evtArgs)
        {
            var window = Window.GetWindow(this);
            if (window != null)
            {
                window.Activate();
            }
        }

        #endregion

        #region Spellcheck

        private SpellcheckLogic EnsureSpellcheckLogic()
        {
            if (this._spellcheckLogic == null)
            {
                this._spellcheckLogic = new SpellcheckLogic(this);
            }

            return this._spellcheckLogic;
        }

        private DictionarySettings GetDictionarySettingsHelper()
        {
            return this.EnsureSpellcheckLogic().GetDictionarySettingsHelper();
        }

        private SpellcheckSettings GetSpellcheckingSettingsHelper()
        {
            return this.EnsureSpellcheckLogic().GetSpellcheckingSettingsHelper();
        }

        private void SetDictionarySettingsHelper(DictionarySettings dictionarySettings)
        {
            this.EnsureSpellcheckLogic().SetDictionarySettingsHelper(dictionarySettings);
        }

        private void SetSpellcheckingSettingsHelper(SpellcheckSettings spellcheckingSettings)
        {
            this.EnsureSpellcheckLogic().SetSpellcheckingSettingsHelper(spellcheckingSettings);
        }

        private void SetStedmansDictionaryHelper(string dictionaryPath)
        {
            this.EnsureSpellcheckLogic().SetStedmansDictionaryHelper(dictionaryPath);
        }

        #endregion

        #region Services and the script bridge

        public object GetService(Type serviceType)
        {
            return this._components.FirstOrDefault(serviceType.IsInstanceOfType);
        }

        public T GetService<T>()
        {
            return (T)this.GetService(typeof(T));
        }

        public string ManagedHostIdentity
        {
            get
            {
                AssemblyName name = typeof(CKEditorControl).Assembly.GetName();
                return name.Name + " " + name.Version;
            }
        }

        public bool HasUndoManager()
        {
            return this._undoManagerMode == UndoManagerMode.DotNet && this.GetComponent<UndoManager>() != null;
        }

        /// <summary>
        /// The page then hands its editable document to the undo manager (NotifyContentDom).
        /// </summary>
        public object GetUndoManager(object ckeDocument)
        {
            return this.GetComponent<UndoManager>();
        }

        public object GetComponent(string guid)
        {
            return this.GetComponent(new Guid(guid));
        }

        void IJavaScriptBridge.Trace(string text)
        {
            this.traceSource.TraceInformation("Page: {0}", text);
        }

        #endregion

        #region Ignore words

        public event EventHandler Changed;

        void IIgnoreWordsList.Reset()
        {
            this._ignoreWords.Clear();
            this.Changed?.Invoke(this, EventArgs.Empty);
        }

        void IIgnoreWordsList.Add(string word)
        {
            if (!this._ignoreWords.Contains(word))
            {
                this._ignoreWords.Add(word);
                this.Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        string[] IIgnoreWordsList.Words
        {
            get { return this._ignoreWords.ToArray(); }
        }

        #endregion

        #region Voice cursor

        public Color VoiceCursorColor
        {
            get { return (Color)GetValue(VoiceCursorColorProperty); }
            set { SetValue(VoiceCursorColorProperty, value); }
        }

        public bool IsVoiceCursorAttached
        {
            get { return (bool)GetValue(IsVoiceCursorAttachedProperty); }
            set { SetValue(IsVoiceCursorAttachedProperty, value); }
        }

        public VoiceCursorFragment GetVoiceCursor()
        {
            string id;
            int start, end, speed;
            this._voiceCursorLogic.GetCursorFragment(out id, out start, out end, out speed);
            return ToFragment(id, start, end, speed);
        }

        public VoiceCursorFragment MoveVoiceCursor(TimeSpan time)
        {
            string id;
            int start, end, speed;
            this._voiceCursorLogic.GoToFragment((int)time.TotalMilliseconds, out id, out start, out end, out speed);
            return ToFragment(id, start, end, speed);
        }

        public VoiceCursorFragment GetVoiceCursorFragmentAtCaret()
        {
            string id;
            int start, end, speed;
            bool attached;
            this._voiceCursorLogic.GetCurrentFragment(out id, out start, out end, out speed, out attached);
            return ToFragment(id, start, end, speed);
        }

        private static VoiceCursorFragment ToFragment(string id, int start, int end, int speed)
        {
            return id == null ? null : new VoiceCursorFragment { Id = id, Start = start, End = end, Speed = speed };
        }

        #endregion

        #region Wait cursor

        /// <summary>
        /// Shows the wait cursor over the application from construction (or Begin) to End or
        /// Dispose.
        /// </summary>
        internal sealed class WaitCursor : IDisposable
        {
            private bool _shown;
            private Cursor _previous;

            public WaitCursor()
            {
                this.Begin();
            }

            public void Begin()
            {
                if (this._shown)
                {
                    return;
                }

                this._previous = Mouse.OverrideCursor;
                Mouse.OverrideCursor = Cursors.Wait;
                this._shown = true;
            }

            public void End()
            {
                if (!this._shown)
                {
                    return;
                }

                Mouse.OverrideCursor = this._previous;
                this._shown = false;
            }

            public void Dispose()
            {
                this.End();
            }
        }

        #endregion
    }
}
