/*
 * Adapts the static functions of the Sentry engine to ISpellChecker. Its only per-instance state
 * is two session lists: ignore-all and change-all. CheckText calls CheckString from a position and
 * turns the returned bits into a CheckResult through SetStatus. It then applies the change lists,
 * and after them the ignore lists; an ignored word is skipped and the scan continues after it.
 * CheckAllText calls CheckText again and again, starting each time after the last finding.
 * Settings move between the engine and SpellcheckSettings through reflection over the
 * OptionsBySetting names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Solridex.InScribe.Editor.Common.Spellchecking;

namespace Solridex.InScribe.Editor.Spellchecking.Sentry
{
    /// <summary>
    /// The spell checker over the Sentry engine's process-wide session (GetSid): its lexicon
    /// folders and files are the dictionary settings, its options the spellcheck settings, and
    /// the selected user lexicon takes words added to the dictionary. Ignore-all and change-all
    /// last until Restart.
    /// </summary>
    public class SentrySpellChecker : ISpellChecker
    {
        /// <summary>
        /// The most suggestions asked of the engine for one word.
        /// </summary>
        private const int SUGGESTION_COUNT = 16;

        /// <summary>
        /// Lexicon file lists travel to and from the engine as one comma-separated string.
        /// </summary>
        private const char FILE_LIST_SEPARATOR = ',';

        /// <summary>
        /// Maps each SpellcheckSettings property name to its engine option bit. The Get and Set
        /// methods look properties up by these exact strings, so a key that names no bool property
        /// makes those calls throw, because GetProperty returns null.
        /// </summary>
        private static readonly KeyValuePair<string, uint>[] OptionsBySetting =
        {
            new KeyValuePair<string, uint>("AllowAccentedCaps", SpellingCheckerEngine.ALLOW_ACCENTED_CAPS_OPT),
            new KeyValuePair<string, uint>("AllowPossives", SpellingCheckerEngine.STRIP_POSSESSIVES_OPT),
            new KeyValuePair<string, uint>("CaseSensitive", SpellingCheckerEngine.CASE_SENSITIVE_OPT),
            new KeyValuePair<string, uint>("CheckWordParts", SpellingCheckerEngine.SPLIT_WORDS_OPT),
            new KeyValuePair<string, uint>("IgnoreCapitalizedWords", SpellingCheckerEngine.IGNORE_CAPPED_WORD_OPT),
            new KeyValuePair<string, uint>("IgnoreDomainNames", SpellingCheckerEngine.IGNORE_DOMAIN_NAME_OPT),
            new KeyValuePair<string, uint>("IgnoreMixedCaseWords", SpellingCheckerEngine.IGNORE_MIXED_CASE_OPT),
            new KeyValuePair<string, uint>("IgnoreNumbers", SpellingCheckerEngine.IGNORE_NON_ALPHA_WORD_OPT),
            new KeyValuePair<string, uint>("IgnoreWordsInAllCaps", SpellingCheckerEngine.IGNORE_ALL_CAPS_WORD_OPT),
            new KeyValuePair<string, uint>("IgnoreWordsWithDigits", SpellingCheckerEngine.IGNORE_MIXED_DIGITS_OPT),
            new KeyValuePair<string, uint>("ReportDoubledWords", SpellingCheckerEngine.REPORT_DOUBLED_WORD_OPT),
            new KeyValuePair<string, uint>("ReportMixedCaseWords", SpellingCheckerEngine.REPORT_MIXED_CASE_OPT),
            new KeyValuePair<string, uint>("ReportUncapitalizedWords", SpellingCheckerEngine.REPORT_UNCAPPED_OPT),
            new KeyValuePair<string, uint>("ReportWordsWithDigits", SpellingCheckerEngine.REPORT_MIXED_DIGITS_OPT),
            new KeyValuePair<string, uint>("SplitContractedWords", SpellingCheckerEngine.SPLIT_CONTRACTED_WORDS_OPT),
            new KeyValuePair<string, uint>("SplitHyphenatedWords", SpellingCheckerEngine.SPLIT_HYPHENATED_WORDS_OPT),
            new KeyValuePair<string, uint>("SuggestPhoeneticWords", SpellingCheckerEngine.SUGGEST_PHONETIC_OPT),
            new KeyValuePair<string, uint>("SuggestSplitWords", SpellingCheckerEngine.SUGGEST_SPLIT_WORDS_OPT),
            new KeyValuePair<string, uint>("SuggestTypographicalWords", SpellingCheckerEngine.SUGGEST_TYPOGRAPHICAL_OPT),
        };

        /// <summary>
        /// Compared with the default string comparer, so matching is case-sensitive.
        /// </summary>
        private readonly HashSet<string> _ignoreAll = new HashSet<string>();
        /// <summary>
        /// Maps a word to its replacement; a later AddToChangeAll for the same word overwrites the
        /// earlier one.
        /// </summary>
        private readonly Dictionary<string, string> _changeAll = new Dictionary<string, string>();

        /// <summary>
        /// Recorded only: the engine takes its language from the lexicons it has open.
        /// </summary>
        public string Language { private get; set; }

        public bool ProvideSuggestions { get; set; }

        private static short SessionId
        {
            // The engine's session id is read again on every use; it is not cached.
            get { return SpellingCheckerEngine.GetSid(); }
        }

        public void Restart()
        {
            // Only the session lists are cleared; engine options and lexicons stay as they are.
            this._ignoreAll.Clear();
            this._changeAll.Clear();
        }

        public List<string> GetSuggestions(string word)
        {
            string[] suggestions;
            short[] scores;
            short result = SpellingCheckerEngine.Suggest(SessionId, word, SpellingCheckerEngine.GetMinSuggestDepth(), out suggestions, out scores, SUGGESTION_COUNT);
            // A negative engine result is an error code and gives no suggestions.
            if (result < 0)
            {
                return new List<string>();
            }

            // Empty slots in the engine's fixed-size answer are dropped.
            return suggestions.Where(s => !string.IsNullOrEmpty(s)).ToList();
        }

        public List<CheckResult> CheckAllText(string text, IEnumerable<string> ignoreList, Dictionary<string, string> changeList)
        {
            var results = new List<CheckResult>();
            int position = 0;
            while (true)
            {
                CheckResult result = this.CheckText(text, ignoreList, changeList, position);
                // No finding remains, so the list collected so far is the answer; it is empty for
                // clean text.
                if (result.Status == CheckResultStatus.NoErrors || result.Status == CheckResultStatus.EndOfText)
                {
                    return results;
                }

                results.Add(result);
                // An error is kept as the last item and ends the scan.
                if (result.Status == CheckResultStatus.Error)
                {
                    return results;
                }

                // The next search starts after the word. For "teh" at 10 it starts at 13; an empty
                // word at 10 still moves it to 11, so the loop always advances.
                position = result.Position + Math.Max(result.Word.Length, 1);
            }
        }

        /// <summary>
        /// Words on the ignore list (given or ignore-all) are passed over; words on the change list
        /// (given or change-all) come back as AutoChange with their replacement.
        /// </summary>
        public CheckResult CheckText(string text, IEnumerable<string> ignoreList, Dictionary<string, string> changeList, int position)
        {
            // A fresh set per call, so neither the caller's list nor _ignoreAll is changed.
            var ignored = new HashSet<string>(this._ignoreAll);
            if (ignoreList != null)
            {
                ignored.UnionWith(ignoreList);
            }

            // cursor is passed by reference to CheckString, and Position records its value after
            // the call.
            int cursor = position;
            while (true)
            {
                // New builders on each pass keep a word from an earlier pass from carrying over.
                var errWord = new StringBuilder();
                var otherWord = new StringBuilder();
                short code = SpellingCheckerEngine.CheckString(SessionId, text, ref cursor, ref errWord, ref otherWord);
                var result = new CheckResult
                {
                    Word = errWord.ToString(),
                    Position = cursor,
                    Replacement = otherWord.ToString(),
                };
                SetStatus(result, code);

                if (result.Status == CheckResultStatus.NoErrors || result.Status == CheckResultStatus.EndOfText || result.Status == CheckResultStatus.Error)
                {
                    return result;
                }

                string replacement;
                // The given change list is checked before _changeAll. A change-list match wins
                // even when the word is also on an ignore list.
                if ((changeList != null && changeList.TryGetValue(result.Word, out replacement)) || this._changeAll.TryGetValue(result.Word, out replacement))
                {
                    result.Status = CheckResultStatus.AutoChange;
                    result.StatusName = "CHANGE_ALL";
                    result.Replacement = replacement;
                    return result;
                }

                if (!ignored.Contains(result.Word))
                {
                    // Suggestions are fetched only for the remaining findings, not for auto-change
                    // or doubled-word results.
                    if (this.ProvideSuggestions && result.Status != CheckResultStatus.AutoChange && result.Status != CheckResultStatus.DoubledWord)
                    {
                        result.Suggestions = this.GetSuggestions(result.Word);
                    }

                    return result;
                }

                // The word is ignored: the scan resumes just after it, advancing at least one
                // character as in CheckAllText.
                cursor += Math.Max(result.Word.Length, 1);
            }
        }

        /// <summary>
        /// The engine's result is a set of bits, or a negative error code; the strongest finding
        /// (the first in this list) gives the status.
        /// </summary>
        private static readonly Tuple<short, CheckResultStatus, string>[] StatusByResult =
        {
            Tuple.Create(SpellingCheckerEngine.END_OF_TEXT_RSLT, CheckResultStatus.EndOfText, "END_OF_TEXT_RSLT"),
            Tuple.Create(SpellingCheckerEngine.DOUBLED_WORD_RSLT, CheckResultStatus.DoubledWord, "DOUBLED_WORD_RSLT"),
            Tuple.Create(SpellingCheckerEngine.AUTO_CHANGE_WORD_RSLT, CheckResultStatus.AutoChange, "AUTO_CHANGE_WORD_RSLT"),
            Tuple.Create(SpellingCheckerEngine.CONDITIONALLY_CHANGE_WORD_RSLT, CheckResultStatus.ConditionalChange, "CONDITIONALLY_CHANGE_WORD_RSLT"),
            Tuple.Create(SpellingCheckerEngine.MISSPELLED_WORD_RSLT, CheckResultStatus.Misspelled, "MISSPELLED_WORD_RSLT"),
            Tuple.Create(SpellingCheckerEngine.UNCAPPED_WORD_RSLT, CheckResultStatus.Capitalization, "UNCAPPED_WORD_RSLT"),
            Tuple.Create(SpellingCheckerEngine.MIXED_CASE_WORD_RSLT, CheckResultStatus.MixedCase, "MIXED_CASE_WORD_RSLT"),
            Tuple.Create(SpellingCheckerEngine.MIXED_DIGITS_WORD_RSLT, CheckResultStatus.MixedDigits, "MIXED_DIGITS_WORD_RSLT"),
        };

        private static void SetStatus(CheckResult result, short code)
        {
            // Any negative code is an error, and its StatusName is the number itself, for example
            // "-3".
            if (code < 0)
            {
                result.Status = CheckResultStatus.Error;
                result.StatusName = code.ToString();
                return;
            }

            // The first entry whose bit is set wins; a code with both the doubled-word and
            // misspelled bits gives DoubledWord. A code with none of the listed bits gives
            // NoErrors.
            var found = StatusByResult.FirstOrDefault(s => (code & s.Item1) != 0);
            result.Status = found == null ? CheckResultStatus.NoErrors : found.Item2;
            result.StatusName = found == null ? "OK_RSLT" : found.Item3;
        }

        /// <summary>
        /// A negative engine result is one of its error codes; anything else is the dialog closing.
        /// </summary>
        public bool ShowOptionsDialog(IntPtr parentWindow)
        {
            return SpellingCheckerEngine.OptionsDlg(parentWindow) >= 0;
        }

        /// <summary>
        /// Goes into the selected user lexicon as a correctly spelled word.
        /// </summary>
        public void AddToDictionary(string word)
        {
            var fileName = new StringBuilder();
            // The selected user lexicon's file name is read first, then its id; a negative id
            // means it is not open.
            SpellingCheckerEngine.GetSelUserLexFile(ref fileName);
            short lexId = SpellingCheckerEngine.GetLexId(fileName.ToString());
            if (lexId < 0)
            {
                throw new InvalidOperationException(string.Format("No user dictionary is open to add \"{0}\" to (error {1}).", word, lexId));
            }

            // The word is added with the IGNORE action and an empty second word.
            short result = SpellingCheckerEngine.AddToLex(SessionId, lexId, word, SpellingCheckerEngine.LexActions.IGNORE, string.Empty);
            if (result < 0)
            {
                throw new InvalidOperationException(string.Format("Adding \"{0}\" to the user dictionary failed (error {1}).", word, result));
            }
        }

        public void AddToChangeAll(string word, string replacement)
        {
            this._changeAll[word] = replacement;
        }

        public void AddToIgnoreAll(string word)
        {
            this._ignoreAll.Add(word);
        }

        public DictionarySettings GetDictionarySettings()
        {
            var userPath = new StringBuilder();
            var mainPath = new StringBuilder();
            var userFiles = new StringBuilder();
            var mainFiles = new StringBuilder();
            // Each builder is filled in through its ref argument.
            SpellingCheckerEngine.GetUserLexPath(ref userPath);
            SpellingCheckerEngine.GetMainLexPath(ref mainPath);
            SpellingCheckerEngine.GetUserLexFiles(ref userFiles);
            SpellingCheckerEngine.GetMainLexFiles(ref mainFiles);

            return new DictionarySettings
            {
                UserDictionaryPath = userPath.ToString(),
                CompiledDictionaryPath = mainPath.ToString(),
                CurrentUserDictionaries = SplitFileList(userFiles.ToString()),
                CurrentCompiledDictionaries = SplitFileList(mainFiles.ToString()),
            };
        }

        /// <summary>
        /// The engine reopens its lexicons from the new folders and files.
        /// </summary>
        public void SetDictionarySettings(DictionarySettings settings)
        {
            // Null paths are sent as empty strings and null lists as an empty file list.
            SpellingCheckerEngine.SetUserLexPath(settings.UserDictionaryPath ?? string.Empty);
            SpellingCheckerEngine.SetMainLexPath(settings.CompiledDictionaryPath ?? string.Empty);
            // A list such as "one", "two" goes to the engine as "one,two".
            SpellingCheckerEngine.SetUserLexFiles(string.Join(FILE_LIST_SEPARATOR.ToString(), settings.CurrentUserDictionaries ?? new List<string>()));
            SpellingCheckerEngine.SetMainLexFiles(string.Join(FILE_LIST_SEPARATOR.ToString(), settings.CurrentCompiledDictionaries ?? new List<string>()));
            // Comes after all four setters, so the reopen uses every new value.
            SpellingCheckerEngine.ResetLex();
        }

        public SpellcheckSettings GetSpellcheckingSettings()
        {
            var settings = new SpellcheckSettings();
            short sid = SessionId;
            foreach (var option in OptionsBySetting)
            {
                // A non-zero option value reads as true.
                typeof(SpellcheckSettings).GetProperty(option.Key).SetValue(settings, SpellingCheckerEngine.GetOption(sid, option.Value) != 0);
            }

            return settings;
        }

        public void SetSpellcheckingSettings(SpellcheckSettings settings)
        {
            short sid = SessionId;
            foreach (var option in OptionsBySetting)
            {
                // The property value is cast to bool, so each mapped property must be a bool.
                bool on = (bool)typeof(SpellcheckSettings).GetProperty(option.Key).GetValue(settings);
                SpellingCheckerEngine.SetOption(sid, option.Value, on ? 1u : 0u);
            }
        }

        /// <summary>
        /// The Stedman's medical dictionary is a folder of compiled lexicons, so it becomes the
        /// folder the compiled dictionaries are opened from.
        /// </summary>
        public static void SetStedmansDictionary(string dictionaryPath)
        {
            SpellingCheckerEngine.SetMainLexPath(dictionaryPath);
            // Reopens the lexicons so the new folder takes effect.
            SpellingCheckerEngine.ResetLex();
        }

        private static List<string> SplitFileList(string fileList)
        {
            // "a, b,,c" becomes "a", "b", "c": empty entries are dropped and each name is trimmed.
            return fileList.Split(new[] { FILE_LIST_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries).Select(f => f.Trim()).ToList();
        }
    }
}
