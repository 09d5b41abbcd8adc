namespace Solridex.InScribe.Editor.Common.Spellchecking
{
    /// <summary>
    /// Where the editor cursor goes when a run is cancelled; Restore puts it back where the run
    /// started.
    /// </summary>
    public enum SpellcheckCursor
    {
        Default,
        CurrentWord,
        Begin,
        End,
        Restore
    }
}
