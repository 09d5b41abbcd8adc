/*
 * Runs a bound ICommand when a Control is double-clicked. Every change of Command goes through
 * OnChanged to GetSubscription. GetSubscription uses a private BehaviorData attached value as a
 * per-control marker: the first call stores an EmptyBehaviorData and hooks MouseDoubleClick, and
 * later calls find the marker and add nothing. The handler looks up the current command on each
 * double-click, so the subscription stays in place after the command is cleared, and a null
 * command simply ends the handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solridex.WpfPatterns.AttachedProperties.BehaviorData;

namespace Solridex.WpfPatterns.AttachedProperties
{
    public class CommandOnDoubleClickAttachedProperty
    {
        /// <summary>
        /// Private marker property; a non-null value means MouseDoubleClick is already hooked on
        /// that control.
        /// </summary>
        private static readonly DependencyProperty BehaviorDataProperty =
            DependencyProperty.RegisterAttached(
                "BehaviorData",
                typeof(EmptyBehaviorData),
                typeof(CommandOnDoubleClickAttachedProperty));

        public static readonly DependencyProperty CommandProperty =
           DependencyProperty.RegisterAttached(
               "Command",
               typeof(ICommand),
               typeof(CommandOnDoubleClickAttachedProperty),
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

            // The marker stored here is what makes later calls return early, so each control is
            // given the handler once.
            behaviorData = new EmptyBehaviorData();
            SetBehaviorData(control, behaviorData);
            control.MouseDoubleClick += control_MouseDoubleClick;
            return behaviorData;
        }

        

        private static void control_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Control control = sender as Control;
            if (control == null)
                return;

            var command = GetCommand(control);
            if (command == null)
                return;
           
            // A RoutedCommand is executed with the control as its target, so it routes from the
            // double-clicked element. Any other ICommand runs with a null parameter.
            RoutedCommand routedCommand = command as RoutedCommand;

            if (routedCommand != null)
            {
                routedCommand.Execute(null, control);
            }
            else
            {
                command.Execute(null);
            }

            
        }

        
    }
}
