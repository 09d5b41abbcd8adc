/*
 * Executes a bound RoutedCommand each time a Control's IsEnabled value flips, in either direction.
 * OnChanged hooks IsEnabledChanged when Command first receives a command, and unhooks it when the
 * value is reset to null. Swapping one command for another reuses the existing handler, which
 * reads the current command on every change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solridex.WpfPatterns.AttachedProperties
{
    public static class CommandOnIsEnabledChanged
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached(
                "Command",
                typeof(RoutedCommand),
                typeof(CommandOnIsEnabledChanged),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None, OnChanged)
            );

        public static void SetCommand(Control element, RoutedCommand value)
        {
            element.SetValue(CommandProperty, value);
        }
        public static RoutedCommand GetCommand(Control element)
        {
            return (RoutedCommand)element.GetValue(CommandProperty);
        }

        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as Control;

            if (e.Property == CommandProperty)
            {
                if (e.NewValue == null)
                    control.IsEnabledChanged -= control_IsEnabledChanged;
                else if (e.OldValue == null)
                    control.IsEnabledChanged += control_IsEnabledChanged;
            }
        }

        private static void control_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var control = sender as Control;

            var command = GetCommand(control);
            // The command is executed as a routed command with the control as its target, so
            // command bindings found from the control outward handle it. The parameter is null,
            // and the new IsEnabled value is not passed.
            command.Execute(null, control);
        }
    }
}
