using System.Windows.Input;

namespace Solridex.InScribe.Editor.Common
{
    /// <summary>
    /// The editor's own commands, beside WPF's ApplicationCommands, which the application hands to
    /// its actions. The editor control carries out the formatting ones when it has focus.
    /// </summary>
    public static class EditorCommands
    {
        public static readonly RoutedUICommand Indent = new RoutedUICommand("Indent", "Indent", typeof(EditorCommands));

        public static readonly RoutedUICommand Outdent = new RoutedUICommand("Outdent", "Outdent", typeof(EditorCommands));

        public static readonly RoutedUICommand BulletedList = new RoutedUICommand("Bulleted List", "BulletedList", typeof(EditorCommands));

        /// <summary>
        /// The command parameter is the zoom level, 1.0 being normal size.
        /// </summary>
        public static readonly RoutedUICommand SetZoomLevel = new RoutedUICommand("Set Zoom Level", "SetZoomLevel", typeof(EditorCommands));
    }
}
