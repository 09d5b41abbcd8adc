/*
 * Lets XAML bind an ICommand to a ComboBox so that it runs each time the drop-down opens. Setting
 * the attached Command property calls OnChanged. OnChanged hooks DropDownOpened when the value
 * goes from null to a command, and unhooks it when the value returns to null. The handler reads
 * the command from the same property on every open, so replacing one command with another needs no
 * new subscription.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solridex.WpfPatterns.AttachedProperties
{
    public class CommandOnComboBoxDropDownOpenedAttachedProperty
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached(
                "Command",
                typeof(ICommand),
                typeof(CommandOnComboBoxDropDownOpenedAttachedProperty),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None, OnChanged)
            );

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
            var comboBox = (ComboBox)d;
            if (e.Property == CommandProperty)
            {
                // A change from one command to another matches neither branch, so the single
                // existing handler stays attached.
                if (e.NewValue == null)
                    comboBox.DropDownOpened -= comboBox_DropDownOpened;
                else if (e.OldValue == null)
                    comboBox.DropDownOpened += comboBox_DropDownOpened;
            }
        }

        private static void comboBox_DropDownOpened(object sender, EventArgs e)
        {
            var control = sender as ComboBox;
            if (control == null)
                return;

            var command = GetCommand(control);
            // The ComboBox itself is passed as the command parameter.
            command.Execute(control);
        }
    }
}
