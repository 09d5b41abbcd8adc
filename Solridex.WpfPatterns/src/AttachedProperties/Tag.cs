/*
 * Registers a string attached property, Text, with a null default and no change callback, so any
 * DependencyObject can carry a label.
 */
using System.Windows;

namespace Solridex.WpfPatterns.AttachedProperties
{
    // An attached property that holds an arbitrary text tag on any element.
    public class Tag
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.RegisterAttached(
                "Text",
                typeof(string),
                typeof(Tag),
                new FrameworkPropertyMetadata(
                    null,
                    FrameworkPropertyMetadataOptions.None
                )
            );

        public static void SetText(DependencyObject element, string value)
        {
            element.SetValue(TextProperty, value);
        }

        /// <summary>
        /// Returns null when the property was never set on the object.
        /// </summary>
        public static string GetText(DependencyObject obj)
        {
            return (string)obj.GetValue(TextProperty);
        }
    }
}
