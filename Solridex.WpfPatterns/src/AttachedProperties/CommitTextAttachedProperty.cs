using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Solridex.WpfPatterns.AttachedProperties.BehaviorData;


namespace Solridex.WpfPatterns.AttachedProperties
{
    // An attached dependency property that commits keyboard changes to a TextBox's
    // bound text when the TextBox loses focus, and then executes an attached command.
    public class CommitTextAttachedProperty
    {
        // Identifies a sub-object that holds behavorial, but not dependent, data.
        private static readonly DependencyProperty BehaviorDataProperty =
            DependencyProperty.RegisterAttached(
            "BehaviorData",
            typeof(CommitTextBehaviorData),
            typeof(CommitTextAttachedProperty),
            null
            );

        // Identifies the attached Command.
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached(
            "Command",
            typeof(ICommand),
            typeof(CommitTextAttachedProperty),
            new FrameworkPropertyMetadata(
                null,
                FrameworkPropertyMetadataOptions.None,
                OnChanged
            )
        );

        // Changes the attached sub-behavorial DependencyObject.
        private static void SetBehaviorData( TextBox element, CommitTextBehaviorData value )
        {
            // Stored per TextBox, so each box keeps its own previous value and input flag.
            element.SetValue( BehaviorDataProperty, value );
        }

        // Gets the attached sub-behavorial dependency object.
        private static CommitTextBehaviorData GetBehaviorData( TextBox element )
        {
            return (CommitTextBehaviorData) element.GetValue( BehaviorDataProperty );
        }

        // Attaches a command for the TextBox to perform when the Text has been committed.
        public static void SetCommand( TextBox element, ICommand value )
        {
            element.SetValue( CommandProperty, value );
        }

        // Gets the attached commit text command.
        public static ICommand GetCommand( TextBox element )
        {
            return (ICommand)element.GetValue( CommandProperty );
        }
        
        // The handler for when the attached Command Property has been changed.
        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tb   = d as TextBox;
            // The return value is unused; the call exists to create the subscription and hook the
            // TextBox events the first time a Command is attached.
            var data = GetSubscription( tb );
        }

        // Gets the subscription for a TextBox; creating one if needed.
        private static CommitTextBehaviorData GetSubscription( TextBox textBox )
        {
            CommitTextBehaviorData data = GetBehaviorData( textBox );
            if( data != null )
            {
                return data;
            }
            else
            {
                // IsKeyboardInput starts true, but GotFocus resets it to false before any commit
                // can be judged.
                data = new CommitTextBehaviorData
                {
                    PreviousValue    = null
                  , IsKeyboardInput  = true
                };

                // The data is stored before the handlers are hooked, so later GetSubscription
                // calls find it and never hook the events a second time.
                SetBehaviorData( textBox, data );

                textBox.GotFocus        += textBox_GotFocus;
                textBox.LostFocus       += textBox_LostFocus;
                textBox.PreviewKeyUp    += textBox_PreviewKeyUp;
                textBox.TextChanged     += textBox_TextChanged;

                return data;
            }
        }

        // Event Callback - When the Text changes we want to set whether or not this change
        // was the result of keyboard input -->  IsKeyboardInput  
        private static void textBox_TextChanged( object sender, TextChangedEventArgs e )
        {
            var textBox = sender as TextBox;
            // Routed events from nested elements are ignored; only events raised by this TextBox
            // itself count.
            if( textBox is null || textBox != e.OriginalSource )
            {
                return;
            }

            CommitTextBehaviorData data = GetSubscription( textBox );
            // Any text change marks the edit as not typed, so programmatic or binding updates
            // never trigger a commit; a later key-up flips it back.
            data.IsKeyboardInput = false;
        }

        // Event Callback - When the KeyUp occurs we want to set whether or not this text change
        // was the result of keyboard input -->  IsKeyboardInput  
        private static void textBox_PreviewKeyUp( object sender, KeyEventArgs e )
        {
            var textBox = sender as TextBox;
            if( textBox is null || textBox != e.OriginalSource )
            {
                return;
            }

            CommitTextBehaviorData data = GetSubscription( textBox );
            // Key-up runs after the TextChanged caused by the key, so typing leaves the flag true.
            data.IsKeyboardInput = true;
        }
        // Event Callback Handles: TextBox.GotFocus
        // Copies the current value into previous value
        // for later restoration and comparison.
        private static void textBox_GotFocus( object sender, RoutedEventArgs e )
        {
            var textBox = sender as TextBox;
            if( textBox is null || textBox != e.OriginalSource )
            {
                return;
            }

            CommitTextBehaviorData data = GetSubscription( textBox );
            if( textBox.Text is not null )
            {
                // The text is remembered on focus so that LostFocus can compare against it and
                // hand it to the command.
                data.PreviousValue = textBox.Text;
            }
            else
            {
                data.PreviousValue = null;
            }

            // Entering the box counts as no keyboard edit until a key is released.
            data.IsKeyboardInput  = false;
        }

        // Event Callback Handles: TextBox.LostFocus
        private static void textBox_LostFocus( object sender, RoutedEventArgs e )
        {
            var textBox = sender as TextBox;
            if( textBox is null || textBox != e.OriginalSource )
            {
                return;
            }

            // The temporary Command action is to commit the user changes.
            // Execute this Action if appropriate.
            CommitTextBehaviorData data = GetSubscription( textBox );
            string                contents = textBox.Text;
            string                previous = data.PreviousValue;
            bool                  isKeyboardInput = data.IsKeyboardInput;

            // Commits only when the text differs from the value at focus time and the last change
            // came from a key, so tabbing through unchanged boxes does nothing.
            if( contents != previous && isKeyboardInput )
            {
                // This fires the change to the underlying data.
                BindingExpression be = textBox.GetBindingExpression( TextBox.TextProperty );
                if( be != null )
                {
                    // Pushes the text to the source explicitly; a binding without a TextBox in its
                    // trigger would otherwise not update here.
                    be.UpdateSource();
                }

                ICommand command = GetCommand(textBox);
                if( command is not null )
                {
                    // The command receives the value from before the edit, not the new text.
                    command.Execute( previous );
                }
            }
        }
    }
}
