/*
 * Runs a bound ICommand when a Control is about to take focus, whether from a mouse press or from
 * keyboard or code. The first Command change reaches GetSubscription. GetSubscription stores a
 * private EmptyBehaviorData marker and hooks GotFocus plus the left and right
 * PreviewMouseButtonDown events; later changes find the marker and add nothing. Mouse presses are
 * checked before focus moves. GotFocus handles focus that arrives while no mouse button is held
 * down.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solridex.WpfPatterns.AttachedProperties.BehaviorData;

namespace Solridex.WpfPatterns.AttachedProperties
{
    public class CommandOnFocusRequestedAttachedProperty
    {
        /// <summary>
        /// Private marker property; a non-null value means the three handlers are already attached
        /// to that control.
        /// </summary>
        private static readonly DependencyProperty BehaviorDataProperty =
            DependencyProperty.RegisterAttached(
                "BehaviorData",
                typeof(EmptyBehaviorData),
                typeof(CommandOnFocusRequestedAttachedProperty));

        public static readonly DependencyProperty CommandProperty =
           DependencyProperty.RegisterAttached(
               "Command",
               typeof(ICommand),
               typeof(CommandOnFocusRequestedAttachedProperty),
               new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None, OnChanged)
           );


        private static void SetBehaviorData(Control element, EmptyBehaviorData value)
        {
            element.SetValue(BehaviorDataProperty, value);
        }

        private static EmptyBehaviorData GetBehaviorData(Control element)
        {
            return (EmptyBehaviorData)element.GetValue(BehaviorDataProperty);
        }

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

            var subscribe = GetSubscription(control);
        }

        private static EmptyBehaviorData GetSubscription(Control control)
        {
            var behaviorData = GetBehaviorData(control);
            if (behaviorData != null)
                return behaviorData;

            behaviorData = new EmptyBehaviorData();
            SetBehaviorData(control, behaviorData);
            control.GotFocus += control_GotFocus;
            control.PreviewMouseLeftButtonDown += control_PreviewMouseLeftButtonDown;
            control.PreviewMouseRightButtonDown += control_PreviewMouseRightButtonDown;
            return behaviorData;
        }

        /// <summary>
        /// Both mouse buttons lead to the same focus check. Preview events arrive before the press
        /// moves focus, so IsFocused still shows the state from before the click.
        /// </summary>
        private static void control_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            OnFocusRequested(sender);
        }

        private static void control_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            OnFocusRequested(sender);
        }

        private static void control_GotFocus(object sender, RoutedEventArgs e)
        {
            Control focused = sender as Control;
            // Focus that lands on the control itself while neither mouse button is down, such as
            // from Tab or code, runs the command directly, without the IsFocused check.
            if (focused != null && e.OriginalSource == focused
                && Mouse.LeftButton != MouseButtonState.Pressed && Mouse.RightButton != MouseButtonState.Pressed)
            {
                var focusCommand = GetCommand(focused);
                if (focusCommand != null)
                    focusCommand.Execute(null);
                return;
            }
            // Other cases fall through to OnFocusRequested: focus arriving on a child element, or
            // focus arriving during a mouse press. When the control itself already holds focus
            // after a click, its IsFocused check stops a second run.
            OnFocusRequested(sender);
        }

        private static void OnFocusRequested(object sender)
        {
            Control control = sender as Control;
            if (control == null)
                return;

            // A press on a control that already has focus is not a focus request, so the command
            // is skipped.
            if (control.IsFocused)
                return;

            var command = GetCommand(control);
            if (command != null)
                command.Execute(null);
        }
    }
}
