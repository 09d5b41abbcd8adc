using System.Windows.Media;

namespace Solridex.InScribe.Editor.Common
{
    /// <summary>
    /// The font at the editor's selection, kept up to date as the selection moves.
    /// </summary>
    public class SelectionState
    {
        /// <summary>
        /// The state before the editor has reported a selection.
        /// </summary>
        public static readonly SelectionState None = new SelectionState();

        public FontFamily FontFamily { get; set; }

        /// <summary>
        /// In points.
        /// </summary>
        public double FontSize { get; set; }
    }
}
