namespace Solridex.InScribe.Editor.Common.Spellchecking
{
    /// <summary>
    /// Outcome of checking one word; EndOfFile marks that checking ran past the last word.
    /// </summary>
    public enum CheckResultStatus
    {
        OK,
        Misspelled,
        AutoCorrect,
        Uncapitalized,
        MixedCase,
        MixedDigits,
        DoubleWord,
        EndOfFile,
        Error,
        Unknown
    }
}
