/*
 * Keeps the hosted CKEditor page in step with this control. Two keyboard-navigation property
 * callbacks forward their new values into page script. Every script call goes through
 * InvokeScriptAsync, which checks that the editor is ready and takes _invokeScriptSemaphore. The
 * command helpers add a further check that no content load is pending. IeLagWorkaroundV2Async
 * refocuses the editor document, sends synthetic keystrokes and then restores the earlier
 * selection and scroll position. _executing_IeLagWorkaroundV2 stops that routine from running
 * twice at once.
 */
namespace Solridex.InScribe.Editor.CKEditor
{
    using System;
    using System.Diagnostics;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using Solridex.InScribe.Editor.CKEditor.Interop;
    using Solridex.InScribe.Editor.Common;

    public partial class CKEditorControl : UserControl, IEditor, IEditorComponentHost, IServiceProvider, IJavaScriptBridge, IIgnoreWordsList
    {
        /// <summary>
        /// Runs as async void, so the try/catch is what keeps a failing script call from escaping
        /// the callback; such failures go to OnException instead.
        /// </summary>
        private static async void ControlLeftMovesToBeginningOfPreviousWordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CKEditorControl self = d as CKEditorControl;
            if (self == null)
                return;

            try
            {
                bool oldValue = (bool)e.OldValue;
                bool newValue = (bool)e.NewValue;
                // Equal old and new values skip the script round trip entirely.
                if (oldValue == newValue)
                    return;

                await self.InvokeScriptAsync("setControlLeftMovesToBeginningOfPreviousWord", newValue);
            }
            catch (Exception ex)
            {
                self.OnException(ex);
            }
        }

        /// <summary>
        /// Same pattern as the left-arrow callback, but it calls the right-arrow script function.
        /// </summary>
        private static async void ControlRightMovesToBeginningOfNextWordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CKEditorControl self = d as CKEditorControl;
            if (self == null)
                return;

