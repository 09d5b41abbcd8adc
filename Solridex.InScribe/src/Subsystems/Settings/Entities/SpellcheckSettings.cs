/*
 * Holds per-user spellcheck options as nullable flags; the constructor turns both off, so they
 * stay false until set.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    public class SpellcheckSettings
    {
        public SpellcheckSettings()
        {
            this.CapitalizeFirstLetterOfSentence = false;
            this.SpellcheckAsYouType = false;
        }

        public bool? SpellcheckAsYouType { get; set; }
        public bool? CapitalizeFirstLetterOfSentence { get; set; }
    }

}
