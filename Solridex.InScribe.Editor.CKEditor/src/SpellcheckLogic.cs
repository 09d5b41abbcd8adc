/*
 * Runs an interactive spell check over the body of an editor document and hosts the spell-check
 * engine for the settings and options dialog. SpellcheckAsync walks the body one block at a time
 * with markup pointers and turns each block into plain text, with '\n' at element boundaries. It
 * hands that text to the engine from a position, maps each hit back to a markup range, then pauses
 * on two handshakes with the consumer before applying the chosen action. SpellcheckProducer is the
 * object the consumer drives: it turns each pause into a task and carries the chosen Action and
 * NewWord back. The consumer sees OnStart, then OnShowUI and OnBadWord for each word, then
 * OnFinish, and must answer each request with ContinueWithUI or ContinueWithAction.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using Solridex.InScribe.Editor.CKEditor.Interop;
using Solridex.InScribe.Editor.Common.Spellchecking;
using Solridex.InScribe.Editor.Spellchecking.Sentry;
using static Solridex.InScribe.Editor.CKEditor.Interop.IE;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;

namespace Solridex.InScribe.Editor.CKEditor
{
    internal class SpellcheckLogic : IDisposable
    {
        /// <summary>
        /// Measured only while the session itself is working: the stopwatch is stopped and reset
        /// whenever the session waits for the user, so time spent in the consumer's dialogs does
        /// not count toward the 10000 ms prompt.
        /// </summary>
        private const int USER_EXPERIENCE_TIMEOUT = 10*1000; //milisecs

        private const string USER_EXPERIENCE_TIMEOUT_MESSAGE = "This spell check session is taking too long to finish. " +
                                        "Would you like to cancel it?";

        private const string USER_EXPERIENCE_TIMEOUT_MESSAGE_TITLE = "Spell Check";

        /// <summary>
        /// Handle given to the consumer. Each pause in the session becomes a TaskCompletionSource
        /// that the session awaits and the consumer completes through ContinueWithUI or
        /// ContinueWithAction. It also records how the session ended: succeeded, faulted or
        /// cancelled, and by whom.
        /// </summary>
        class SpellcheckProducer : ISpellcheckProducer
        {
            private Exception _exception;
            private bool _succeeded;
            private bool _cancelledByConsumer;
            private bool _cancellationRequested;
            private ISpellChecker _spellcheck;
            private SpellcheckCursor _finalCursorPosition;
            /// <summary>
            /// At most one pending action request at a time; ContinueWithAction clears it before
            /// completing it.
            /// </summary>
            private TaskCompletionSource<TaskExtras.Empty> _actionRequest;
            /// <summary>
            /// At most one pending UI request at a time; ContinueWithUI and RequestCancellation
            /// clear it.
            /// </summary>
            private TaskCompletionSource<TaskExtras.Empty> _uiRequest;
            /// <summary>
            /// Linked to the session token, so cancelling either the caller's token or this source
            /// cancels Token.
            /// </summary>
            private CancellationTokenSource _cts;
            private IEditorComponentHost _host;
            /// <summary>
            /// Two-way: the session writes the default action and replacement before asking, and
            /// ContinueWithAction overwrites them with the user's choice, which the session reads
            /// after its await resumes.
            /// </summary>
            public SpellcheckAction Action { get; set; }
            public string NewWord { get; set; }
            public bool IsRestartRequested { get; set; }

            private SpellcheckProducer()
            {
            }

            public SpellcheckProducer(IEditorComponentHost host, ISpellChecker spellcheck, CancellationToken token)
            {
                // The registration passes true for useSynchronizationContext, so
                // RequestCancellation is posted back to the context that registered it rather than
                // run on the thread that cancelled.
                _cts = CancellationTokenSource.CreateLinkedTokenSource(token);
                _cts.Token.Register(() => RequestCancellation(), true); //callback should run soon
                _spellcheck = spellcheck;
                _host = host;
                // The host must also implement IIgnoreWordsList, or this cast throws
                // InvalidCastException. Resetting here starts each session with an empty ignore
                // list.
                var ignoreWords = (IIgnoreWordsList)_host;
                ignoreWords.Reset();
            }

            private void Continue(Action action)
            {
                SynchronizationContext.Current.Post(_ => action(), null);
            }

            /// <summary>
            /// Returns a task that completes when the consumer calls ContinueWithAction, or is
            /// cancelled by RequestCancellation. A second call while one is still pending throws
            /// InvalidOperationException.
            /// </summary>
            public Task RequestActionAsync()
            {
                if (_actionRequest != null)
                {
                    throw new InvalidOperationException();
                }
                _actionRequest = new TaskCompletionSource<TaskExtras.Empty>();
                return _actionRequest.Task;
            }

            /// <summary>
            /// Same handshake as RequestActionAsync, but completed by ContinueWithUI. The session
            /// calls it before OnShowUI and once more before OnFinish.
            /// </summary>
            public Task RequestUiAsync()
            {
                if (_uiRequest != null)
                {
                    throw new InvalidOperationException();
                }
                _uiRequest = new TaskCompletionSource<TaskExtras.Empty>();
                return _uiRequest.Task;
            }

            public bool IsCancelledByConsumer { get { return _cancelledByConsumer; } }
            public SpellcheckCursor FinalCursorPosition { get { return _finalCursorPosition; } }

            public CancellationToken Token { get { return _cts.Token; } }

            /// <summary>
            /// Called once the session has walked the whole body, with the cursor position for the
            /// consumer to apply.
            /// </summary>
            public void SetSucceeded(SpellcheckCursor cursorPosition)
            {
                _finalCursorPosition = cursorPosition;
                _succeeded = true;
            }

            /// <summary>
            /// A non-null exception makes IsFaulted true, and so IsCompleted.
            /// </summary>
            public void SetFaulted(Exception e)
            {
                _exception = e;
            }

            /// <summary>
            /// Runs at most once. The flag is set before _cts.Cancel because cancelling fires the
            /// token callback registered in the constructor, which calls this method again. Pending
            /// requests are completed as cancelled, so any await on them in WaitForUser throws
            /// OperationCanceledException. The UI request is also cleared so the session's final
            /// RequestUiAsync before OnFinish does not throw.
            /// </summary>
            public void RequestCancellation()
            {
                if (_cancellationRequested)
                {
                    return;
                }
                _cancellationRequested = true;
                if (!_cts.IsCancellationRequested)
                {
                    _cts.Cancel();
                }
                if (_actionRequest != null)
                {
                    TaskExtras.PostTrySetCanceled(_actionRequest);
                }
                if (_uiRequest != null)
                {
                    TaskExtras.PostTrySetCanceled(_uiRequest);
                    _uiRequest = null;
                }
            }

            /// <summary>
            /// The session calls this right after Cancel, so cancellation unwinds it as an
            /// OperationCanceledException.
            /// </summary>
            public void ThrowIfCancellationRequested()
            {
                _cts.Token.ThrowIfCancellationRequested();
            }

            /// <summary>
            /// Does nothing when the host offers no IUndoManager service.
            /// </summary>
            public void Undo()
            {
                IUndoManager undo = _host.GetService<IUndoManager>();
                if (undo != null)
                {
                    undo.Undo();
                }
            }

            public void Restart()
            {
            }

            /// <summary>
            /// Called by the consumer once its UI is ready. The field is cleared before completing
            /// it, so the resumed session can issue its next RequestUiAsync without an
            /// InvalidOperationException. Yielding first lets this caller return before the
            /// session's continuation runs. Without a pending request the call is only traced.
            /// </summary>
            public async void ContinueWithUI()
            {
                if (_uiRequest == null)
                {
                    Trace.WriteLine("ContinueWithUI called unexpectedly.");
                    return;
                }
                var request = _uiRequest;
                _uiRequest = null;
                await Task.Yield(); //continue previous task on the thread pool.
                request.TrySetResult(TaskExtras.Empty.Value);
            }

            /// <summary>
            /// Action and NewWord are stored before the request is completed, because the session
            /// reads them as soon as its await resumes.
            /// </summary>
            public async void ContinueWithAction(SpellcheckAction action, string word)
            {
                if (_actionRequest == null)
                {
                    Trace.WriteLine("ContinueWithAction called unexpectedly.");
                    return;
                }
                var request = _actionRequest;
                _actionRequest = null;
                Action = action;
                NewWord = word;
                await Task.Yield(); //continue previous task on the thread pool.
                request.TrySetResult(TaskExtras.Empty.Value);
            }

            /// <summary>
            /// Cancellation started by the consumer, and also used by the session for the timeout
            /// prompt and for text changes. Only the first call records the cursor position. The
            /// flag makes the session's catch treat the resulting OperationCanceledException as a
            /// cancellation, not a fault.
            /// </summary>
            public void Cancel(SpellcheckCursor cursorPosition)
            {
                if (_cancelledByConsumer)
                {
                    return;
                }
                _cancelledByConsumer = true;
                _finalCursorPosition = cursorPosition;
                RequestCancellation();
            }

            public IList<string> GetSuggestions(string word)
            {
                return _spellcheck.GetSuggestions(word);
            }

            public bool ShowOptionsDialog(IntPtr parentWindow)
            {
                return _spellcheck.ShowOptionsDialog(parentWindow);
            }

            public void AddToDictionary(string word)
            {
                _spellcheck.AddToDictionary(word);
            }

            public void AddToChangeAll(string word, string replacement)
            {
                _spellcheck.AddToChangeAll(word, replacement);
            }

            /// <summary>
            /// Also added to the host's ignore list, which the constructor reset, so the host sees
            /// the same words ignored as the engine does in this session.
            /// </summary>
            public void AddToIgnoreAll(string word)
            {
                _spellcheck.AddToIgnoreAll(word);

                IIgnoreWordsList collection = (IIgnoreWordsList)_host;
                collection.Add(word);
            }

            public bool IsSucceeded
            {
                get { return _succeeded; }
            }

            /// <summary>
            /// True once any outcome has been recorded. A cancellation request counts even before
            /// the session has unwound.
            /// </summary>
            public bool IsCompleted
            {
                get { return IsSucceeded || IsCancellationRequested || IsFaulted; }
            }

            public bool IsCancellationRequested
            {
                get { return _cancellationRequested; }
            }

            public bool IsFaulted
            {
                get { return _exception != null; }
            }

            public Exception Error
            {
                get { return _exception; }
            }

            /// <summary>
            /// Only Undo depends on state: it needs an IUndoManager that reports CanUndo. Every
            /// other action is always allowed.
            /// </summary>
            public bool CanExecuteAction(SpellcheckAction action)
            {
                switch (action)
                {
                    case SpellcheckAction.Undo:
                        IUndoManager undo = _host.GetService<IUndoManager>();
                        if (undo == null)
                        {
                            return false;
                        }
                        return undo.CanUndo();
                    default:
                        return true;
                }
            }
        }


        /// <summary>
        /// Created lazily by EnsureSpellCheckerEngine and kept for the life of this object, shared
        /// by sessions and the settings helpers.
        /// </summary>
        private Solridex.InScribe.Editor.Spellchecking.Sentry.SentrySpellChecker _spellCheckerEngine;
        private IEditorComponentHost _editor;
        /// <summary>
        /// Replaced at the start of each SpellcheckAsync; the Cancel property acts on the most
        /// recent one.
        /// </summary>
        private CancellationTokenSource _cancellation;

        /// <summary>
        /// True while the session waits for the user, who may have moved the focus to the
        /// consumer's dialog.
        /// </summary>
        public bool IsBlocked { get; private set; }

        /// <summary>
        /// Setting true cancels the running session.
        /// </summary>
        public bool Cancel
        {
            // False before the first session, because no source exists yet.
            get { return this._cancellation != null && this._cancellation.IsCancellationRequested; }
            set
            {
                // Setting false, or setting true before any session, has no effect.
                if (value && this._cancellation != null)
                {
                    this._cancellation.Cancel();
                }
            }
        }

        public SpellcheckLogic(CKEditorControl editor)
        {
            // Kept as IEditorComponentHost; the producer later casts it to IIgnoreWordsList and
            // asks it for IUndoManager.
            _editor = editor;
        }

        IHTMLDocument2 GetDocument()
        {
            return (IHTMLDocument2)_editor.CkeDomDocument;
        }

        /// <summary>
        /// Returns a markup pointer at the start of the current selection: the range is collapsed
        /// to its start, so both pointers land on the same spot and either could be returned.
        /// Returns null when there is no selection object or its type is neither "None" nor "Text".
        /// </summary>
        IMarkupPointer GetSelectionPointer()
        {
            IHTMLDocument2 doc = GetDocument();
            IHTMLSelectionObject current = doc.selection;
            if (current != null)
            {
                string type = current.type;
                if (type == "None" || type == "Text")
                {
                    IHTMLTxtRange markupRange = IE.As<IHTMLTxtRange>(current.createRange());
                    markupRange.collapse( /*start*/true);
                    IMarkupServices markupServices = IE.As<IMarkupServices>((IDispatch)doc);
                    IMarkupPointer start;
                    markupServices.CreateMarkupPointer(/*start*/out start);
                    IMarkupPointer end;
                    markupServices.CreateMarkupPointer(/*end*/out end);
                    markupServices.MovePointersToRange(markupRange, start, end);
                    return end;
                }
            }
            return null;
        }

        /// <summary>
        /// A misspelled word located in the document. Range tracks the word in the markup, and
        /// StartPos/EndPos are its offsets in the extracted unit text. IsInitialized only checks
        /// that Range is set, while IsValid also needs its pointers to still be positioned.
        /// </summary>
        class BadWordSegment
        {
            public bool IsInitialized
            {
                get
                {
                    return Range != null;
                }
            }
            public bool IsValid
            {
                get
                {
                    if (Range == null) return false;
                    return Range.IsPositioned();
                }
            }
            public CheckResult Result { get; set; }
            public int StartPos { get; set; }
            public int EndPos { get; set; }

            public IHighlightSegment HighlightSegment { get; set; }

            public MarkupRange Range { get; set; }

            public IDisplayPointer DisplayStart { get; set; }
            public IDisplayPointer DisplayEnd { get; set; }

            /// <summary>
            /// Unpositions both pointers so they stop tracking the markup, then drops Range, so
            /// IsInitialized and IsValid become false. It is called after the word has been
            /// replaced, since the old pointers no longer frame it.
            /// </summary>
            public void Invalidate()
            {
                if (Range != null)
                {
                    var range = Range;
                    range.Start.Unposition();
                    range.End.Unposition();
                    Range = null; 
                }
            }
        }

        private static class Helpers
        {
            public static readonly string[] IGNORE_NODES = new[]
                                          {"style", "script", "wbr", "title", "img", "br", "hr", "meta", "link", "head", "xml", "#comment", "#cdata-section"};
            /// <summary>
            /// Appended to extracted text at element boundaries, so words in neighbouring elements
            /// do not run together. SEPARATOR_LENGTH keeps the remaining-length count in step, and
            /// the engine's positions count these characters too.
            /// </summary>
            public static readonly char SEPARATOR = '\n';
            public static readonly int SEPARATOR_LENGTH = 1;
            public static readonly string SC_IGNORE_ATTR = "solridex-sc-ignore";
        }

        private void EnsureSpellCheckerEngine()
        {
            // Lazy creation lets the settings helpers work before, or without, any session.
            if (_spellCheckerEngine == null)
            {
                _spellCheckerEngine = new SentrySpellChecker();
            }
        }

        //performs interactive spellcheck of the whole document, raising UI events for the consumer that must response async
        public async Task<bool> SpellcheckAsync(ISpellcheckConsumer consumer, CancellationToken token)
        {
            EnsureSpellCheckerEngine();
            // Restarted at the start of every session.
            _spellCheckerEngine.Restart();

            bool succeeded = false;

            // Linked so that both the caller's token and the Cancel property can stop this
            // session.
            _cancellation = CancellationTokenSource.CreateLinkedTokenSource(token);
            var producer = new SpellcheckProducer(_editor, _spellCheckerEngine, _cancellation.Token);

            IHTMLDocument2 document = (IHTMLDocument2)_editor.CkeDomDocument;

            var ds = IE.As<IDisplayServices>((IDispatch)document);
            var ms = IE.As<IMarkupServices>((IDispatch)document);

            IHTMLBodyElement body = IE.As<IHTMLBodyElement>((IDispatch)document.body);
            var bodyElement = IE.AsElement(body);

            // Bounds of the whole check: source sits just inside the opening body tag and
            // sourceEnd just inside the closing one.
            var source = ms.CreateMarkupPointer(false, true);
            var sourceEnd = ms.CreateMarkupPointer(true, true);
            source.MoveAdjacentToElement(bodyElement, _ELEMENT_ADJACENCY.ELEM_ADJ_AfterBegin);
            sourceEnd.MoveAdjacentToElement(bodyElement, _ELEMENT_ADJACENCY.ELEM_ADJ_BeforeEnd);
            IMarkupContainer container;
            source.GetContainer(out container);
            // Its version number is compared before and after each wait for the user to detect
            // edits made meanwhile.
            var markupContainer2 = (IMarkupContainer2)container;

            // An infinite delay that never completes unless the producer's token is cancelled, and
            // then ends as Canceled. It is the race partner that lets every user wait end on
            // cancellation.
            var cancellationTask = Task.Delay(-1, producer.Token);

            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            using (var waitCursor = new CKEditorControl.WaitCursor())
            {
                // Wraps every wait for the consumer. It hides the wait cursor and stops the
                // timeout clock, snapshots the body HTML and container version, and sets
                // IsBlocked. It then resumes when either the request or the cancellation task
                // finishes. If the version changed and the HTML really differs, the session is
                // cancelled with Restore; a version change with identical HTML is let through.
                Func<Task, Task> WaitForUser = async requestTask =>
                {
                    waitCursor.End();
                    stopWatch.Stop();
                    stopWatch.Reset();
                    try
                    {
                        string prevText = bodyElement.innerHTML;
                        int prevVersion = markupContainer2.GetVersionNumber();
                        IsBlocked = true;
                        try
                        {
                            // The outer await yields whichever task finished first, and the inner
                            // await rethrows its cancellation as OperationCanceledException.
                            await await Task.WhenAny(requestTask, cancellationTask);  //wait for user to do something
                        }
                        finally
                        {
                            IsBlocked = false;
                        }
                        // Yields once, honouring the token, before the version and HTML are read
                        // again.
                        await TaskExtras.TimerYield(0, producer.Token);
                        int newVersion = markupContainer2.GetVersionNumber();
                        if (prevVersion != newVersion)
                        {
                            if (prevText != bodyElement.innerHTML)
                            {
                                MessageBox.Show("The text has changed while spell-checking, cancelling...");
                                producer.Cancel(SpellcheckCursor.Restore);
                                producer.ThrowIfCancellationRequested();
                            }
                        }
                    }
                    finally
                    {
                        // Runs on every exit, including cancellation, so the wait cursor and
                        // timeout clock resume.
                        waitCursor.Begin();
                        stopWatch.Start();
                    }
                };

                // Called throughout text extraction and the word loop. It yields only when input
                // messages are queued, so long scans keep the UI responsive, and then checks the
                // token. After 10000 ms of work it asks the user: Yes cancels with Restore and
                // throws, while No restarts the clock from zero, so the question comes back after
                // another 10000 ms.
                Func<Task> YieldAndCheckForCancellation = async () =>
                {
                    if (Win32.AnyInputMessage())
                    {
                        await TaskExtras.TimerYield(0, producer.Token);
                    }
                    producer.Token.ThrowIfCancellationRequested();
                    if (stopWatch.ElapsedMilliseconds >= USER_EXPERIENCE_TIMEOUT)
                    {
                        waitCursor.End();
                        stopWatch.Stop();
                        stopWatch.Reset();
                        try
                        {
                            var res = MessageBox.Show(USER_EXPERIENCE_TIMEOUT_MESSAGE, USER_EXPERIENCE_TIMEOUT_MESSAGE_TITLE, MessageBoxButton.YesNo);
                            if (res == MessageBoxResult.Yes) 
                            {
                                producer.Cancel(SpellcheckCursor.Restore);
                                producer.ThrowIfCancellationRequested(); 
                            }
                        }
                        finally
                        {
                            waitCursor.Begin();
                            stopWatch.Start();
                        }
                    }
                    waitCursor.Begin();
                };

                #region MisspelledWord.ReplaceAs()

                // Asks the editor script to save a snapshot first, so the replacement lands as its
                // own undo step. The new text is written through a text range over the segment,
                // and the caret is left after it. The segment is invalidated afterwards because
                // its pointers no longer frame a word.
                Action<BadWordSegment, string> SelectAndReplaceText = (segment, text) =>
                {
                    _editor.DirectInvokeScript("ckeSaveSnapshot");

                    IHTMLTxtRange cur = body.createTextRange();
                    ms.MoveRangeToPointers(segment.Range.Start, segment.Range.End, cur);
                    cur.text = text;
                    cur.collapse(false);
                    cur.select();

                    segment.Invalidate();
                };

                #endregion

                // Selects the word so the user sees it while the consumer asks what to do.
                Action<BadWordSegment, string> SelectText = (segment, text) =>
                {
                    IHTMLTxtRange cur = body.createTextRange();
                    ms.MoveRangeToPointers(segment.Range.Start, segment.Range.End, cur);
                    cur.select();
                };

                #region MisspelledWord.MoveToNext()

                // Used for Ignore: it leaves the text as it is and puts the caret right after the
                // word. A null segment is ignored.
                Action<BadWordSegment> MoveToNextBadWord = (badWordSegment) =>
                {
                    if (badWordSegment != null)
                    {
                        IHTMLTxtRange cur = body.createTextRange();
                        ms.MoveRangeToPointers(badWordSegment.Range.Start, badWordSegment.Range.End, cur);
                        cur.collapse(false);
                        cur.select();
                    }
                }; 
                #endregion

                // Focuses the document window so the selections made during the session are shown.
                SetFocus();

                // Check-as-you-type is turned off for the session, and the auto-text setting is
                // saved and cleared. Both are put back after OnFinish has been answered.
                bool scaytWasEnabled = false;
                bool suspendAutotext = false;
                var ckEditor = _editor as CKEditorControl;
                if (ckEditor != null)
                {
                    scaytWasEnabled = ckEditor.IsScaytEnabled;
                    if (scaytWasEnabled)
                    {
                        ckEditor.IsScaytEnabled = false;
                    }
                    suspendAutotext = ckEditor.SuspendAutotext;
                    ckEditor.SuspendAutotext = false;
                }

                try
                {
                    // The consumer gets the producer before any text is read, so it can cancel or
                    // prepare its UI.
                    consumer.OnStart(producer);

                    // Checks text from position and returns the first problem, or null when the
                    // engine reports NoErrors or EndOfText. A DoubledWord gets an empty
                    // replacement, meaning deletion. AutoChange keeps the engine's replacement and
                    // fetches no suggestions. Every other problem gets suggestions with blank
                    // entries removed, an empty list in place of null, and the first suggestion as
                    // replacement when the engine's replacement equals the word. E.g. "teh" with
                    // replacement "teh" and suggestions ["the", "", "ten"] ends with ["the",
                    // "ten"] and replacement "the". Error and unknown statuses throw
                    // ApplicationException.
                    Func<string, int, CheckResult> CheckWord = (text, position) =>
                    {
                        CheckResult result = null;
                        bool repeat = true;
                        while (repeat)
                        {
                            producer.ThrowIfCancellationRequested();
                            CheckResult checkResult = _spellCheckerEngine.CheckText(text, null, null, position);
                            switch (checkResult.Status)
                            {
                                case CheckResultStatus.NoErrors:
                                case CheckResultStatus.EndOfText:
                                    repeat = false;
                                    break;
                                case CheckResultStatus.Misspelled:
                                case CheckResultStatus.AutoChange:
                                case CheckResultStatus.ConditionalChange:
                                case CheckResultStatus.Capitalization:
                                case CheckResultStatus.Hyphenation:
                                case CheckResultStatus.DoubledWord:
                                case CheckResultStatus.MixedCase:
                                case CheckResultStatus.MixedDigits:
                                    if (checkResult.Status == CheckResultStatus.DoubledWord)
                                    {
                                        checkResult.Replacement = string.Empty;
                                    }
                                    else if (checkResult.Status != CheckResultStatus.AutoChange)
                                    {
                                        checkResult.Suggestions = _spellCheckerEngine.GetSuggestions(checkResult.Word);
                                        if (checkResult.Suggestions != null)
                                        {
                                            checkResult.Suggestions.RemoveAll(s => string.IsNullOrWhiteSpace(s));
                                        }
                                        else
                                        {
                                            checkResult.Suggestions = new List<string>();
                                        }
                                        if (checkResult.Word == checkResult.Replacement && checkResult.Suggestions.Any())
                                        {
                                            checkResult.Replacement = checkResult.Suggestions[0];
                                        }
                                    }
                                    result = checkResult;
                                    repeat = false;
                                    break;
                                case CheckResultStatus.Error:
                                    throw new ApplicationException(string.Format("Spellcheck engine returned an error: {0}, word: {1}", checkResult.StatusName, checkResult.Word));
                                default:
                                    throw new ApplicationException(string.Format("Spellcheck engine returned unknown result for word: {0}", checkResult.Word));
                            }
                        }
                        return result;
                    };

                    // Reads text from start toward end and returns at most about length
                    // characters, with separators included in the count. It moves start itself,
                    // which AsBadWordSegment relies on to walk to a word. int.MaxValue means
                    // "until end", and then chunk sizes come from the markup-position distance
                    // instead. Each step reads a text run, skips markup or moves across an
                    // element, depending on its context type. E.g. with length 5, reading 2
                    // characters, a separator and 2 more characters brings remainLength to 0 and
                    // ends the loop.
                    Func<IMarkupPointer, IMarkupPointer, int, Task<string>> getAsMuchText = async (start, end, length) =>
                    {
                        if (length == 0) return string.Empty;
                        var sb = new StringBuilder();
                        sb.Length = 0;
                        char[] buf = new char[2048];
                        int remainLength = length;
                        // Holds the pointer's place before each read, so an overshooting chunk can
                        // be undone.
                        var previous = start.CopyMarkupPointer(true, true);
                        while (true)
                        {
                            // Checked each step, because extracting a large block can take many
                            // iterations.
                            await YieldAndCheckForCancellation();
                            if (start.IsRightOfOrEqualTo(end) || remainLength <= 0)
                                break;

                            IHTMLElement currentScope;
                            start.CurrentScope(out currentScope);
                            // When the pointer's current scope reports no layout, one separator is
                            // appended and the pointer jumps past the end of that element.
                            bool entersBlockLevel = currentScope != null && !currentScope.HasLayout();

                            if (entersBlockLevel)
                            {
                                sb.Append(Helpers.SEPARATOR);
                                remainLength -= Helpers.SEPARATOR_LENGTH;
                                start.MoveAdjacentToElement(currentScope,
                                    _ELEMENT_ADJACENCY.ELEM_ADJ_AfterEnd);
                                continue;
                            }

                            // The chunk is capped at the 2048-character buffer, and otherwise by
                            // the remaining length, or by the markup distance to end when reading
                            // without a limit.
                            int charCount = Math.Min(buf.Length, int.MaxValue != length
                                                ? remainLength
                                                : end.GetMarkupPosition() - start.GetMarkupPosition());
                            _MARKUP_CONTEXT_TYPE contextType;
                            previous.MoveToPointer(start);
                            // Moves right over one text run (up to charCount characters) or one
                            // piece of markup, and reports what it crossed in contextType. On
                            // return charCount holds the number of characters actually read.
                            start.Right(1, out contextType, out currentScope, ref charCount, buf);
                            if (charCount > 0)
                            {
                                // The chunk ran past end, so the pointer goes back and reads one
                                // character at a time until end. This keeps text beyond the unit
                                // out of the result.
                                if (start.IsRightOf(end))
                                {
                                    start.MoveToPointer(previous);
                                    while (start.IsLeftOf(end))
                                    {
                                        charCount = 1;
                                        start.Right(1, out contextType, out currentScope, ref charCount,
                                            buf);
                                        // Right reports zero characters at the end of the
                                        // document; without this break the loop would never reach
                                        // end.
                                        if (charCount == 0)
                                            break; //end of document
                                        sb.Append(buf[0]);
                                        --remainLength;
                                    }
                                }
                                else
                                {
                                    sb.Append(buf, 0, charCount);
                                    remainLength -= charCount; 
                                }
                            }

                            if (start.IsRightOfOrEqualTo(end) || remainLength <= 0)
                                break;

                            // A text run was read, so the next iteration reads again from the new
                            // position.
                            if (contextType == _MARKUP_CONTEXT_TYPE.CONTEXT_TYPE_Text)
                                continue;

                            if (contextType == _MARKUP_CONTEXT_TYPE.CONTEXT_TYPE_None)
                            {
                                //markup
                                var pos = start.GetMarkupPosition();
                                pos++;
                                start.MoveToMarkupPosition(pos);
                                continue;
                            }

                            // Leaving a scope moves the pointer past the element's end tag.
                            if (contextType == _MARKUP_CONTEXT_TYPE.CONTEXT_TYPE_ExitScope)
                            {
                                start.MoveAdjacentToElement(currentScope,
                                    _ELEMENT_ADJACENCY.ELEM_ADJ_AfterEnd);
                                continue;
                            }

                            if (contextType != _MARKUP_CONTEXT_TYPE.CONTEXT_TYPE_EnterScope)
                            {
                                continue;
                            }

                            _ELEMENT_TAG_ID tagId;
                            ms.GetElementTagId(currentScope, out tagId);

                            // For the inline formatting tags the pointer moves inside the element
                            // when it reports layout and past it otherwise, and in both cases no
                            // separator is added. Any other entered element adds a separator: BR
                            // and elements without layout are then skipped past, while the rest
                            // are entered.
                            switch (tagId)
                            {
                                case _ELEMENT_TAG_ID.TAGID_B:
                                case _ELEMENT_TAG_ID.TAGID_CITE:
                                case _ELEMENT_TAG_ID.TAGID_EM:
                                case _ELEMENT_TAG_ID.TAGID_FONT:
                                case _ELEMENT_TAG_ID.TAGID_I:
                                case _ELEMENT_TAG_ID.TAGID_SPAN:
                                case _ELEMENT_TAG_ID.TAGID_STRONG:
                                case _ELEMENT_TAG_ID.TAGID_SUB:
                                case _ELEMENT_TAG_ID.TAGID_SUP:
                                case _ELEMENT_TAG_ID.TAGID_U:
                                    if (currentScope.HasLayout())
                                    {
                                        start.MoveAdjacentToElement(currentScope,
                                            _ELEMENT_ADJACENCY.ELEM_ADJ_AfterBegin);
                                    }
                                    else
                                    {
                                        start.MoveAdjacentToElement(currentScope,
                                            _ELEMENT_ADJACENCY.ELEM_ADJ_AfterEnd);
                                    }
                                    continue;
                                default:
                                    if (tagId == _ELEMENT_TAG_ID.TAGID_BR || !currentScope.HasLayout())
                                    {
                                        sb.Append(Helpers.SEPARATOR);
                                        remainLength -= Helpers.SEPARATOR_LENGTH;
                                        start.MoveAdjacentToElement(currentScope,
                                            _ELEMENT_ADJACENCY.ELEM_ADJ_AfterEnd);
                                    }
                                    else
                                    {
                                        sb.Append(Helpers.SEPARATOR);
                                        remainLength -= Helpers.SEPARATOR_LENGTH;
                                        start.MoveAdjacentToElement(currentScope,
                                            _ELEMENT_ADJACENCY.ELEM_ADJ_AfterBegin);
                                    }
                                    continue;
                            }
                        }
                        return sb.ToString();
                    };

                    // Maps an engine hit back to markup by replaying the same extraction. Reading
                    // Position characters from the unit start moves a pointer to the word, and
                    // reading Word.Length more moves a copy to its end. E.g. for unit text "ab\ncd
                    // teh" and Position 6, the first read consumes "ab\ncd " and the second
                    // returns "teh". If the reread text differs from the word, null is returned
                    // and the caller throws "Unable to locate word".
                    Func<string, MarkupRange, CheckResult, Task<BadWordSegment>> AsBadWordSegment =
                        async (wholeText, rangeFromTo, badWord) =>
                        {
                            if (badWord == null) return null;

                            int wordLen = badWord.Word.Length;
                            int startPos = badWord.Position;
                            int endPos = startPos + wordLen;

                            //MoveCharacters works over elements that have layout, which will mess the string lengths
                            //so word pos is calculated manually
                            var badWordRange = rangeFromTo.Start.CopyMarkupPointer(false, true);

                            await getAsMuchText(badWordRange, rangeFromTo.End, startPos);
                            var endOfWordRange = badWordRange.CopyMarkupPointer(true, true);
                            var rereadWord = await getAsMuchText(endOfWordRange, rangeFromTo.End, wordLen);

                            if (rereadWord != badWord.Word) return null;

                            badWordRange.MoveToText();

                            var range = MarkupRange.Create(badWordRange, endOfWordRange, false);

                            // The start display pointer has left gravity and the end one right
                            // gravity, so text inserted at either edge falls inside the span they
                            // mark.
                            IDisplayPointer displayStart;
                            ds.CreateDisplayPointer(out displayStart);
                            displayStart.MoveToMarkupPointer(range.Start, null);
                            displayStart.SetPointerGravity(_POINTER_GRAVITY.POINTER_GRAVITY_Left);

                            IDisplayPointer displayEnd;
                            ds.CreateDisplayPointer(out displayEnd);
                            displayEnd.MoveToMarkupPointer(range.End, null);
                            displayEnd.SetPointerGravity(_POINTER_GRAVITY.POINTER_GRAVITY_Right);

#pragma warning disable 4014
                            range.SavePosition();

                            var result = new BadWordSegment
                            {
                                StartPos = startPos,
                                EndPos = endPos,
                                Result = badWord,
                                HighlightSegment = null,
                                Range = range,
                                DisplayStart = displayStart,
                                DisplayEnd = displayEnd
                            };
                            return result;
                        };

                    // Region to check; its Start is moved to the caret after an Undo, and the
                    // outer loop then begins again from there.
                    var regionRange = MarkupRange.Copy(source, sourceEnd, false);

                    bool resetCurRangePos;
                    // Each pass walks the region from regionRange.Start one block at a time; a
                    // pass is repeated only when Undo sets resetCurRangePos.
                    do
                    {
                        producer.ThrowIfCancellationRequested(); //just to make sure the blame lands within this function

                        bool doNextUnit = true;
                        resetCurRangePos = false;
                        // Starts empty at the region start; each unit then begins where the
                        // previous one ended.
                        var unitRange = MarkupRange.Copy(regionRange.Start, regionRange.Start, false);

                        // Extends the unit to the next block boundary. At or past the region end
                        // it is clamped there and marked as the last unit.
                        Action MoveUnitEnd = () =>
                        {
                            unitRange.End.MoveUnit(_MOVEUNIT_ACTION.MOVEUNIT_NEXTBLOCK);
                            if (unitRange.End.IsRightOfOrEqualTo(regionRange.End))
                            {
                                doNextUnit = false;
                                unitRange.End.MoveToPointer(regionRange.End);
                            }
                        };

                        while (doNextUnit)
                        {
                            unitRange.Start = unitRange.End.CopyMarkupPointer(false, true);
                            MoveUnitEnd();

                            // Offset in the unit text from which the next check starts. It is
                            // moved past every handled word, so the same word is not reported
                            // again, and it restarts at 0 for each unit.
                            int posLast = 0;

                            while (true)
                            {
                                await YieldAndCheckForCancellation();

                                IMarkupPointer unitStart = unitRange.Start.CopyMarkupPointer(false, true);
                                // Re-extracted on every pass because replacements change the
                                // unit's text. A copy is passed because getAsMuchText moves the
                                // pointer it is given.
                                string text = await getAsMuchText(unitStart, unitRange.End, int.MaxValue);

                                var checkResult = CheckWord(text, posLast);
                                if (checkResult == null)
                                {
                                    // No more problems in this unit, so the loop moves to the next
                                    // unit.
                                    break;
                                }

                                var badWord = await AsBadWordSegment(text, unitRange, checkResult);
                                if (badWord == null)
                                {
                                    throw new ApplicationException(string.Format("Unable to locate word: {0}", checkResult.Word));
                                }

                                // The engine's replacement is the default, kept for AutoChange and
                                // for Default answers.
                                producer.NewWord = checkResult.Replacement;
                                var needFocus = checkResult.Status != CheckResultStatus.AutoChange;
                                if (needFocus)
                                {
                                    producer.Action = SpellcheckAction.Default;
                                    // Two handshakes per word: first the consumer shows its UI and
                                    // calls ContinueWithUI, then the word is selected and the
                                    // consumer reports the user's choice through
                                    // ContinueWithAction.
                                    Task uiTask = producer.RequestUiAsync(); //requests UI
                                    consumer.OnShowUI(producer);
                                    await WaitForUser(uiTask);

                                    SelectText(badWord, checkResult.Word);

                                    producer.Action = SpellcheckAction.Default;
                                    producer.NewWord = checkResult.Replacement;
                                    Task task = producer.RequestActionAsync(); //requests user to perform an action on the UI
                                    consumer.OnBadWord(checkResult);
                                    await WaitForUser(task);
                                    // Default means the consumer gave no explicit action, so the
                                    // word is deleted when doubled and replaced with NewWord
                                    // otherwise.
                                    if (producer.Action == SpellcheckAction.Default)
                                    {
                                        if (checkResult.Status == CheckResultStatus.DoubledWord)
                                        {
                                            producer.Action = SpellcheckAction.Delete;
                                        }
                                        else
                                        {
                                            producer.Action = SpellcheckAction.Change;
                                        }
                                    }
                                }
                                else
                                {
                                    producer.Action = SpellcheckAction.AutoCorrect;
                                }
                                switch (producer.Action)
                                {
                                    // NewWord is added to the dictionary and then written over the
                                    // bad word.
                                    case SpellcheckAction.Add:
                                        producer.AddToDictionary(producer.NewWord);
                                        consumer.OnWordAddedToDictionary();
                                        // Adding to the dictionary still goes through Change,
                                        // with NewWord holding the word the user entered.
                                        goto case SpellcheckAction.Change;
                                    case SpellcheckAction.ChangeAll:
                                        // The pair is registered with the engine for later
                                        // occurrences, and this one is replaced now.
                                        producer.AddToChangeAll(checkResult.Word, producer.NewWord);
                                        goto case SpellcheckAction.Change;
                                    case SpellcheckAction.Delete:
                                        producer.NewWord = string.Empty;
                                        goto case SpellcheckAction.Change;
                                    case SpellcheckAction.Change:
                                    case SpellcheckAction.AutoCorrect:
                                        SelectAndReplaceText(badWord, producer.NewWord); //replaces and sets selection
                                        // The next check starts after the inserted text. E.g. a
                                        // word at 10 replaced by "the" resumes at 13, and a
                                        // deletion resumes at 10.
                                        posLast = checkResult.Position + producer.NewWord.Length;
                                        break;
                                    case SpellcheckAction.IgnoreAll:
                                        producer.AddToIgnoreAll(checkResult.Word);
                                        goto case SpellcheckAction.Ignore;
                                    case SpellcheckAction.Ignore:
                                        // Keeps NewWord consistent with what stays in the
                                        // document; the next check starts right after the word.
                                        producer.NewWord = checkResult.Word;
                                        MoveToNextBadWord(badWord);
                                        posLast = checkResult.Position + checkResult.Word.Length;
                                        break;
                                    case SpellcheckAction.Undo:
                                        if (producer.CanExecuteAction(SpellcheckAction.Undo))
                                        {
                                            // The caret is captured before undoing, and the outer
                                            // loop restarts from it with a fresh unit and posLast
                                            // 0. When Undo cannot run nothing changes, so the same
                                            // word is checked and shown again.
                                            regionRange.Start = GetSelectionPointer(); 
                                            producer.Undo();
                                            resetCurRangePos = true;
                                        }
                                        break;
                                    default:
                                        // Any action without a case here ends the session as a
                                        // fault through the catch below.
                                        throw new SpellcheckException("Unknown spellcheck UI action: {0}",
                                            producer.Action);
                                }

                                if (resetCurRangePos)
                                {
                                    break;
                                }
                            }

                            if (resetCurRangePos) break;
                        }
                    } while (resetCurRangePos);

                    // Reached only after every unit of the region has been checked without an
                    // exception.
                    producer.SetSucceeded(SpellcheckCursor.End);
                    succeeded = true;
                }
                catch (Exception e)
                {
                    // Unwraps nested AggregateExceptions down to the first non-aggregate inner
                    // exception.
                    while (e is AggregateException)
                        e = e.InnerException;
                    // Cancellation through producer.Cancel (by the consumer, the timeout prompt or
                    // a text change) is not a fault. Cancellation through the caller's token or
                    // the Cancel property, and any other exception, is recorded with SetFaulted.
                    // No exception leaves the method from here, so the caller sees only false.
                    if (!(e is OperationCanceledException) || !producer.IsCancelledByConsumer)
                    {
                        producer.SetFaulted(e);
                    }
                }

                waitCursor.End();
                // OnFinish always runs, after success, fault or cancellation. The method then
                // waits until the consumer calls ContinueWithUI; a cancelled wait is swallowed,
                // and any other exception propagates.
                var finish = producer.RequestUiAsync();
                consumer.OnFinish(producer);
                
                try
                {
                    await finish;
                }
                catch (Exception e)
                {
                    if (!TaskExtras.IsOperationCanceledException(e))
                    {
                        throw;
                    }
                }

                // Puts back the check-as-you-type and auto-text settings saved before the session.
                if (scaytWasEnabled)
                {
                    ckEditor.IsScaytEnabled = true;
                }
                ckEditor.SuspendAutotext = suspendAutotext;
            } //using waitCursor

            // True only if the whole region was checked; a fault or cancellation returns false.
            return succeeded;
        }

        #region getBookmark / moveToBookmark/execCommand
        /// <summary>
        /// Returns the current text selection as a bookmark string for
        /// RestoreSelectionFromBookmark. It returns null when there is no text or caret selection,
        /// and COM failures are traced and also return null.
        /// </summary>
        [DebuggerNonUserCode]
        internal string GetSelectionBookmark()
        {
            try
            {
                var document = GetDocument();

                IHTMLSelectionObject selection = document.selection;
                if (selection != null)
                {
                    string type = selection.type;
                    if (type == "None" || type == "Text")
                    {
                        IHTMLTxtRange range = IE.As<IHTMLTxtRange>(selection.createRange());
                        if (range != null)
                        {
                            return range.getBookmark();
                        }
                    }
                }

                return null;
            }
            catch (COMException ex)
            {
                Trace.TraceError(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Clears the selection and moves a new range to the bookmark. With a null or empty
        /// bookmark it selects the range created from the emptied selection.
        /// </summary>
        internal void RestoreSelectionFromBookmark(string bookmark)
        {
            IHTMLDocument2 document = GetDocument();
            var selection = document.selection;
            selection.empty();
            var range = IE.As<IHTMLTxtRange>(selection.createRange());
            if (!string.IsNullOrEmpty(bookmark))
                range.moveToBookmark(bookmark);
            range.select();
        }

        public void Dispose()
        {
        }

        #endregion

        /// <summary>
        /// Focuses the window that holds the edited document.
        /// </summary>
        internal void SetFocus()
        {
            IHTMLDocument2 document = GetDocument();
            IHTMLWindow2 parentWindow = document.parentWindow;
            parentWindow.focus();
        }

        /// <summary>
        /// Shows the engine's options dialog owned by the application's main window, so
        /// Application.Current.MainWindow must be set. Returns the engine's result.
        /// </summary>
        public bool ShowSpellcheckOptionsDialogHelper()
        {
            EnsureSpellCheckerEngine();
            var parentWindow = new WindowInteropHelper(Application.Current.MainWindow).Handle;
            return _spellCheckerEngine.ShowOptionsDialog(parentWindow);
        }

        /// <summary>
        /// Like the other settings helpers, this creates the engine first if needed, so it works
        /// before any spell check has run.
        /// </summary>
        public DictionarySettings GetDictionarySettingsHelper()
        {
            EnsureSpellCheckerEngine();
            return _spellCheckerEngine.GetDictionarySettings();
        }

        public SpellcheckSettings GetSpellcheckingSettingsHelper()
        {
            EnsureSpellCheckerEngine();
            return _spellCheckerEngine.GetSpellcheckingSettings();
        }

        public void SetDictionarySettingsHelper(DictionarySettings dictionarySettings)
        {
            EnsureSpellCheckerEngine();
            _spellCheckerEngine.SetDictionarySettings(dictionarySettings);
        }

        public void SetSpellcheckingSettingsHelper(SpellcheckSettings spellcheckingSettings)
        {
            EnsureSpellCheckerEngine();
            _spellCheckerEngine.SetSpellcheckingSettings(spellcheckingSettings);
        }

        /// <summary>
        /// Goes to a static method of the engine class, so no engine instance is created or needed.
        /// </summary>
        public void SetStedmansDictionaryHelper(string dictionaryPath)
        {
            SentrySpellChecker.SetStedmansDictionary(dictionaryPath);
        }
    }
}