            try
            {
                bool oldValue = (bool)e.OldValue;
                bool newValue = (bool)e.NewValue;
                if (oldValue == newValue)
                    return;

                await self.InvokeScriptAsync("setControlRightMovesToBeginningOfNextWord", newValue);
            }
            catch (Exception ex)
            {
                self.OnException(ex);
            }
        }


        /// <summary>
        /// Returns null without touching the browser while the editor instance is not ready, so
        /// callers cannot tell that case apart from a script that itself returned null.
        /// </summary>
        private async Task<object> InvokeScriptAsync(string scriptName, params object[] args)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "InvokeScriptAsync: {0}", scriptName);
            try
            {
                if (!this.IsEditorInstanceReady())
                    return null;

                // Every script call waits its turn on this shared semaphore, including calls from
                // property callbacks and commands.
                await this._invokeScriptSemaphore.WaitAsync();
                try
                {
                    return this.webBrowser.InvokeScript(scriptName, args);
                }
                finally
                {
                    // Released in finally, so a throwing InvokeScript does not leave later callers
                    // waiting forever.
                    this._invokeScriptSemaphore.Release();
                }
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }


        private async Task<object> ExecuteCommandAsync(string command)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "ExecuteCommandAsync: {0}", command);
            try
            {
                // While new content is still being set, commands are dropped and return null
                // rather than acting on content about to be replaced.
                if (this.IsSetEditorContentPending())
                    return null;

                // Passes null explicitly so executeCommand always receives a command and a
                // parameter argument.
                return await this.InvokeScriptAsync("executeCommand", command, null);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }


        private async Task<object> ExecuteCommandAsync(string command, dynamic parameter)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "ExecuteCommandAsync: {0}", command);
            try
            {
                if (this.IsSetEditorContentPending())
                    return null;

                return await this.InvokeScriptAsync("executeCommand", command, parameter);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }


        /// <summary>
        /// Makes the body editable if needed and optionally puts the caret at the start of the
        /// body. It then records the scroll position and a bookmark of the current selection. Next
        /// it focuses the document window and the first .SolridexText element and sends Ctrl+A
        /// followed by Home, with pauses in between. Finally it puts the recorded selection and
        /// scroll position back.
        /// </summary>
        private async Task IeLagWorkaroundV2Async(bool justLoaded)
        {
            const uint VK_CONTROL = 0x11;
            const uint VK_A = 0x41;
            const uint VK_HOME = 0x24;

            this.traceSource.TraceEvent(TraceEventType.Start, 0, "IeLagWorkaroundV2Async");
            bool ownsFlag = false;
            try
            {
                try
                {
                    // A nested call throws here, but the inner catch absorbs the exception; its
                    // ownsFlag stays false, so its finally leaves the flag alone.
                    if (this._executing_IeLagWorkaroundV2)
                        throw new ApplicationException("Unexpectedly re-entering " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                    this._executing_IeLagWorkaroundV2 = true;
                    ownsFlag = true;

                    string lastSelectionBookmark = string.Empty;
                    Interop.IE.IHTMLDocument2 document = (Interop.IE.IHTMLDocument2)this.CkeDomDocument;
                    Interop.IE.DispHtmlDocument document5 = (Interop.IE.DispHtmlDocument)this.CkeDomDocument;
                    Interop.IE.IHTMLWindow2 window = document.parentWindow;
                    Interop.IE.IHTMLElement body = document.body;
                    Interop.IE.IHTMLElement2 body2 = Interop.IE.As<Interop.IE.IHTMLElement2>((Interop.IE.IDispatch)body);
                    Interop.IE.DispHtmlElement body5 = Interop.IE.As<Interop.IE.DispHtmlElement>((Interop.IE.IDispatch)body);
                    Interop.IE.IHTMLSelectionObject selection = document.selection;

                    // Editing needs contentEditable equal to "true" and a body that is not
                    // disabled; otherwise setReadOnly(false) is sent to the page.
                    if ((body5.contentEditable != "true") || (body5.disabled))
                    {
                        this.DirectInvokeScript("setReadOnly", false);
                    }

                    if (justLoaded)
                    {
                        // Collapsing a whole-body text range to its start and selecting it puts
                        // the caret at the very beginning of the document.
                        var empty = Interop.IE.As<Interop.IE.IHTMLBodyElement>((Interop.IE.IDispatch)body).createTextRange();
                        empty.collapse(true);
                        empty.select();
                    }

                    // Captured before the keystrokes, because Ctrl+A and Home move the selection
                    // and can scroll the body.
                    int scrollLeft = body2.scrollLeft;
                    int scrollTop = body2.scrollTop;

                    string type = selection.type;

                    // Only "None" and "Text" selections get a bookmark; any other type leaves the
                    // bookmark empty, and then no restore happens afterwards.
                    if ((type == "None") || (type == "Text"))
                    {
                        Interop.IE.IHTMLTxtRange selectionRange = Interop.IE.As<Interop.IE.IHTMLTxtRange>(selection.createRange());
                        if (selectionRange != null)
                        {
                            lastSelectionBookmark = selectionRange.getBookmark();
                        }
                    }

                    // Awaited between the steps so the browser gets a chance to process each
                    // keystroke before the next one is sent.
                    Func<Task> stall = () => TaskExtras.TimerYieldEx(1, 1000);

                    IntPtr hwnd;
                    ((Interop.IE.IOleWindow)document).GetWindow(out hwnd);
                    Interop.Win32.SetForegroundWindow(hwnd);
                    window.focus();

                    var elementcollection = document5.querySelectorAll(".SolridexText");
                    if (elementcollection.length > 0)
                    {
                        Interop.IE.As<Interop.IE.DispHtmlElement>(elementcollection.item(0)).focus();
                    }

                    await stall();
                    // Control is pressed before A and released after it, so the two presses form a
                    // single Ctrl+A chord.
                    KeyboardSend.KeyDown(VK_CONTROL, false);
                    KeyboardSend.KeyDown(VK_A, false);
                    KeyboardSend.KeyUp(VK_A, false);
                    KeyboardSend.KeyUp(VK_CONTROL, false);
                    await stall();
                    KeyboardSend.KeyDown(VK_HOME, true);
                    KeyboardSend.KeyUp(VK_HOME, true);
                    await stall();

                    // The selection is restored only when a bookmark was taken. scrollTo comes
                    // after select because selecting the range may itself scroll the view.
                    if (!string.IsNullOrEmpty(lastSelectionBookmark))
                    {
                        Interop.IE.IHTMLTxtRange range = Interop.IE.As<Interop.IE.IHTMLBodyElement>((Interop.IE.IDispatch)body).createTextRange();
                        range.moveToBookmark(lastSelectionBookmark);
                        range.select();
                        window.scrollTo(scrollLeft, scrollTop);
                    }

                    lastSelectionBookmark = null;
                    window = null;
                    body = null;
                    stall = null;
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                // Cleared only by the call that set it, so a rejected nested call leaves the flag
                // held by the call still in progress.
                if (ownsFlag)
                    this._executing_IeLagWorkaroundV2 = false;
                // The Stop event is traced on every exit path, including the early re-entry
                // rejection, so it always pairs with the Start event.
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
