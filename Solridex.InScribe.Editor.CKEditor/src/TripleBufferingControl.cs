using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Solridex.InScribe.Editor.CKEditor
{
    /// <summary>
    /// A scroll area that scrolls by the mouse wheel only while IsMouseWheelScrollingEnabled is
    /// set; the editor stops wheel events inside such an area so only the page scrolls.
    /// </summary>
    public class TripleBufferingControl : ScrollViewer
    {
        public static readonly DependencyProperty IsMouseWheelScrollingEnabledProperty = DependencyProperty.Register(
            "IsMouseWheelScrollingEnabled",
            typeof(bool),
            typeof(TripleBufferingControl),
            new PropertyMetadata(true));

        public bool IsMouseWheelScrollingEnabled
        {
            get { return (bool)GetValue(IsMouseWheelScrollingEnabledProperty); }
            set { SetValue(IsMouseWheelScrollingEnabledProperty, value); }
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            if (this.IsMouseWheelScrollingEnabled)
            {
                base.OnMouseWheel(e);
            }
        }
    }

    public static class VisualTreeExtensions
    {
        /// <summary>
        /// The nearest ancestor of type T in the visual tree, or null.
        /// </summary>
        public static T GetVisualParent<T>(this DependencyObject element) where T : DependencyObject
        {
            DependencyObject parent = element == null ? null : VisualTreeHelper.GetParent(element);
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            return (T)parent;
        }
    }
}
