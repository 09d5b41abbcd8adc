/*
 * Controls a spellcheck run: status flags with an Error for faults, continuing by UI or by an
 * action on a word, cancelling to a cursor placement, restarting, plus dictionary helpers.
 */
using System;
using System.Collections.Generic;

namespace Solridex.InScribe.Editor.Common.Spellchecking
{
    public interface ISpellcheckProducer
    {
        bool IsSucceeded { get; }
        bool IsCompleted { get; }
        bool IsCancellationRequested { get; }
        bool IsFaulted { get; }
        Exception Error { get; }
        void Restart();
        void ContinueWithUI();
        void ContinueWithAction(SpellcheckAction action, string word);
        void Cancel(SpellcheckCursor cursorPosition);
        IList<string> GetSuggestions(string word);
        bool ShowOptionsDialog(IntPtr parentWindow);
        void AddToDictionary(string word);
        void AddToChangeAll(string word, string replacement);
        void AddToIgnoreAll(string word);
        /// <summary>
        /// Answers per SpellcheckAction value, the same enum ContinueWithAction takes.
        /// </summary>
        bool CanExecuteAction(SpellcheckAction action);
    }
}
