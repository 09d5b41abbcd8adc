/*
 * Holds the spell checker's options as plain on/off flags with no logic of their own. Each starts
 * false, as any bool does, until a caller sets it.
 */
namespace Solridex.InScribe.Editor.Common.Spellchecking
{
    /// <summary>
    /// The spell checker's options. AllowPossives and SuggestPhoeneticWords are spelled as the
    /// settings that store them are.
    /// </summary>
    public class SpellcheckSettings
    {
        /// <summary>
        /// Each flag is independent. Setting one of a pair such as IgnoreMixedCaseWords and
        /// ReportMixedCaseWords leaves the other unchanged, because no property here reads or
        /// adjusts another.
        /// </summary>
        public bool AllowAccentedCaps { get; set; }
        public bool AllowPossives { get; set; }
        public bool CaseSensitive { get; set; }
        public bool CheckWordParts { get; set; }
        public bool IgnoreCapitalizedWords { get; set; }
        public bool IgnoreDomainNames { get; set; }
        public bool IgnoreMixedCaseWords { get; set; }
        public bool IgnoreNumbers { get; set; }
        public bool IgnoreWordsInAllCaps { get; set; }
        public bool IgnoreWordsWithDigits { get; set; }
        public bool ReportDoubledWords { get; set; }
        public bool ReportMixedCaseWords { get; set; }
        public bool ReportUncapitalizedWords { get; set; }
        public bool ReportWordsWithDigits { get; set; }
        public bool SplitContractedWords { get; set; }
        public bool SplitHyphenatedWords { get; set; }
        public bool SuggestPhoeneticWords { get; set; }
        public bool SuggestSplitWords { get; set; }
        public bool SuggestTypographicalWords { get; set; }
    }
}
