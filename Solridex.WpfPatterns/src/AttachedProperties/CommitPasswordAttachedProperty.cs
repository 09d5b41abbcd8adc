/*
 * Runs a bound RoutedCommand when a PasswordBox loses focus after the user has typed a different
 * password, passing the password that was there when focus arrived. The first Command change
 * creates a private CommitTextBehaviorData on the box and hooks four events, which share its
 * PreviousValue and IsKeyboardInput. GotFocus records the starting password and clears the flag.
 * PasswordChanged clears the flag and PreviewKeyUp sets it. LostFocus compares the values and
 * checks the flag before executing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solridex.WpfPatterns.AttachedProperties.BehaviorData;

namespace Solridex.WpfPatterns.AttachedProperties
{
    public class CommitPasswordAttachedProperty
    {
        /// <summary>
        /// Private per-box state; a non-null value also means the four handlers are attached.
        /// </summary>
        private static readonly DependencyProperty BehaviorDataProperty =
           DependencyProperty.RegisterAttached(
               "BehaviorData",
               typeof(CommitTextBehaviorData),
               typeof(CommitPasswordAttachedProperty));


        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached(
                "Command",
                typeof(RoutedCommand),
                typeof(CommitPasswordAttachedProperty),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None, OnChanged)
            );

        private static void SetBehaviorData(PasswordBox element, CommitTextBehaviorData value)
        {
            element.SetValue(BehaviorDataProperty, value);
        }

        private static CommitTextBehaviorData GetBehaviorData(PasswordBox element)
        {
            return (CommitTextBehaviorData)element.GetValue(BehaviorDataProperty);
        }

        public static void SetCommand(PasswordBox element, RoutedCommand value)
        {
            element.SetValue(CommandProperty, value);
        }
        public static RoutedCommand GetCommand(PasswordBox element)
        {
            return (RoutedCommand)element.GetValue(CommandProperty);
        }

        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as PasswordBox;

            var subscribe = GetSubscription(control);
        }

        private static CommitTextBehaviorData GetSubscription(PasswordBox passwordBox)
        {
            var behaviorData = GetBehaviorData(passwordBox);
            if (behaviorData != null)
                return behaviorData;

            // PreviousValue stays null until GotFocus records the password held at focus time.
            behaviorData = new CommitTextBehaviorData { PreviousValue = null, IsKeyboardInput = true };
            SetBehaviorData(passwordBox, behaviorData);
            passwordBox.GotFocus += passwordBox_GotFocus;
            passwordBox.LostFocus += passwordBox_LostFocus;
            passwordBox.PreviewKeyUp += passwordBox_PreviewKeyUp;
            passwordBox.PasswordChanged += passwordBox_PasswordChanged;
            return behaviorData;
        }

        private static void passwordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var passwordBox = sender as PasswordBox;
            // Events raised by other elements are ignored.
            if (passwordBox == null || passwordBox != e.OriginalSource)
                return;

            var behaviorData = GetSubscription(passwordBox);
            // Example: typing "a" raises PasswordChanged (flag false) and then the key-up (flag
            // true). A later assignment from code sets the flag false with no key-up to follow, so
            // the flag ends true only if the last change was followed by a key release.
            behaviorData.IsKeyboardInput = false;
        }

        private static void passwordBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            var passwordBox = sender as PasswordBox;
            if (passwordBox == null || passwordBox != e.OriginalSource)
                return;

            var behaviorData = GetSubscription(passwordBox);
            behaviorData.IsKeyboardInput = true;
        }


        private static void passwordBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var passwordBox = sender as PasswordBox;
            if (passwordBox == null || passwordBox != e.OriginalSource)
                return;

            var behaviorData = GetSubscription(passwordBox);

            if (passwordBox.Password != null)
            {
                // This is the value LostFocus compares against and passes to the command.
                behaviorData.PreviousValue = passwordBox.Password;
            }
            else
            {
                behaviorData.PreviousValue = null;
            }

            // The flag is cleared on entry, so nothing counts as typed until a key is released
            // during this focus.
            behaviorData.IsKeyboardInput = false;

        }

        private static void passwordBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var passwordBox = sender as PasswordBox;
            if (passwordBox == null || passwordBox != e.OriginalSource)
                return;

            var behaviorData = GetSubscription(passwordBox);


            string value = passwordBox.Password;
            string previousValue = behaviorData.PreviousValue;
            bool isKeyHit = behaviorData.IsKeyboardInput;

            // Example: focus arrives with "abc", the user types "d" and tabs away. The value
            // "abcd" differs and the flag is true, so the command runs with "abc" as its parameter
            // and the box as its target. If code replaced the password after the last key-up, the
            // flag is false and nothing runs.
            if (value != previousValue && isKeyHit)
            {
                var command = GetCommand(passwordBox);
                if (command != null)
                    command.Execute(previousValue, passwordBox);
            }
        }
    }
}
