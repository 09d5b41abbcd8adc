/*
 * Runs a bound ICommand when the Return key is released in a Control, through the PreviewKeyUp
 * event. OnChanged subscribes when Command gets its first non-null value and unsubscribes when it
 * is reset to null. A change between two commands keeps the one subscription, because the handler
 * reads the command on each key release.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solridex.WpfPatterns.AttachedProperties
{
    public class CommandOnEnterUpAttachedProperty
    {
        public static readonly DependencyProperty CommandProperty =
          DependencyProperty.RegisterAttached(
              "Command",
              typeof(ICommand),
              typeof(CommandOnEnterUpAttachedProperty),
              new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None, OnChanged)
          );

        public static void SetCommand(Control element, ICommand value)
        {
            element.SetValue(CommandProperty, value);
        }
        public static ICommand GetCommand(Control element)
        {
            return (ICommand)element.GetValue(CommandProperty);
        }

        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as Control;
            if (e.Property == CommandProperty)
            {
                if (e.NewValue == null)
                    control.PreviewKeyUp -= control_PreviewKeyUp;
                else if (e.OldValue == null)
                    control.PreviewKeyUp += control_PreviewKeyUp;
            }
        }

        static void control_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            var control = sender as Control;

            // The event is not marked handled here, so the key-up still reaches the control. The
            // control itself is the command parameter.
            if (e.Key == Key.Return)
            {
                var obj = GetCommand(control);
                obj.Execute(control);
            }
        }
    }
}
