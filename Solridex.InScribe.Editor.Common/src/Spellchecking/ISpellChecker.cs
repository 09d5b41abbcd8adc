/*
 * Spelling engine contract: checks whole text or text from a position, given caller-supplied
 * ignore words and a word-to-replacement map, and also offers suggestions and user dictionary
 * updates.
 */
using System;
using System.Collections.Generic;

namespace Solridex.InScribe.Editor.Common.Spellchecking
{
    public interface ISpellChecker
    {
        /// <summary>
        /// Language is write-only, so there is no getter to read it back.
        /// </summary>
        string Language { set; }
        bool ProvideSuggestions { get; set; }
        List<string> GetSuggestions(string word);
        List<CheckResult> CheckAllText(string text, IEnumerable<string> ignoreList, Dictionary<string, string> changeList);
        CheckResult CheckText(string text, IEnumerable<string> ignoreList, Dictionary<string, string> changeList, int position);
        bool ShowOptionsDialog(IntPtr parentWindow);
        void AddToDictionary(string word);
        void AddToChangeAll(string word, string replacement);
        void AddToIgnoreAll(string word);
        void Restart();
    }
}
