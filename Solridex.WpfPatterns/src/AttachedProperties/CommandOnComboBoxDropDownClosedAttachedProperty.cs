/*
 * Runs a command each time a ComboBox's drop-down closes, passing the ComboBox itself as the
 * command parameter. The change callback hooks DropDownClosed when Command goes from null to a
 * value and unhooks it when it returns to null. Swapping one command for another leaves the single
 * subscription in place, and the handler reads the current command on each close.
 */
using Solridex.WpfPatterns.AttachedProperties.BehaviorData;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Solridex.WpfPatterns.AttachedProperties
{
    public class CommandOnComboBoxDropDownClosedAttachedProperty
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached(
                "Command",
                typeof(ICommand),
                typeof(CommandOnComboBoxDropDownClosedAttachedProperty),
                new FrameworkPropertyMetadata(
                    default(ICommand),
                    FrameworkPropertyMetadataOptions.None,
                    OnChanged));

        public static void SetCommand(ComboBox element, ICommand value)
        {
            element.SetValue(CommandProperty, value);
        }

        public static ICommand GetCommand(ComboBox element)
        {
            return (ICommand)element.GetValue(CommandProperty);
        }

        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ComboBox comboBox = d as ComboBox;
            if (e.Property == CommandProperty)
            {
                // Only transitions to or from null touch the subscription, so the handler is added
                // at most once per ComboBox.
                if (e.NewValue == null)
                {
                    comboBox.DropDownClosed -= comboBox_DropDownClosed;
                }
                else if (e.OldValue == null)
                {
                    comboBox.DropDownClosed += comboBox_DropDownClosed;
                }
            }
        }

        private static void comboBox_DropDownClosed(object sender, EventArgs e)
        {
            var comboBox = sender as ComboBox;
            if (comboBox == null)
                return;
            // Read at close time, so a command set after subscribing is the one that runs.
            var command = GetCommand(comboBox);
            command.Execute(comboBox);
        }
    }
}
