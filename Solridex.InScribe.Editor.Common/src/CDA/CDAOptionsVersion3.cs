namespace Solridex.InScribe.Editor.Common.CDA
{
    /// <summary>
    /// Nesting sections as in version 2, with a limit on how deep they nest.
    /// </summary>
    public class CDAOptionsVersion3 : CDAOptionsVersion2
    {
        public CDAOptionsVersion3()
            : base(3)
        {
        }

        /// <summary>
        /// Null when the depth is not limited.
        /// </summary>
        public int? MaximumDepth { get; set; }

        protected override CDASectionVersion2 CreateSection()
        {
            return new CDASectionVersion3();
        }
    }
}
