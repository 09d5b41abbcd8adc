/*
 * Runs a bound ICommand when Return is pressed in a Control, using the tunneling PreviewKeyDown
 * event. OnChanged adds the key handler when Command goes from null to a value, and removes it
 * when Command returns to null. The handler reads the current command on each key press, so
 * swapping commands reuses the same subscription.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solridex.WpfPatterns.AttachedProperties
{
    [System.Obsolete("This should be replaced by input bindings")]
    public static class CommandOnEnter
    {
        public static readonly DependencyProperty CommandProperty =
          DependencyProperty.RegisterAttached(
              "Command",
              typeof(ICommand),
              typeof(CommandOnEnter),
              new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, OnChanged)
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
                    control.PreviewKeyDown -= control_PreviewKeyDown;
                else if (e.OldValue == null)
                    control.PreviewKeyDown += control_PreviewKeyDown;
            }
        }

        static void control_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var control = sender as Control;

            if (e.Key == Key.Return)
            {
                // Marking the event handled stops the later KeyDown from reaching the control's
                // own key handling, so Return is consumed here.
                e.Handled = true;

                var obj = GetCommand(control);
                // The control is passed as the command parameter.
                obj.Execute(control);
            }

        }
    }
}
