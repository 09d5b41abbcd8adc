/*
 * Executes a bound RoutedCommand when a Control itself loses keyboard focus. The first Command
 * change reaches GetSubscription, which records a private EmptyBehaviorData marker on the control
 * and hooks LostKeyboardFocus. The marker makes later changes return early, so the handler is
 * attached once per control and is not removed when the command is cleared. The handler re-reads
 * the command on every event.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solridex.WpfPatterns.AttachedProperties.BehaviorData;

namespace Solridex.WpfPatterns.AttachedProperties
{
    public class CommandOnLostKeyboardFocusAttachedProperty
    {


        /// <summary>
        /// Private marker property; a non-null value means LostKeyboardFocus is already hooked on
        /// that control.
        /// </summary>
        private static readonly DependencyProperty BehaviorDataProperty =
          DependencyProperty.RegisterAttached(
              "BehaviorData",
              typeof(EmptyBehaviorData),
              typeof(CommandOnLostKeyboardFocusAttachedProperty));


        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached(
                "Command",
                typeof(RoutedCommand),
                typeof(CommandOnLostKeyboardFocusAttachedProperty),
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

            var subscribe = GetSubscription(control);
        }

        private static EmptyBehaviorData GetSubscription(Control control)
        {
            var behaviorData = GetBehaviorData(control);
            if (behaviorData != null)
                return behaviorData;

            behaviorData = new EmptyBehaviorData();
            SetBehaviorData(control, behaviorData);
            control.LostKeyboardFocus += control_LostKeyboardFocus;
            return behaviorData;
        }

        private static void control_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            Control control = sender as Control;
            if (control == null)
                return;

            // LostKeyboardFocus bubbles, so focus leaving a child element also reaches this
            // handler. Only events whose original source is the control itself go on.
            if (control != e.OriginalSource)
                return;

            var command = GetCommand(control);
            if (command == null)
                return;
            // The command is routed with the control as its target and a null parameter.
            command.Execute(null, control);
        }
    }
}
