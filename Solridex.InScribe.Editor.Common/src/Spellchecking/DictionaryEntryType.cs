/*
 * Names four kinds of spelling dictionary entry, two of them automatic changes.
 */
namespace Solridex.InScribe.Editor.Common.Spellchecking
{
    public enum DictionaryEntryType
    {
        AutoChange,
        AutoChangePreserveCase,
        Exclude,
        Ignore
    }
}
