using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The options window's resets to the defaults: what the user then confirms with OK.
    /// </summary>
    public static class OptionsDefaults
    {
        /// <summary>
        /// Each function key back to its default action, copied into the assignments the window
        /// shows so that what is bound to them follows.
        /// </summary>
        public static void ResetFunctionKeys(FunctionKeyAssignmentsViewModel keys)
        {
            FunctionKeyAssignments defaults = ModelFactory.CreateDefaultFunctionKeyAssignments();
            keys.F1 = defaults.F1;
            keys.F2 = defaults.F2;
            keys.F3 = defaults.F3;
            keys.F4 = defaults.F4;
            keys.F5 = defaults.F5;
            keys.F6 = defaults.F6;
            keys.F7 = defaults.F7;
            keys.F8 = defaults.F8;
            keys.F9 = defaults.F9;
            keys.F10 = defaults.F10;
            keys.F11 = defaults.F11;
            keys.F12 = defaults.F12;
        }

        /// <summary>
        /// The user's and the editor's spell check settings back to their defaults: no checking
        /// as one types, and the editor's rules on or off as they ship.
        /// </summary>
        public static void ResetSpellcheckSettings(SpellcheckSettingsViewModel spellcheckSettings, EditorSpellcheckSettingsViewModel editor)
        {
            spellcheckSettings.CapitalizeFirstLetterOfSentence = false;
            spellcheckSettings.SpellcheckAsYouType = false;

            editor.IgnoreCapitalizedWords = false;
            editor.IgnoreDomainNames = false;
            editor.IgnoreMixedCaseWords = false;
            editor.IgnoreWordsInAllCaps = false;
            editor.IgnoreWordsWithDigits = false;
            editor.ReportMixedCaseWords = false;
            editor.ReportWordsWithDigits = false;
            editor.SplitContractedWords = false;
            editor.CheckWordParts = false;
            editor.SuggestPhoeneticWords = true;
            editor.SuggestSplitWords = true;
            editor.IgnoreNumbers = true;
            editor.SplitHyphenatedWords = true;
            editor.AllowAccentedCaps = true;
            editor.AllowPossives = true;
            editor.ReportUncapitalizedWords = true;
            editor.ReportDoubledWords = true;
            editor.SuggestTypographicalWords = true;
            editor.CaseSensitive = true;
        }
    }
}
