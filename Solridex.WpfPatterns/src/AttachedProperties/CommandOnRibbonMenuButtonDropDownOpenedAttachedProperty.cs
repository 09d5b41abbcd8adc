/*
 * Lets a bound ICommand run when a RibbonMenuButton opens its drop-down. OnChanged casts the
 * target directly to RibbonMenuButton, then hooks DropDownOpened when a command is first set and
 * unhooks it when the property returns to null. Moving from one command to another keeps the
 * existing handler.
 */
using System;
using System.Windows;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;

namespace Solridex.WpfPatterns.AttachedProperties
{
    public class CommandOnRibbonMenuButtonDropDownOpenedAttachedProperty
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached(
                "Command",
                typeof(ICommand),
                typeof(CommandOnRibbonMenuButtonDropDownOpenedAttachedProperty),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None, OnChanged)
            );

        public static void SetCommand(RibbonMenuButton element, ICommand value)
        {
            element.SetValue(CommandProperty, value);
        }
        public static ICommand GetCommand(RibbonMenuButton element)
        {
            return (ICommand)element.GetValue(CommandProperty);
        }

        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The direct cast requires the property to be set on a RibbonMenuButton.
            var ribbonMenuButton = (RibbonMenuButton)d;
            if (e.Property == CommandProperty)
            {
                if (e.NewValue == null)
                    ribbonMenuButton.DropDownOpened -= ribbonMenuButton_DropDownOpened;
                else if (e.OldValue == null)
                    ribbonMenuButton.DropDownOpened += ribbonMenuButton_DropDownOpened;
            }
        }

        private static void ribbonMenuButton_DropDownOpened(object sender, EventArgs e)
        {
            var control = sender as RibbonMenuButton;
            if (control == null)
                return;

            var command = GetCommand(control);
            // The button is passed as the parameter. The command is read at open time, so
            // replacing it needs no new subscription.
            command.Execute(control);
        }



    }
}
