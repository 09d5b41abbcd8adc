using System;

namespace Solridex.InScribe.Editor.Common
{
    /// <summary>
    /// Raised when the page asks for the context menu of spell-check-as-you-type. It carries no
    /// data: the editor raises it and nothing yet reads more from it.
    /// </summary>
    public class ScaytContextMenuEventArgs : EventArgs
    {
    }
}
