using System.Collections.Generic;

namespace Solridex.InScribe.Editor.Common.Spellchecking
{
    /// <summary>
    /// The dictionary folders of the spell checker and the dictionary files (names within those
    /// folders) it uses.
    /// </summary>
    public class DictionarySettings
    {
        public string UserDictionaryPath { get; set; }

        public string CompiledDictionaryPath { get; set; }

        public List<string> CurrentUserDictionaries { get; set; } = new List<string>();

        public List<string> CurrentCompiledDictionaries { get; set; } = new List<string>();
    }
}
