/*
 * Keeps misspelling underlines in step with the editable document. The constructor subscribes to
 * new content and to changes in the ignore list. Attach then hooks keyup on the current document,
 * and every keyup or ignore-list change only restarts one timer. When that timer ticks, Recheck
 * drops the old underlines, walks the body word by word through SentrySpellChecker, and stores
 * each misspelling's markup range and highlight in document order. NextWord and PrevWord depend on
 * that order, and they work only while _document holds the attached document.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using Solridex.InScribe.Editor.Common.Spellchecking;
using Solridex.InScribe.Editor.Spellchecking.Sentry;
using static Solridex.InScribe.Editor.CKEditor.Interop.IE;

namespace Solridex.InScribe.Editor.CKEditor
{
    /// <summary>
    /// Spellcheck as you type: a short while after the user stops typing (or the content or the
    /// ignore list changes) every word of the editable document is checked and each misspelling
    /// is underlined with a highlight segment, which leaves the markup (and so the undo history)
    /// untouched. NextWord and PrevWord move the selection between the underlined words.
    /// </summary>
    internal sealed class Scayt : IDisposable
    {
        /// <summary>
        /// Debounce delay: each ScheduleRecheck restarts the full interval, so a recheck runs only
        /// once this long has passed with no keyup or change.
        /// </summary>
        private const int RECHECK_DELAY_MILLISECONDS = 500;

        /// <summary>
        /// Pairs the range that navigation selects with the highlight segment that
        /// ClearMisspellings has to remove.
        /// </summary>
        private class Misspelling
        {
            public MarkupRange Range;
            public IHighlightSegment Highlight;
        }

        private readonly CKEditorControl _editor;
        private readonly SentrySpellChecker _spellChecker = new SentrySpellChecker();
        /// <summary>
        /// Filled front to back by Recheck, so it stays in document order; NextWord's forward scan
        /// and PrevWord's backward scan rely on this.
        /// </summary>
        private readonly List<Misspelling> _misspellings = new List<Misspelling>();
        private readonly DispatcherTimer _recheckTimer;
        private readonly TraceSource _traceSource = new TraceSource("Scayt");
        /// <summary>
        /// Null while detached; the timer tick does nothing then.
        /// </summary>
        private IHTMLDocument2 _document;
        /// <summary>
        /// Disposing it unhooks the keyup callback from the document it was made for.
        /// </summary>
        private DomEventHandler _keyUpHandler;
        private bool _disposed;

        public Scayt(CKEditorControl editor)
        {
            this._editor = editor;
            // A DispatcherTimer ticks on the dispatcher of the thread that created it, so Recheck
            // runs on the same thread as the editor's document calls.
            this._recheckTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(RECHECK_DELAY_MILLISECONDS) };
            this._recheckTimer.Tick += this.OnRecheckTimerTick;
            // Each new content brings a new document, so Attach must run again.
            this._editor.AfterSetContent += this.OnAfterSetContent;
            ((IIgnoreWordsList)this._editor).Changed += this.OnIgnoreWordsChanged;

            // Until the first content is set there is no editable document to watch.
            if (this._editor.IsEditorInteractive())
            {
                this.Attach();
            }
        }

        public void Dispose()
        {
            // Repeated calls do nothing.
            if (this._disposed)
            {
                return;
            }

            this._disposed = true;
            // The timer is stopped before detaching, so no pending tick fires after Dispose.
            this._recheckTimer.Stop();
            this._editor.AfterSetContent -= this.OnAfterSetContent;
            ((IIgnoreWordsList)this._editor).Changed -= this.OnIgnoreWordsChanged;
            ComExt.ComTryInvoke(this.Detach);
        }

        /// <summary>
        /// Moves to the first underlined word at or after the caret; select keeps the word
        /// selected, otherwise the caret goes to its start.
        /// </summary>
        public void NextWord(bool select)
        {
            // The selection is collapsed to its end. When a misspelled word is already selected,
            // its start lies before that end, so the next word is found instead of the same one.
            IMarkupPointer caret = this.GetSelectionPointer(false);
            foreach (var misspelling in this._misspellings)
            {
                // Ranges whose pointers are no longer positioned are skipped.
                if (misspelling.Range.IsPositioned() && misspelling.Range.Start.IsRightOfOrEqualTo(caret))
                {
                    this.SelectRange(misspelling.Range, select);
                    return;
                }
            }
        }

        /// <summary>
        /// Moves to the last underlined word that ends before the caret.
        /// </summary>
        public void PrevWord(bool select)
        {
            // The selection is collapsed to its start. A selected word ends after that start and
            // is passed over, so repeated calls step backwards.
            IMarkupPointer caret = this.GetSelectionPointer(true);
            for (int i = this._misspellings.Count - 1; i >= 0; i--)
            {
                var misspelling = this._misspellings[i];
                if (misspelling.Range.IsPositioned() && !misspelling.Range.End.IsRightOf(caret))
                {
                    this.SelectRange(misspelling.Range, select);
                    return;
                }
            }
        }

        private void Attach()
        {
            // Drops the old document's keyup handler and underlines before switching to the new
            // document.
            this.Detach();
            this._document = (IHTMLDocument2)this._editor.CkeDomDocument;
            // Keyup only restarts the timer; the checking itself happens in the tick.
            var onKeyUp = new JavaScriptCallback((ref object result, object[] args) => this.ScheduleRecheck());
            this._keyUpHandler = new DomEventHandler(this._document, "onkeyup", onKeyUp);
            // New content is checked once without waiting for a key.
            this.ScheduleRecheck();
        }

        private void Detach()
        {
            // This must run while _document is still set, because ClearMisspellings needs it to
            // remove the segments.
            this.ClearMisspellings();
            if (this._keyUpHandler != null)
            {
                this._keyUpHandler.Dispose();
                this._keyUpHandler = null;
            }

            this._document = null;
        }

        /// <summary>
        /// A new document came with the content.
        /// </summary>
        private void OnAfterSetContent(object sender, EventArgs e)
        {
            ComExt.ComTryInvoke(this.Attach);
        }

        private void OnIgnoreWordsChanged(object sender, EventArgs e)
        {
            this.ScheduleRecheck();
        }

        private void ScheduleRecheck()
        {
            // Stopping before starting restarts the interval. For example, keys at 0, 300 and 700
            // ms give a single tick at about 1200 ms.
            this._recheckTimer.Stop();
            this._recheckTimer.Start();
        }

        private void OnRecheckTimerTick(object sender, EventArgs e)
        {
            // The timer is used one-shot; only ScheduleRecheck starts it again.
            this._recheckTimer.Stop();
            if (this._disposed || this._document == null)
            {
                return;
            }

            try
            {
                this.Recheck();
            }
            catch (COMException ex)
            {
                // The document went away (new content is being set); AfterSetContent attaches
                // again.
                this._traceSource.TraceEvent(TraceEventType.Warning, 0, "Recheck stopped: {0}", ex.Message);
            }
            catch (Exception ex)
            {
                // Other failures, including SpellcheckException from IsMisspelled, go to the
                // editor's exception handling.
                this._editor.OnException(ex);
            }
        }

        private void Recheck()
        {
            // Underlines are rebuilt from scratch on every pass.
            this.ClearMisspellings();

            // All three casts query the same COM document object for a different interface.
            var markupServices = (IMarkupServices)this._document;
            var displayServices = (IDisplayServices)this._document;
            var highlightServices = (IHighlightRenderingServices)this._document;
            // One wavy red underline style is shared by every segment added in this pass.
            IHTMLRenderStyle style = ((IHTMLDocument4)this._document).createRenderStyle(null);
            style.textDecoration = "underline";
            style.textUnderlineStyle = "wave";
            style.textDecorationColor = "red";

            string[] ignoreWords = ((IIgnoreWordsList)this._editor).Words;
            IHTMLTxtRange range = As<IHTMLBodyElement>(this._document.body).createTextRange();
            // Starts as an empty range at the beginning of the body.
            range.collapse(true);
            // moveEnd returns how many units it moved; 0 means the end of the body, which ends the
            // loop.
            while (range.moveEnd("word", 1) > 0)
            {
                string text = range.text ?? string.Empty;
                string word = text.Trim();
                // Units that are only whitespace are skipped.
                if (word.Length > 0 && this.IsMisspelled(word, ignoreWords))
                {
                    // The word unit takes the spaces after the word too; the underline does not.
                    IHTMLTxtRange wordRange = range.duplicate();
                    // For the unit "teh " leading and trailing blanks are counted: 0 leading, so
                    // the start stays, and 1 trailing, so the end moves back one character.
                    wordRange.moveStart("character", text.Length - text.TrimStart().Length);
                    wordRange.moveEnd("character", -(text.Length - text.TrimEnd().Length));
                    this.AddMisspelling(wordRange, markupServices, displayServices, highlightServices, style);
                }

                // Collapsing to the end makes the next moveEnd take the following word.
                range.collapse(false);
            }
        }

        private bool IsMisspelled(string word, string[] ignoreWords)
        {
            // Checks the single word from position 0 with no change list; the checker's own
            // ignore-all words still apply.
            CheckResult result = this._spellChecker.CheckText(word, ignoreWords, null, 0);
            if (result.Status == CheckResultStatus.Error)
            {
                throw new SpellcheckException("Spellcheck engine returned an error: {0}, word: {1}", result.StatusName, word);
            }

            // Every status other than these two counts, including capitalization, doubled-word and
            // auto-change results.
            return result.Status != CheckResultStatus.NoErrors && result.Status != CheckResultStatus.EndOfText;
        }

        private void AddMisspelling(IHTMLTxtRange wordRange, IMarkupServices markupServices, IDisplayServices displayServices, IHighlightRenderingServices highlightServices, IHTMLRenderStyle style)
        {
            IMarkupPointer start = markupServices.CreateMarkupPointer(false, true);
            IMarkupPointer end = markupServices.CreateMarkupPointer(true, true);
            // Sets both pointers to the edges of the trimmed word.
            markupServices.MovePointersToRange(wordRange, start, end);

            IDisplayPointer displayStart;
            displayServices.CreateDisplayPointer(out displayStart);
            // Highlight segments are placed with display pointers, so each markup pointer gets a
            // display counterpart.
            displayStart.MoveToMarkupPointer(start, null);
            IDisplayPointer displayEnd;
            displayServices.CreateDisplayPointer(out displayEnd);
            displayEnd.MoveToMarkupPointer(end, null);

            IHighlightSegment highlight;
            highlightServices.AddSegment(displayStart, displayEnd, style, out highlight);
            // The markup pointers are kept so NextWord and PrevWord can select the word until the
            // next Recheck replaces the list.
            this._misspellings.Add(new Misspelling { Range = MarkupRange.Create(start, end, true), Highlight = highlight });
        }

        private void ClearMisspellings()
        {
            // Without a document the segments cannot be removed here, but the list is still
            // emptied below.
            if (this._document != null && this._misspellings.Count > 0)
            {
                var highlightServices = (IHighlightRenderingServices)this._document;
                foreach (var misspelling in this._misspellings)
                {
                    // Each removal is wrapped separately, so one failed removal does not stop the
                    // rest.
                    ComExt.ComTryInvoke(() => highlightServices.RemoveSegment(misspelling.Highlight));
                }
            }

            this._misspellings.Clear();
        }

        private IMarkupPointer GetSelectionPointer(bool atStart)
        {
            var range = As<IHTMLTxtRange>(this._document.selection.createRange());
            range.collapse(atStart);
            var markupServices = (IMarkupServices)this._document;
            IMarkupPointer start = markupServices.CreateMarkupPointer(false, false);
            IMarkupPointer end = markupServices.CreateMarkupPointer(true, false);
            // The range is collapsed, so start and end land at the same place and only start is
            // returned.
            markupServices.MovePointersToRange(range, start, end);
            return start;
        }

        private void SelectRange(MarkupRange range, bool select)
        {
            IHTMLTxtRange textRange = As<IHTMLBodyElement>(this._document.body).createTextRange();
            ((IMarkupServices)this._document).MoveRangeToPointers(range.Start, range.End, textRange);
            if (!select)
            {
                // Collapsing to the start leaves the caret at the beginning of the word.
                textRange.collapse(true);
            }

            textRange.select();
        }
    }
}
