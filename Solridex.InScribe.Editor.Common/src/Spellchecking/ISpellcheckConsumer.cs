/*
 * Receives spellcheck run events: start, UI request, each bad word result, text changes,
 * dictionary additions and finish.
 */
namespace Solridex.InScribe.Editor.Common.Spellchecking
{
    public interface ISpellcheckConsumer
    {
        void OnStart(ISpellcheckProducer producer);
        void OnShowUI(ISpellcheckProducer producer);
        void OnBadWord(CheckResult result);
        void OnTextChanged();
        void OnFinish(ISpellcheckProducer producer);
        void OnWordAddedToDictionary();
    }
}
