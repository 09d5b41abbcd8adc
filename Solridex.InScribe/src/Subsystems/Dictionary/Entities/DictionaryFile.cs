namespace Solridex.InScribe.Subsystems.Dictionary.Entities
{
    /// <summary>
    /// A dictionary file the editor's spell checker can use: a compiled dictionary (.clx) or a
    /// user dictionary (.tlx). Name is the file name the editor's settings list.
    /// </summary>
    public class DictionaryFile
    {
        public string Name { get; set; }

        public string FilePath { get; set; }

        public bool IsCompiledDictionary { get; set; }
    }
}
