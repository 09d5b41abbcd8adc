namespace Solridex.InScribe.Editor.Common.CDA
{
    /// <summary>
    /// The CDA options of a template, handed to the editor page as JSON; Version tells the page
    /// which of the versioned shapes it gets.
    /// </summary>
    public abstract class CDAOptions
    {
        protected CDAOptions(int version)
        {
            this.Version = version;
        }

        public int Version { get; private set; }
    }
}
