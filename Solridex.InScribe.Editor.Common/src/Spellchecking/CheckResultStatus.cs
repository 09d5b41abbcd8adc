namespace Solridex.InScribe.Editor.Common.Spellchecking
{
    /// <summary>
    /// Outcome of checking one word, named after the spelling engine's result codes; EndOfText
    /// marks that checking ran past the last word.
    /// </summary>
    public enum CheckResultStatus
    {
        NoErrors,
        Misspelled,
        AutoChange,
        ConditionalChange,
        Capitalization,
        MixedCase,
        MixedDigits,
        DoubledWord,
        Hyphenation,
        EndOfText,
        Error,
        Unknown
    }
}
