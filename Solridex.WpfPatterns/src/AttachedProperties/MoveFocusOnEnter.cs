using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace Solridex.WpfPatterns.AttachedProperties
{
    // An attached dependency property that moves keyboard focus to the next
    // element when the Return key is pressed.
    [System.Obsolete("This should be replaced by input bindings")]
    public static class MoveFocusOnEnter
    {
        // Identifies this attached property.
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached(
            "IsEnabled",
            typeof(bool?),
            typeof(MoveFocusOnEnter),
            new FrameworkPropertyMetadata(
                null,
                FrameworkPropertyMetadataOptions.AffectsRender,
                OnChanged
            )
        );

        // Sets whether moving focus on Return is enabled for this Control.
        public static void SetIsEnabled( Control element, bool? value )
        {
            element.SetValue(IsEnabledProperty, value);
        }

        // Gets whether moving focus on Return is enabled for this Control.
        public static bool? GetIsEnabled( Control element )
        {
            return (bool?)element.GetValue(IsEnabledProperty);
        }

        // The handler for when the attached IsEnabled Property has been changed.
        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control  = d as Control;

            if( e.Property == IsEnabledProperty )
            {
                bool? isEnabled = (bool?)e.NewValue;
                // Unhooking first makes disabling a no-op when nothing was hooked.
                if( isEnabled == null || !(bool)isEnabled )
                {
                    // When disabled, unhook the key handler.
                    control.PreviewKeyDown -= control_PreviewKeyDown;
                }
                else
                {
                    // Hooking again after true-to-true changes would add the handler twice.
                    control.PreviewKeyDown += control_PreviewKeyDown;
                }
            }
        }

        // When the Return key is pressed, we want to consume the event
        // and make the next focusable element gain focus.
        private static void control_PreviewKeyDown( object sender, System.Windows.Input.KeyEventArgs e )
        {
            // Focus moves from the element that actually has keyboard focus, which may be a child
            // of the hooked control.
            var focusedControl = Keyboard.FocusedElement as UIElement;
            if( e.Key == Key.Return )
            {
                // The Return key is consumed so it never reaches the focused element, for example
                // to insert a newline.
                e.Handled = true;
                focusedControl.MoveFocus( new TraversalRequest( FocusNavigationDirection.Next ) );
            }
        }
    }
}
