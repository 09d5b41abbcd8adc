using System.Collections.Generic;

namespace Solridex.InScribe.Editor.Common.Spellchecking
{
    /// <summary>
    /// What the spell checker found at or after a position of the text: the word and what to do
    /// about it.
    /// </summary>
    public class CheckResult
    {
        public CheckResultStatus Status { get; set; }

        /// <summary>
        /// The engine's own name for the status, kept for error messages.
        /// </summary>
        public string StatusName { get; set; }

        public string Word { get; set; }

        /// <summary>
        /// Index of Word in the checked text.
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// The text proposed in place of Word; empty for a doubled word, which is removed.
        /// </summary>
        public string Replacement { get; set; }

        public List<string> Suggestions { get; set; }
    }
}
