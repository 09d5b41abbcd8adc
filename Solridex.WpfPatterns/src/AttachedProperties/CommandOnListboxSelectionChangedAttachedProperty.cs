/*
 * Runs a bound ICommand whenever a ListBox's selection changes. Assigning Command calls OnChanged,
 * which adds the SelectionChanged handler on the first non-null command and removes it when the
 * property is set back to null. The handler looks up the command at each event and passes the
 * ListBox itself as the parameter, not the added or removed items.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solridex.WpfPatterns.AttachedProperties
{
     public class CommandOnListboxSelectionChangedAttachedProperty
    {

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached(
                "Command",
                typeof(ICommand),
                typeof(CommandOnListboxSelectionChangedAttachedProperty),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, OnChanged)
            );

        public static void SetCommand(ListBox element, ICommand value)
        {
            element.SetValue(CommandProperty, value);
        }
        public static ICommand GetCommand(ListBox element)
        {
            return (ICommand)element.GetValue(CommandProperty);
        }

        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as ListBox;
            if (e.Property == CommandProperty)
            {
                if (e.NewValue == null)
                    control.SelectionChanged -= control_SelectionChanged;
                else if (e.OldValue == null)
                    control.SelectionChanged += control_SelectionChanged;
            }
        }

        private static void control_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var control = sender as ListBox;
            var command = GetCommand(control);
            command.Execute(control);
        }
    }
}
