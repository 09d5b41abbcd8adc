using System.Windows;
using System.Windows.Controls;

namespace Solridex.WpfPatterns
{
    /// <summary>
    /// Provides methods to assist with retrieving parent <see cref="ItemsControl"/>s and <see cref="Window"/>s.
    /// </summary>
    /// <remarks>
    /// Using the visual tree requires the element to be instantiated, which is not always possible.
    /// Instead, this class uses the logical tree to traverse up to a parent.
    /// </remarks>
    public static class ControlExtensions
    {
        /// <summary>
        /// Gets the <see cref="Window"/> that hosts the visual tree where the <see cref="control"/> resides.
        /// </summary>
        /// <param name="element">A control in a visual tree.</param>
        /// <returns>A window that hosts the visual tree where the <see cref="control"/> resides.</returns>
        public static Window GetParentWindow(this Control element)
        {
            // Starts from the element itself but checks only ancestors, so a Window passed in is
            // never returned as its own parent.
            DependencyObject parent = element;
            while (parent != null)
            {
                // The logical parent is used because visual parents exist only once the element is
                // loaded into a rendered tree.
                parent = LogicalTreeHelper.GetParent(parent);
                Window parentAsWindow = parent as Window;
                if (parentAsWindow != null)
                {
                    return parentAsWindow;
                }
            }

            // Reached when the logical chain ends without a Window, for example a control not yet
            // added to any window.
            return null;
        }
    }

}
