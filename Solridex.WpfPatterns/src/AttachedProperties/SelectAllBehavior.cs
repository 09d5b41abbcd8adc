/*
 * Selects all text in a TextBox or PasswordBox whenever it gets focus, switched on and off by the
 * bool attached property registered as GotFocus. Each change of that property runs
 * GetSubscription. On the first call it stores an EmptyBehaviorData marker and hooks the GotFocus
 * handler for the control's type. On later calls it unhooks the handler when the value is false
 * and hooks it again when true. Controls of other types get the marker but no handler.
 */
using System.Windows;
using System.Windows.Controls;
using Solridex.WpfPatterns.AttachedProperties.BehaviorData;


namespace Solridex.WpfPatterns.AttachedProperties
{
    // An attached dependency property that will select-all the contents of a
    // hooked Control when the Control gets focus.
    public class SelectAllBehavior
    {
        private static readonly DependencyProperty BehaviorDataProperty =
            DependencyProperty.RegisterAttached(
            "BehaviorData",
            typeof(EmptyBehaviorData),
            typeof(SelectAllBehavior),
            null
            );

        /// <summary>
        /// Registered under the name GotFocus, which XAML resolves through SetGotFocus and
        /// GetGotFocus, even though the field is named CommandProperty.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached(
            "GotFocus",
            typeof(bool),
            typeof(SelectAllBehavior),
            new FrameworkPropertyMetadata(
                false,
                FrameworkPropertyMetadataOptions.AffectsRender,
                OnChanged
            )
        );

        // Changes the attached sub-behavorial DependencyObject.
        private static void SetBehaviorData(Control element, EmptyBehaviorData value)
        {
            element.SetValue(BehaviorDataProperty, value);
        }

        // Gets the attached sub-behavorial dependency object.
        private static EmptyBehaviorData GetBehaviorData(Control element)
        {
            return (EmptyBehaviorData)element.GetValue(BehaviorDataProperty);
        }

        public static void SetGotFocus(Control element, bool value)
        {
            element.SetValue(CommandProperty, value);
        }

        public static bool GetGotFocus(Control element)
        {
            return (bool)element.GetValue(CommandProperty);
        }

        // The handler for when the attached Command Property has been changed.
        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control  = (Control)d;

            EmptyBehaviorData data = GetSubscription(control);
        }

        
        // Gets the subscription for a Control; creating one if needed.
        private static EmptyBehaviorData GetSubscription(Control control)
        {
            // On the first call the handler is hooked whatever this value is. The change callback
            // only runs when the value moves off its false default, so on that first call the
            // value is true.
            bool isHooked = GetGotFocus(control);
            EmptyBehaviorData data = GetBehaviorData(control);
            if( data is null )
            {
                // Create the behavorial state data.
                data = new EmptyBehaviorData();
                SetBehaviorData(control, data);

                if( control is TextBox )
                {
                    control.GotFocus += textBox_GotFocus;
                }
                else if( control is PasswordBox )
                {
                    control.GotFocus += passwordBox_GotFocus;
                }

            }
            else if( isHooked == false )
            {
                if( control is TextBox )
                {
                    control.GotFocus -= textBox_GotFocus;
                }
                else if( control is PasswordBox )
                {
                    control.GotFocus -= passwordBox_GotFocus;
                }
            }
            else
            {
                // A false-then-true cycle leaves exactly one subscription, since the -= runs
                // before the +=. Setting true twice in a row does not fire the callback, so the
                // handler is never added twice.
                if( control is TextBox )
                {
                    control.GotFocus += textBox_GotFocus;
                }
                else if( control is PasswordBox )
                {
                    control.GotFocus += passwordBox_GotFocus;
                }
            }

            return data;
        }

        // Event Callback Handles: TextBox.GotFocus
        // Select-All The Contents.
        private static void textBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var control = sender as TextBox;

            // The sender is the control that hooked this handler, so the cast to TextBox holds.
            control.SelectAll();
        }

        // Event Callback Handles: PasswordBox.GotFocus
        // Select-All The Contents.
        private static void passwordBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var control = sender as PasswordBox;

            control.SelectAll();
        }
    }
}
