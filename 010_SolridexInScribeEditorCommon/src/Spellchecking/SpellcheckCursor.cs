namespace Solridex.InScribe.Editor.Common.Spellchecking
{
    /// <summary>
    /// Where the editor cursor goes when a run is cancelled.
    /// </summary>
    public enum SpellcheckCursor
    {
        Default,
        CurrentWord,
        Begin,
        End
    }
}
