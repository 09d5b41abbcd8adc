/*
 * Hosts a CKEditor page inside a WPF WebBrowser and exposes it to the application as an editor by
 * calling the page's global script functions by name. It does this either through
 * WebBrowser.InvokeScript or through DirectInvokeScript, which first checks the page is loaded and
 * then late-binds to the page window. InitializeAsync must run once, before the page-backed
 * features are used. Until the editor instance reports ready, dependency property changes are not
 * pushed to the page and the status getters return false. Documents are loaded by writing their
 * text to a temporary file and loading that file. The page's results come back through task
 * completion sources handed by reference to PerformAsync, and the dirty state is split between a
 * local flag and the page's own check. Because of the ClassInterface and ComDefaultInterface
 * attributes, COM clients see IJavaScriptBridge as the default interface rather than a generated
 * class interface.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Editor.Common.CDA;
using Solridex.InScribe.Editor.Common.Fields;
using Solridex.InScribe.Editor.Common.Spellchecking;
using static Solridex.InScribe.Editor.CKEditor.Interop.IE;
using static Solridex.InScribe.Editor.CKEditor.Interop.User32;
using interopTypes = Solridex.InScribe.Editor.CKEditor.Interop;
using TRANSCRIPTION_HTML = System.Collections.Generic.KeyValuePair<System.Collections.Generic.IEnumerable<string>, System.Collections.Generic.IEnumerable<string>>;

namespace Solridex.InScribe.Editor.CKEditor
{
    [ClassInterface(ClassInterfaceType.None),
     ComDefaultInterface(typeof (IJavaScriptBridge)),
     ComVisible(true),
     StructLayout(LayoutKind.Auto, CharSet = CharSet.Unicode)]
    public partial class CKEditorControl : UserControl, IEditor, IEditorComponentHost, IServiceProvider, IJavaScriptBridge, IIgnoreWordsList
    {
        /// <summary>
        /// Buffer size, in characters, given to the StreamWriter that SaveDocumentAsync uses when
        /// the editor returns markup rather than a file path.
        /// </summary>
        private const int STREAM_BUFFER_SIZE = 2048;

        /// <summary>
        /// Receives the field chosen by SelectNextFieldAsync. It is passed by reference to
        /// PerformAsync, so that call may set or replace the field this class keeps.
        /// </summary>
        private TaskCompletionSource<Field> _selectNextFieldTaskCompletionSource;
        /// <summary>
        /// Shared by the removeBracketFields and saveDocument round trips. TrySpellCheckIfNecessary
        /// cancels it when focus leaves while a spellcheck task is still running, so one pending
        /// wait can be cut short by another feature.
        /// </summary>
        private TaskCompletionSource<bool> _setEditorContentCompletionSource;
        private bool _isDirty; // internal dirty flag: because ckeckDirty() is dead slow.
        /// <summary>
        /// Backing value returned by IsASR. GetIsASR asks the page separately and does not write
        /// this field.
        /// </summary>
        private bool _isASR;

        /// <summary>
        /// Refers to the control itself and is assigned in the constructor.
        /// </summary>
        internal CKEditorControl userControl;
        internal WebBrowser webBrowser;

        /// <summary>
        /// Defaults to true, so a new control starts read-only. OnIsReadOnlyChanged forwards
        /// changes to the page only once the editor instance is ready.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            "IsReadOnly",
            typeof(bool),
            typeof(CKEditorControl),
            new PropertyMetadata(true, OnIsReadOnlyChanged));

        /// <summary>
        /// Builds the WebBrowser as the control's only content but loads nothing into it. The page
        /// is loaded later by InitializeAsync.
        /// </summary>
        public CKEditorControl()
        {
            this.userControl = this;
            this.webBrowser = new WebBrowser();
            this.Content = this.webBrowser;

            // A HashSet, so adding the same listener twice keeps one entry and removing an absent
            // one does nothing. AddListener and RemoveListener lock the set itself.
            this.editorSinks = new HashSet<IEditorSink>();
            // The trace source is named after the runtime type, so a derived control logs under
            // its own class name.
            this.traceSource = new TraceSource(this.GetType().Name);

            // Stored in a field so the delegate stays reachable for as long as the control does. A
            // delegate passed to native code as a callback must not be collected while that code
            // can still call it.
            this.MouseHookCallback = this.OnMouseHook;

            // Without this Focus() does nothing and GotFocus below never forwards focus to the
            // page.
            this.Focusable = true;

            // The application's edit commands run as the page's commands, enabled by the command
            // states the page reports (OnCommandStateChange).
            this.CommandBindings.Add(new CKEditorCommandBinding(ApplicationCommands.Undo, "undo"));
            this.CommandBindings.Add(new CKEditorCommandBinding(ApplicationCommands.Redo, "redo"));
            this.CommandBindings.Add(new CKEditorCommandBinding(ApplicationCommands.Cut, "cut"));
            this.CommandBindings.Add(new CKEditorCommandBinding(ApplicationCommands.Copy, "copy"));
            this.CommandBindings.Add(new CKEditorCommandBinding(ApplicationCommands.Paste, "paste"));
            this.CommandBindings.Add(new CKEditorCommandBinding(ApplicationCommands.Find, "find"));
            this.CommandBindings.Add(new CKEditorCommandBinding(ApplicationCommands.Replace, "replace"));
            // Indent, Outdent and BulletedList are the application's own EditorCommands. The
            // second argument is the page command each one runs.
            this.CommandBindings.Add(new CKEditorCommandBinding(EditorCommands.Indent, "indent"));
            this.CommandBindings.Add(new CKEditorCommandBinding(EditorCommands.Outdent, "outdent"));
            this.CommandBindings.Add(new CKEditorCommandBinding(EditorCommands.BulletedList, "bulletedlist"));

            // Alltime nicest hack
            this.PreviewMouseWheel += (sender, e) =>
            {
                // The wheel is only intercepted while the hosted page has keyboard focus.
                // Otherwise the outer WPF area scrolls as usual.
                if (!this.WebBrowserHasFocus())
                    return;

                // Search for scroll viewer
                var dependencyObject = e.OriginalSource as DependencyObject;

                // Walks up the visual tree from the event source to the nearest
                // TripleBufferingControl. When that area scrolls by wheel itself, marking the
                // preview event handled stops WPF routing it on, so the outer area stays still
                // while the page handles the wheel.
                var scrollArea = dependencyObject.GetVisualParent<TripleBufferingControl>() as TripleBufferingControl;

                if (scrollArea != null && scrollArea.IsMouseWheelScrollingEnabled)
                    e.Handled = true;
            };
            // Leaving the control stops a spellcheck in progress. See the NOTE on
            // TrySpellCheckIfNecessary for why this has to happen before a hosting dialog closes.
            this.LostFocus += (sender, args) => this.TrySpellCheckIfNecessary();
            // Forwarding focus to the page is posted at Render priority rather than run inside the
            // GotFocus handler, so WPF finishes its own focus change first. The operation is kept
            // in _restoreFocusOp.
            this.GotFocus += (sender, e) => this._restoreFocusOp = Dispatcher.CurrentDispatcher.BeginInvoke((Action)delegate
                                                                                                       {
                                                                                                           this.SetFocus();
                                                                                                       }, DispatcherPriority.Render);
        }

        private object _cachedCkeDomDocument;

        #region _rwd_ IEditor Members

        /// <summary>
        /// Adds the listener.
        /// </summary>
        /// <param name="listener">The listener.</param>
        public void AddListener(IEditorSink listener)
        {
            // Adds and removes lock the sink set itself, so any code that enumerates editorSinks
            // has to take the same lock to see a consistent set.
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "AddListener");

            try
            {
                lock (this.editorSinks)
                {
                    this.editorSinks.Add(listener);
                }
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Removes the listener.
        /// </summary>
        /// <param name="listener">The listener.</param>
        public void RemoveListener(IEditorSink listener)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "RemoveListener");

            try
            {
                lock (this.editorSinks)
                {
                    this.editorSinks.Remove(listener);
                }
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Inserts the field.
        /// </summary>
        /// <param name="field">The field.</param>
        public void InsertField(Field field)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "InsertField");

            try
            {
                // A field is inserted as plain text in the bracketed form that
                // BracketedFieldParser produces, through the same insertText script as InsertText.
                // No separate field script is called.
                string fieldString = BracketedFieldParser.GetFieldString(field);
                this.InsertText(fieldString);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Inserts the text.
        /// </summary>
        /// <param name="text">The text to insert.</param>
        public void InsertText(string text)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "InsertText");

            try
            {
                // Runs through WebBrowser.InvokeScript directly. It does not use
                // DirectInvokeScript, which checks first that the page is loaded.
                this.webBrowser.InvokeScript("insertText", text);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Inserts the text.
        /// </summary>
        /// <param name="html">The text to insert.</param>
        public void InsertHTML(string html)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "InsertHTML");

            try
            {
                this.webBrowser.InvokeScript("insertHTML", html);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Selects the next field.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns></returns>
        public async Task<Field> SelectNextFieldAsync(CancellationToken cancellationToken)
        {
            // startedSelecting is passed by reference into ExecuteCommand, so that call can change
            // it. The Field returned is tied to _selectNextFieldTaskCompletionSource, which
            // PerformAsync receives together with the cancellation token.
            bool startedSelecting = false;

            return
                await this.PerformAsync(
                    () => this.ExecuteCommand("selectField", ref startedSelecting),
                    ref this._selectNextFieldTaskCompletionSource,
                    cancellationToken);
        }

        public Task RemoveRemainingFieldsAsync(CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "RemoveRemainingFieldsAsync");

            try
            {
                // The command runs synchronously. Task.FromResult(0) is already complete, so a
                // caller awaiting it continues straight away.
                this.ExecuteCommand("removeFields");
                return Task.FromResult(0);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Inserts the template into the editor.
        /// It also enables edit.
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public async Task InsertTemplateAsync(Stream stream, Encoding encoding, bool processBracketField = false)
        {
            // The current directory is process-wide. It is captured here, handed to
            // LoadDocumentAsync, and restored in finally whatever the load does with it or whether
            // it throws.
            string currentDir = Directory.GetCurrentDirectory();
            string tempFileName = string.Empty;
            try
            {
                // The short delay makes the method yield once before the synchronous read. The
                // rest continues on the captured context, which is the UI thread when called from
                // there.
                await Task.Delay(20);
                // A null encoding becomes UTF-8. StreamReader(stream, encoding) still detects a
                // byte-order mark, so a UTF-16 file with a BOM is read correctly even then.
                if (encoding == null)
                {
                    encoding = new UTF8Encoding();
                }

                // The reader is not disposed, so the caller's stream stays open and remains the
                // caller's to close. The whole stream is read into memory from its current
                // position.
                var contents = new StreamReader(stream, encoding).ReadToEnd();

                // With processBracketField set, the text is replaced by what the page's
                // removeBracketFields returns, delivered through
                // _setEditorContentCompletionSource, before anything is written to disk.
                if (processBracketField)
                {
                    contents = await
                        this.PerformAsync(() => this.ExecuteCommand("removeBracketFields", contents), ref this._setEditorContentCompletionSource);
                }

                // tempFileName stays empty until this succeeds. That is what lets the finally
                // block tell whether there is a file to delete.
                tempFileName = this.SaveTempContent(contents);
                await this.LoadDocumentAsync(tempFileName, currentDir);
            }
            finally
            {
                // Runs even when loading throws; when the temp file was never written there is
                // nothing to delete.
                if (tempFileName.Length > 0)
                {
                    File.Delete(tempFileName);
                }
                Directory.SetCurrentDirectory(currentDir);
            }
        }

        /// <summary>
        /// Saves the document
        /// </summary>
        /// <returns></returns>
        public async Task SaveDocumentAsync(Stream stream, Encoding encoding)
        {
            //workaround for IE bug where selectnextfield() place the cursor incorrectly.
            this.RunJavascriptCommand("removeBorderArround();");

            // The document markup (or a file path) is delivered through
            // _setEditorContentCompletionSource. That is the same source TrySpellCheckIfNecessary
            // may cancel when focus leaves during a spellcheck.
            string htmlOutput = await this.PerformAsync(
                                              () => (string)this.ExecuteCommand("saveDocument"),
                                              ref this._setEditorContentCompletionSource);

            if (encoding == null)
            {
                encoding = new UTF8Encoding();
            }

            Uri uri;
            Uri.TryCreate(htmlOutput, UriKind.RelativeOrAbsolute, out uri);
                         
            // When the editor hands back a file path instead of markup, the file bytes are
            // copied straight into the stream and bypass both the writer and the encoding
            // conversion, so the file must already be in the target encoding. No writer is made
            // for it: one would add the encoding's byte-order mark after the copied content.
            if (uri != null && uri.IsAbsoluteUri && uri.IsFile)
            {
                // File.OpenText wraps the file in a StreamReader, but only its BaseStream is read,
                // so raw bytes are copied. Disposing the reader closes the file.
                using (var reader = File.OpenText(uri.LocalPath))
                {
                    await reader.BaseStream.CopyToAsync(stream);
                }
            }
            else
            {
                // The editor output is written as it is; the writer applies the requested encoding.
                using (
                    var writer = new StreamWriter(stream, encoding, STREAM_BUFFER_SIZE,
                                                  true))
                {
                    await
                        writer.WriteAsync(htmlOutput);
                }
            }

            // A saved document is expected to be longer than 200 bytes; the assert reports the
            // raw editor output when a shorter result is written. It runs after the writer has
            // flushed, so the position counts what was written.
            Trace.Assert(stream.Position > 200, string.Format("{0}", htmlOutput));

            // Clears both the local dirty flag and the page's own dirty state, because
            // SetDirty(false) also calls ckeResetDirty.
            this.SetDirty(false);
        }


        /// <summary>
        /// Creates the new document.
        /// </summary>
        public async Task CreateNewDocumentAsync(ContentFormat contentType)
        {
            // Errors are shown in an ExceptionViewer dialog rather than rethrown, so the returned
            // task completes normally even when creating the document failed.
            try
            {
                // Any content type other than CDA gets the ASR template.
                string documentTemplateName = ContentFormat.CDA == contentType ? "EmptyCDA.html" : "EmptyASR.html";

                // The resource name is the fixed namespace prefix plus the template file name. If
                // no such resource exists, GetManifestResourceStream returns null, the
                // StreamReader in InsertTemplateAsync throws ArgumentNullException, and the catch
                // below shows it.
                using (
                    Stream documentTemplateStream =
                        Assembly.GetExecutingAssembly().GetManifestResourceStream(
                            "Solridex.InScribe.Editor.CKEditor.Lib.Templates." + documentTemplateName))
                {
                    var encoding = new UTF8Encoding();
                    await this.InsertTemplateAsync(documentTemplateStream, encoding);
                }
            }
            catch (Exception e)
            {
                new ExceptionViewer(e).UseFormatter().WithHexView().ShowDialog();
            }
        }

        /// <summary>
        /// Uses the caller's template stream without disposing it. A null encoding becomes UTF-8
        /// inside InsertTemplateAsync, and failures are shown in a dialog as in the other overload.
        /// </summary>
        public async Task CreateNewDocumentAsync(Stream documentTemplateStream, ContentFormat contentType, Encoding encoding)
        {
            try
            {
                await this.InsertTemplateAsync(documentTemplateStream, encoding);
            }
            catch (Exception e)
            {
                new ExceptionViewer(e).UseFormatter().WithHexView().ShowDialog();
            }
        }

        public async Task LoadDocumentAsync(Stream stream, ContentFormat contentType, Encoding encoding)
        {
            // Captured before the load so the finally block can restore the process-wide current
            // directory even when loading throws.
            string currentDir = Directory.GetCurrentDirectory();

            if (encoding == null)
            {
                encoding = new UTF8Encoding();
            }

            try
            {
                // The dirty state is reset first, which calls ckeResetDirty on the page that is
                // still showing the previous content.
                this.SetDirty(false);
                await Task.Delay(20);
                // As in InsertTemplateAsync, the whole stream is read and left open, and a
                // byte-order mark overrides the given encoding.
                string htmlContent = new StreamReader(stream, encoding).ReadToEnd();
                string tempFileName = this.SaveTempContent(htmlContent);
                await this.LoadDocumentAsync(tempFileName, currentDir);
            }
            catch (Exception e)
            {
                new ExceptionViewer(e).UseFormatter().WithHexView().ShowDialog();
            }
            finally
            {
                Directory.SetCurrentDirectory(currentDir);
            }
        }

        /// <summary>
        /// Prepares the PriorTranscription for view.
        /// </summary>
        /// <param name="priorTranscriptionHTML">The priortranscription HTML in the f:con format</param>
        /// <returns></returns>
        public string PreparePriorTranscriptionForView(string priorTranscriptionHTML)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "PreparePriorTranscriptionForView");

            try
            {
                // A null script result stays null through the cast. A result of any type other
                // than string throws InvalidCastException.
                return (string)this.webBrowser.InvokeScript("preparePriorTranscriptionForView", priorTranscriptionHTML);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Splits the transcription.
        /// </summary>
        /// <returns></returns>
        public string SplitTranscription()
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SplitTranscription");

            try
            {
                // Same result handling as PreparePriorTranscriptionForView: null stays null, and a
                // non-string result throws.
                return (string)this.webBrowser.InvokeScript("splitTranscription");
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Determines whether the specified text contains text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        public bool ContainsText(string text)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "ContainsText");

            try
            {
                var result = this.webBrowser.InvokeScript("containsText", text);

                // A null result counts as false. Any non-null result that is not a boolean throws
                // InvalidCastException.
                return result == null ? false : (bool) result;
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public async Task SpellCheckAsync(ISpellcheckConsumer consumer)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SpellCheckAsync");

            try
            {
                // The interactive session of SpellcheckLogic; it reports its own errors to the
                // sinks.
                await this.ExecuteSpellcheck(consumer);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Moves to start.
        /// </summary>
        public void MoveToStart()
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "MoveToStart");

            try
            {
                // The same goToStart script runs when the control switches to read-only mode.
                this.webBrowser.InvokeScript("goToStart");
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Gets the selected text.
        /// </summary>
        /// <returns></returns>
        public string GetSelectedText()
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetSelectedText");

            try
            {
                var result = this.webBrowser.InvokeScript("getSelectedText");

                // The explicit null check is equivalent to a plain cast, which also maps null to
                // null.
                return result == null ? null : (string) result;
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        /// <summary>
        /// Set by the first InitializeAsync call and never cleared, so initialization is meant to
        /// happen once per control.
        /// </summary>
        private bool _initializeCalled = false;

        /// <summary>
        /// Initializes the editor.
        /// </summary>
        /// <param name="ckEditorEndpoint">The CK editor endpoint.</param>
        /// <exception cref="System.ArgumentNullException">ckEditorEndpoint;CK Editor Endpoint cannot be empty</exception>
        public async Task InitializeAsync(Uri ckEditorEndpoint)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "InitializeAsync");

            // A second call fails the assert but carries on. The flag is set before the null
            // check, so even a call that then throws ArgumentNullException counts as the one
            // initialization.
            Trace.Assert(this._initializeCalled == false);

            this._initializeCalled = true;

            if (ckEditorEndpoint == null)
            {
                throw new ArgumentNullException("ckEditorEndpoint", "CK Editor Endpoint cannot be empty");
            }

            // The page has to be loaded before the DirectInvokeScript calls below, since
            // DirectInvokeScript checks first that the page is loaded.
            await this.LoadContentAsync(ckEditorEndpoint);

            // The SCAYT state is read from the dependency property at this moment. When it is on,
            // any earlier Scayt instance is disposed and a fresh one created, and the page is told
            // On or Off either way.
            var scaytState = this.IsScaytEnabled ? CKEditorTriState.On : CKEditorTriState.Off;

            if (scaytState == CKEditorTriState.On)
            {
                if (this._scayt != null)
                {
                    this._scayt.Dispose();
                }

                this._scayt = new Scayt(this);
            }

            this.DirectInvokeScript("setScaytState", scaytState);
            // Runs after the SCAYT state is set. Both calls go through DirectInvokeScript and need
            // the page loaded above.
            this.DirectInvokeScript("hookDoubleClick");

            this.traceSource.TraceEvent(TraceEventType.Stop, 0);
        }

        /// <summary>
        /// These settings methods only wrap their helpers in the trace Start/Stop pairing used
        /// across the class.
        /// </summary>
        public DictionarySettings GetDictionarySettings()
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetDictionarySettings");

            try
            {
                return this.GetDictionarySettingsHelper();
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public SpellcheckSettings GetSpellcheckingSettings()
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetSpellcheckingSettings");

            try
            {
                return this.GetSpellcheckingSettingsHelper();
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void SetDictionarySettings(DictionarySettings dictionarySettings)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SetDictionarySettings");

            try
            {
                this.SetDictionarySettingsHelper(dictionarySettings);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void SetStedmansDictionary(string dictionaryPath)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SetStedmansDictionary");

            try
            {
                this.SetStedmansDictionaryHelper(dictionaryPath);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void SetSpellcheckingSettings(SpellcheckSettings spellcheckingSettings)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SetSpellcheckingSettings");

            try
            {
                // After new settings are applied, an enabled SCAYT gets a new Scayt instance in
                // place of the old one. The page's SCAYT state is not re-sent here.
                this.SetSpellcheckingSettingsHelper(spellcheckingSettings);

                if (this.IsScaytEnabled)
                {
                    if (this._scayt != null)
                    {
                        this._scayt.Dispose();
                    }

                    this._scayt = new Scayt(this);
                }
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void SetCdaOptions(CDAOptions cdaOptions)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SetCdaOptions");

            try
            {
                // Serialized as its runtime type, so the sections of the derived version go too.
                var cdaOptionsJson = JsonSerializer.Serialize<object>(cdaOptions);

                this.webBrowser.InvokeScript("setCdaOptions", cdaOptionsJson);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #region underlyig IJS properties

        public bool HasVisibleContent
        {
            get
            {
                // Debug.Assert checks that the caller is on the control's dispatcher thread. The
                // check is compiled out of release builds.
                Debug.Assert(this.Dispatcher.CheckAccess());

                // Before the editor instance is ready this returns false without calling into the
                // page.
                if (!this.IsEditorInstanceReady())
                {
                    return false;
                }

                var result = this.webBrowser.InvokeScript("hasVisibleContent");

                return result == null ? false : (bool) result;
            }
        }


        /// <summary>
        /// SetDirty(true) only sets the local flag. SetDirty(false) clears it and also resets the
        /// page's own dirty tracking, so the next IsDirty read asks a freshly reset page.
        /// </summary>
        internal void SetDirty(bool dirty)
        {
            this._isDirty = dirty;
            if (this._isDirty == false)
            {
                this.webBrowser.InvokeScript("ckeResetDirty");
            }
        }

        public bool IsDirty
        {
            get
            {
                Debug.Assert(this.Dispatcher.CheckAccess());

                if (!this.IsEditorInstanceReady())
                {
                    return false;
                }

                // The local flag short-circuits the slow page check. After SetDirty(true) this
                // returns true with no script call; otherwise the page's ckeCheckDirty decides,
                // and a null result counts as false.
                if (this._isDirty)
                {
                    return this._isDirty;
                }

                var result = this.webBrowser.InvokeScript("ckeCheckDirty");

                return result == null ? false : (bool) result;
            }
        }

        public bool IsASR
        {
            get
            {
                return this._isASR;
            }
        }

        private bool GetIsASR()
        {
            Debug.Assert(this.Dispatcher.CheckAccess());
            // The script result is compared as text. A boolean true arrives as "True", which
            // Boolean.TryParse accepts; null or unparsable text such as "yes" gives false.
            var result = this.webBrowser.InvokeScript("isAsr");

            if (result == null)
            {
                return false;
            }

            bool asrFlag;
            if (!Boolean.TryParse(result.ToString(), out asrFlag))
            {
                return false;
            }

            return asrFlag;
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Changes made before the editor instance is ready are dropped here and not replayed
        /// later. Entering read-only mode also moves the caret to the start of the document.
        /// </summary>
        private static async void OnIsReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CKEditorControl ckeditorControl = (CKEditorControl)d;

            if (!ckeditorControl.IsEditorInstanceReady())
            {
                return;
            }

            bool newValue = (bool)e.NewValue;
            bool oldValue = (bool)e.OldValue;

            if (newValue)
            {
                //read-only-mode
                ckeditorControl.RunJavascriptCommand("setReadOnly(true);");
                ckeditorControl.RunJavascriptCommand("goToStart();");
            }
            else
            {
                //edit-mode
                ckeditorControl.RunJavascriptCommand("setReadOnly(false);");
            }
        }

        /// <summary>
        /// No change callback is registered, so setting Selection never reaches the page. It only
        /// records state for bindings.
        /// </summary>
        public static readonly DependencyProperty SelectionProperty = DependencyProperty.Register(
           "Selection",
           typeof(Common.SelectionState),
           typeof(CKEditorControl),
           new PropertyMetadata(Common.SelectionState.None));

        public Common.SelectionState Selection
        {
            get { return (Common.SelectionState)GetValue(SelectionProperty); }
            set { SetValue(SelectionProperty, value); }
        }

        /// <summary>
        /// IsShowingGlyphs has no change callback either, so it is not pushed to the page from
        /// here.
        /// </summary>
        public static readonly DependencyProperty IsShowingGlyphsProperty =
            DependencyProperty.Register(
            "IsShowingGlyphs",
            typeof(bool),
            typeof(CKEditorControl),
            new PropertyMetadata(false));

        public bool IsShowingGlyphs
        {
            get { return (bool)GetValue(IsShowingGlyphsProperty); }
            set { SetValue(IsShowingGlyphsProperty, value); }
        }

        /// <summary>
        /// Defaults to 1.0. A change is passed to the page's setZoomLevel as a double once the
        /// editor is ready.
        /// </summary>
        public static readonly DependencyProperty ZoomLevelProperty = DependencyProperty.Register(
           "ZoomLevel",
           typeof(double),
           typeof(CKEditorControl),
           new PropertyMetadata(1.0, OnZoomLevelChanged));

        public double ZoomLevel
        {
            get { return (double)GetValue(ZoomLevelProperty); }
            set { SetValue(ZoomLevelProperty, value); }
        }

        private static void OnZoomLevelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ckeditorControl = (CKEditorControl)d;

            if (!ckeditorControl.IsEditorInstanceReady())
            {
                return;
            }

            ckeditorControl.DirectInvokeScript("setZoomLevel", (double)e.NewValue);
        }

        public static readonly DependencyProperty IsAutoCapitalizationEnabledProperty =
            DependencyProperty.Register(
            "IsAutoCapitalizationEnabled",
            typeof(bool),
            typeof(CKEditorControl),
            new PropertyMetadata(false, OnIsAutoCapitalizationEnabledChanged));

        public bool IsAutoCapitalizationEnabled
        {
            get { return (bool)GetValue(IsAutoCapitalizationEnabledProperty); }
            set { SetValue(IsAutoCapitalizationEnabledProperty, value); }
        }

        private static async void OnIsAutoCapitalizationEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ckeditorControl = d as CKEditorControl;

            if (!ckeditorControl.IsEditorInstanceReady())
            {
                return;
            }

            bool newValue = (bool)e.NewValue;
            bool oldValue = (bool)e.OldValue;
            // The new value is passed straight to setCapitalize; changes made before the editor is
            // ready are not sent.
            ckeditorControl.DirectInvokeScript("setCapitalize", newValue);
        }

        public static readonly DependencyProperty IsDoubleSpaceAfterSentenceEnabledProperty =
            DependencyProperty.Register(
            "IsDoubleSpaceAfterSentenceEnabled",
            typeof(bool),
            typeof(CKEditorControl),
            new PropertyMetadata(false, OnIsDoubleSpaceAfterSentenceEnabledChanged));

        public bool IsDoubleSpaceAfterSentenceEnabled
        {
            get { return (bool)GetValue(IsDoubleSpaceAfterSentenceEnabledProperty); }
            set { SetValue(IsDoubleSpaceAfterSentenceEnabledProperty, value); }
        }

        private static async void OnIsDoubleSpaceAfterSentenceEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CKEditorControl ckeditorControl = (CKEditorControl)d;
            if (!ckeditorControl.IsEditorInstanceReady())
            {
                return;
            }

            bool newValue = (bool)e.NewValue;
            bool oldValue = (bool)e.OldValue;
            // Forwards the new value to setDoubleSpaceSentences; changes made before the editor is
            // ready are not sent.
            ckeditorControl.DirectInvokeScript("setDoubleSpaceSentences", newValue);
        }

        public static readonly DependencyProperty IsScaytEnabledProperty = DependencyProperty.Register(
            "IsScaytEnabled",
            typeof(bool),
            typeof(CKEditorControl),
            new PropertyMetadata(false, IsScaytEnabledPropertyChanged));

        public bool IsScaytEnabled
        {
            get { return (bool)GetValue(IsScaytEnabledProperty); }
            set { SetValue(IsScaytEnabledProperty, value); }
        }

        private static void IsScaytEnabledPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ckeditorControl = d as CKEditorControl;
            if (ckeditorControl == null)
            {
                return;
            }

            if (e.OldValue == e.NewValue)
            {
                return;
            }

            if (!ckeditorControl.IsEditorInstanceReady())
            {
                return;
            }

            var newValue = (bool)e.NewValue;

            // A Scayt instance is created only when none exists and disposed only when one does.
            // Each time an instance is created or removed, the page's SCAYT state is set to match.
            if (newValue && ckeditorControl._scayt == null)
            {
                ckeditorControl._scayt = new Scayt(ckeditorControl);

                ckeditorControl.DirectInvokeScript("setScaytState", CKEditorTriState.On);
            }
            else if (!newValue && ckeditorControl._scayt != null)
            {
                ckeditorControl._scayt.Dispose();
                ckeditorControl._scayt = null;

                ckeditorControl.DirectInvokeScript("setScaytState", CKEditorTriState.Off);
            }
        }

        public static readonly DependencyProperty IsCopyPriorTranscriptionAsQTEnabledProperty =
            DependencyProperty.Register("IsCopyPriorTranscriptionAsQTEnabled",
            typeof(bool),
            typeof(CKEditorControl),
            new PropertyMetadata(false, OnIsCopyPriorAsQTEnabled));

        public bool IsCopyPriorTranscriptionAsQTEnabled
        {
            get { return (bool)GetValue(IsCopyPriorTranscriptionAsQTEnabledProperty); }
            set { SetValue(IsCopyPriorTranscriptionAsQTEnabledProperty, value); }
        }

        private static async void OnIsCopyPriorAsQTEnabled(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ckeditorControl = d as CKEditorControl;

            if (!ckeditorControl.IsEditorInstanceReady())
            {
                return;
            }

            bool newValue = (bool)e.NewValue;
            // The new value goes to setCopyPriorTranscriptionAsQTEnabled; as with the other
            // settings, changes before the editor is ready are not sent.
            ckeditorControl.DirectInvokeScript("setCopyPriorTranscriptionAsQTEnabled", newValue);
        }

        public static readonly DependencyProperty ControlLeftMovesToBeginningOfPreviousWordProperty =
            DependencyProperty.Register("ControlLeftMovesToBeginningOfPreviousWord",
            typeof(bool),
            typeof(CKEditorControl),
            new PropertyMetadata(false, OnControlLeftMovesToBeginningOfPreviousWordChanged));

        public bool ControlLeftMovesToBeginningOfPreviousWord
        {
            get { return (bool)GetValue(ControlLeftMovesToBeginningOfPreviousWordProperty); }
            set { SetValue(ControlLeftMovesToBeginningOfPreviousWordProperty, value); }
        }

        private static async void OnControlLeftMovesToBeginningOfPreviousWordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ckeditorControl = d as CKEditorControl;

            if (!ckeditorControl.IsEditorInstanceReady())
            {
                return;
            }

            bool newValue = (bool)e.NewValue;
            ckeditorControl.DirectInvokeScript("setControlLeftMovesToBeginningOfPreviousWord", newValue);
        }

        public static readonly DependencyProperty ControlRightMovesToBeginningOfNextWordProperty =
            DependencyProperty.Register("ControlRightMovesToBeginningOfNextWord",
            typeof(bool),
            typeof(CKEditorControl),
            new PropertyMetadata(false, OnControlRightMovesToBeginningOfNextWord));

        public bool ControlRightMovesToBeginningOfNextWord
        {
            get { return (bool)GetValue(ControlRightMovesToBeginningOfNextWordProperty); }
            set { SetValue(ControlRightMovesToBeginningOfNextWordProperty, value); }
        }

        private static async void OnControlRightMovesToBeginningOfNextWord(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ckeditorControl = d as CKEditorControl;

            if (!ckeditorControl.IsEditorInstanceReady())
            {
                return;
            }

            bool newValue = (bool)e.NewValue;
            ckeditorControl.DirectInvokeScript("setControlRightMovesToBeginningOfNextWord", newValue);
        }

        #endregion

        /// <summary>
        /// Set for the duration of SetFocus so a nested call returns at once instead of focusing
        /// again.
        /// </summary>
        private bool _insideSetFocus;

        /// <summary>
        /// The host's debug output is ignored.
        /// </summary>
        void IEditorComponentHost.DebugPrint(string output)
        {
        }

        /// <summary>
        /// Static, so one container is shared by every CKEditorControl in the process.
        /// </summary>
        private static readonly CustomizeDependencyInjectionContainer DiContainer =
            new CustomizeDependencyInjectionContainer();

        #region IE LAG WORKAROUND

        private bool _executing_IeLagWorkaroundV2;

        #endregion

        #region ScaytCode

        private Scayt _scayt;
        private SpellcheckLogic _spellcheckLogic;
        /// <summary>
        /// Focuses the page element first and then moves SCAYT to the next misspelled word. It
        /// needs _scayt to be set, which only happens while SCAYT is enabled.
        /// </summary>
        private void goToNextMisspelledWord()
        {
            this.FocusOnInternalIEElement();
            this._scayt.NextWord(true);
        }

        private void goToPreviousMisspelledWord()
        {
            this.FocusOnInternalIEElement();
            this._scayt.PrevWord(true);
        }

        #endregion

        #region SpellCheck

        private Task<bool> _spellcheckTask;

        // NOTE: this must be called before the window the control is hosted in disappears (ex. a dialog)
        private void TrySpellCheckIfNecessary()
        {
            // First, a pending content wait is cancelled while a spellcheck task is still running.
            // Then, if the spellcheck logic is not blocked, _spellcheckTask is replaced by a task
            // that sets Cancel, and the third check sees that new task. Task.WaitAll then blocks
            // the calling thread until Cancel has been set.
            if (this._spellcheckTask != null && !this._spellcheckTask.IsCompleted && this._setEditorContentCompletionSource != null &&
                !this._setEditorContentCompletionSource.Task.IsCanceled)
            {
                this._setEditorContentCompletionSource.TrySetCanceled();
            }

            if (this._spellcheckTask != null && !this._spellcheckTask.IsCompleted && this._spellcheckLogic != null &&
                !this._spellcheckLogic.IsBlocked)
            {
                this._spellcheckTask = Task.Run(() =>
                                                {
                                                    this._spellcheckLogic.Cancel = true;
                                                    return true;
                                                });
            }
            if (this._spellcheckTask != null && !this._spellcheckTask.IsCompleted && this._spellcheckLogic != null &&
                !this._spellcheckLogic.IsBlocked)
            {
                Task.WaitAll(this._spellcheckTask);
            }
        }

        #endregion

        #region VrFragment

        /// <summary>
        /// Defaults to Colors.Green, #FF008000, which is sent as "#008000". The alpha channel is
        /// dropped, so a translucent colour arrives opaque.
        /// </summary>
        public static readonly DependencyProperty VoiceCursorColorProperty =
            DependencyProperty.Register("VoiceCursorColor", typeof(Color), typeof(CKEditorControl),
                                        new PropertyMetadata(Colors.Green, (o, args) =>
                                                                           {
                                                                               var ckeditor = o as CKEditorControl;
                                                                               if (!ckeditor.IsEditorInstanceReady())
                                                                               {
                                                                                   return;
                                                                               }

                                                                               // CSS takes #RRGGBB; Color.ToString() gives #AARRGGBB.
                                                                               var color = (Color)args.NewValue;
                                                                               ckeditor.DirectInvokeScript(
                                                                                   "setVrCursorColor",
                                                                                   string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B));
                                                                           }));

        /// <summary>
        /// A change maps to one of two page calls, vrCursorAttached or vrCursorDetached, and is
        /// skipped before the editor instance is ready.
        /// </summary>
        public static readonly DependencyProperty IsVoiceCursorAttachedProperty =
            DependencyProperty.Register("IsVoiceCursorAttached", typeof(bool), typeof(CKEditorControl),
                                        new PropertyMetadata(false, (o, args) =>
                                                                    {
                                                                        var ckeditor = o as CKEditorControl;
                                                                        if (ckeditor == null)
                                                                        {
                                                                            return;
                                                                        }

                                                                        if (!ckeditor.IsEditorInstanceReady())
                                                                        {
                                                                            return;
                                                                        }

                                                                        if ((bool) args.NewValue)
                                                                        {
                                                                            ckeditor.DirectInvokeScript("vrCursorAttached");
                                                                        }
                                                                        else
                                                                        {
                                                                            ckeditor.DirectInvokeScript("vrCursorDetached");
                                                                        }
                                                                    }));

        private IVoiceCursorLogic _voiceCursorLogic;


        #endregion

        private bool _webBrowserHadFocusWithin;
        private TraceSource traceSource;
        /// <summary>
        /// Holds the last focus-forwarding operation posted by the GotFocus handler.
        /// </summary>
        private DispatcherOperation _restoreFocusOp;

        /// <summary>
        /// Gives this control focus in three steps: element focus, logical focus in its focus
        /// scope, and keyboard focus. It stops early when the control already has keyboard focus,
        /// or when WPF has no focused element while the browser holds focus.
        /// </summary>
        internal void SetWpfFocus()
        {
            // Check if the editor control can have focus

            if (Keyboard.FocusedElement == this)
            {
                return;
            }

            if (Keyboard.FocusedElement == null && this.WebBrowserHasFocus())
            {
                // We need to back out if onfocus in js immediately regives focus to an internal element. 
                // We inadvertently focus this control with a mouse over or a focus on another control, element etc and need to emulate that to grab the keystrokes
                return;
            }

            // try to set focus on the outer control
            var focusScope = FocusManager.GetFocusScope(this);
            this.Focus();
            FocusManager.SetFocusedElement(focusScope, this);
            Keyboard.Focus(this);
        }

        public void SetFocus()
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SetFocus");

            try
            {
                // Returns at once while SetFocus or OnFocus is already running, since focusing can
                // raise further focus events. The flag is cleared in finally even when focusing
                // throws.
                if (this._insideSetFocus || this._insideOnFocus)
                {
                    return;
                }

                this._insideSetFocus = true;

                try
                {
                    this.SetWpfFocus();

                    // We assume that js can't have the focus if control isn't interactive
                    if (!this.IsEditorInteractive())
                    {
                        return;
                    }

                    try
                    {
                        // Focus goes back to the last recorded active element when there is one,
                        // and otherwise to the editor document's window. A missing document
                        // throws, and the catch below traces it without rethrowing.
                        if (this._activeElement != null)
                        {
                            interopTypes.IE.As<IHTMLElement2>((IDispatch)this._activeElement).focus();
                        }
                        else
                        {
                            var cachedCkeDocument = CkeDomDocument as IHTMLDocument2;

                            if (cachedCkeDocument == null)
                            {
                                throw new InvalidOperationException("CkeDomDocument");
                            }

                            cachedCkeDocument.parentWindow.focus();
                        }
                    }
                    catch (Exception ex)
                    {
                        this.traceSource.TraceEvent(TraceEventType.Start, 0, "Error while setting focus: {0}", ex.ToString());
                    }
                }
                finally
                {
                    this._insideSetFocus = false;
                }
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void AddBookmark(string id)
        {
            // The id is passed to the page unchanged. The bookmark methods use
            // WebBrowser.InvokeScript, not DirectInvokeScript.
            this.webBrowser.InvokeScript("addBookmark", id);
        }

        public void GoToBookmark(string id)
        {
            this.webBrowser.InvokeScript("goToBookmark", id);
        }

        public void RemoveBookmark(string id)
        {
            this.webBrowser.InvokeScript("removeBookmark", id);
        }

        /// <summary> Set IE timers for idle/active tracking</summary>
        public void SetActivityTimers(TimeSpan? initialIdleTime, TimeSpan? totalIdleTime, TimeSpan? totalActivityTime)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SetActivityTimers");

            try
            {
                // Each span is truncated to whole seconds and a null becomes 0. For example, 90.9
                // seconds is sent as 90, and a null totalIdleTime is sent as 0.
                int initialIdleSeconds = initialIdleTime.HasValue ? (int)Math.Truncate(initialIdleTime.Value.TotalSeconds) : 0;
                int totalIdleSeconds = totalIdleTime.HasValue ? (int)Math.Truncate(totalIdleTime.Value.TotalSeconds) : 0;
                int totalActivitySeconds = totalActivityTime.HasValue ? (int)Math.Truncate(totalActivityTime.Value.TotalSeconds) : 0;

                this.webBrowser.InvokeScript("setActivityTimers", initialIdleSeconds, totalIdleSeconds, totalActivitySeconds);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public TimeSpan? GetInitialIdleTime()
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "getInitialActivityIdleTime");

            try
            {
                var result = this.webBrowser.InvokeScript("getInitialActivityIdleTime");

                int resultSeconds;
                // The page value is parsed as text. "12" gives 12 seconds, while null, "12.5" or
                // any non-integer gives null rather than zero.
                if (result == null || !Int32.TryParse(result.ToString(), out resultSeconds))
                {
                    return null;
                }

                return TimeSpan.FromSeconds(resultSeconds);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public TimeSpan? GetTotalIdleTime()
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetTotalIdleTime");

            try
            {
                var result = this.webBrowser.InvokeScript("getActivityIdleTime");

                int resultSeconds;
                // Same parsing as GetInitialIdleTime: a null or non-integer result gives null.
                if (result == null || !Int32.TryParse(result.ToString(), out resultSeconds))
                {
                    return null;
                }

                return TimeSpan.FromSeconds(resultSeconds);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public TimeSpan? GetTotalActivityTime()
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetTotalActivityTime");

            try
            {
                var result = this.webBrowser.InvokeScript("getActivityTrackingTime");

                int resultSeconds;
                // Same parsing as the other timer getters: a null or non-integer result gives
                // null.
                if (result == null || !Int32.TryParse(result.ToString(), out resultSeconds))
                {
                    return null;
                }

                return TimeSpan.FromSeconds(resultSeconds);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public string GetEditorVersion()
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetEditorVersion");

            try
            {
                var result = this.webBrowser.InvokeScript("getEditorVersion");

                // Returns the page's value as text, or null when the script returns nothing.
                return result == null ? null : result.ToString();
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Both arguments are ignored.
        /// </summary>
        public void FireEditorEvent(string eventName, object data)
        {
        }

        /// <summary>
        /// ThrowIfNotLoaded runs before the document is touched. Type.InvokeMember on the COM
        /// window object binds by name to the page's global function, so scriptName must match a
        /// function the page defines, and args are passed in order.
        /// </summary>
        public object DirectInvokeScript(string scriptName, params object[] args)
        {
            try
            {
                ThrowIfNotLoaded();
                var document = (IHTMLDocument2)this.webBrowser.Document;

                if (document == null)
                {
                    throw new InvalidOperationException();
                }

                var window = document.parentWindow;

                if (window == null)
                {
                    throw new InvalidOperationException();
                }

                return window.GetType().InvokeMember(scriptName,
                                                     System.Reflection.BindingFlags.Instance |
                                                     System.Reflection.BindingFlags.InvokeMethod, null, window,
                                                     args);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Read by SetFocus, which refocuses this element rather than the document window when it
        /// is set.
        /// </summary>
        internal IHTMLElement _activeElement;
        private bool _insideOnFocus;

        private HookProc MouseHookCallback;
        private IntPtr MouseProcHook;

        /// <summary>
        /// Only calls the page's ckeLock. Pair it with LeaveDomChangeMode, which calls ckeUnlock.
        /// </summary>
        public void EnterDomChangeMode()
        {
            DirectInvokeScript("ckeLock");
        }

        public void LeaveDomChangeMode()
        {
            DirectInvokeScript("ckeUnlock");
        }

        /// <summary>
        /// Forwards all four values unchanged to OnVoiceCursorFragmentDoubleClick.
        /// </summary>
        public void FireVrFragmentDoubleClick(string id, int start, int end, int speed)
        {
            OnVoiceCursorFragmentDoubleClick(id, start, end, speed);
        }
    }
}
