/*
 * Actions passed with a word to the producer's ContinueWithAction, and queried through
 * CanExecuteAction.
 */
namespace Solridex.InScribe.Editor.Common.Spellchecking
{
    public enum SpellcheckAction
    {
        Default,
        Add,
        Delete,
        Ignore,
        IgnoreAll,
        Change,
        ChangeAll,
        AutoCorrect,
        Undo
    }
}
