/*
 * Attaches keyboard, selection and focus handlers to a ComboBox so that a selection change is
 * handed to a bound command only at chosen moments, not on every change. Setting
 * CommitSelectionCommand, AlwaysCommitOnEnter or EnterKeyMovesFocus calls GetSubscription, which
 * creates one state object per ComboBox in a private attached property and hooks three events the
 * first time. The handlers share that object: PreviousComboBoxValue holds the remembered
 * selection, and CommitIfValueChanged compares SelectedValue to it, queues the command on the
 * dispatcher and then overwrites it. SuppressCommit blocks commits while Enter moves focus. A
 * separate scrolling option adds an implicit ComboBoxItem style that cancels bring-into-view
 * requests unless a selection key is held.
 */
using Solridex.WpfPatterns.AttachedProperties.BehaviorData;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solridex.WpfPatterns.AttachedProperties
{
    public class ComboBoxBehaviors
    {
        /// <summary>
        /// Private attached property holding the per-ComboBox state; only this class can read or
        /// set it, and a non-null value means the event handlers are already hooked.
        /// </summary>
        private static readonly DependencyProperty BehaviorDataProperty =
    DependencyProperty.RegisterAttached("BehaviorData", typeof(ComboBoxBehaviorData), typeof(ComboBoxBehaviors));

        private static void SetBehaviorData(ComboBox element, ComboBoxBehaviorData value)
        {
            element.SetValue(BehaviorDataProperty, value);
        }
        private static ComboBoxBehaviorData GetBehaviorData(ComboBox element)
        {
            return (ComboBoxBehaviorData)element.GetValue(BehaviorDataProperty);
        }

        /// <summary>
        /// Returns the existing state or, the first time for a given ComboBox, creates it and
        /// subscribes the three handlers. The null check keeps handlers from being added twice when
        /// several properties are set on the same control. Nothing in this class unsubscribes them,
        /// so they stay attached to that ComboBox even after the properties are cleared.
        /// </summary>
        private static ComboBoxBehaviorData GetSubscription(ComboBox comboBox)
        {
            var subscription = GetBehaviorData(comboBox);
            if (subscription != null)
            {
                return subscription;
            }
            // Starts as null; gaining focus replaces it with the current SelectedValue.
            subscription = new ComboBoxBehaviorData { PreviousComboBoxValue = null };
            // Stored before the handlers are hooked, so any handler that calls GetSubscription
            // finds this instance rather than creating another.
            SetBehaviorData(comboBox, subscription);
            comboBox.PreviewKeyDown += comboBox_PreviewKeyDown;
            comboBox.SelectionChanged += comboBox_SelectionChanged;
            comboBox.IsKeyboardFocusWithinChanged += comboBox_IsKeyboardFocusWithinChanged;
            return subscription;
        }

        /// <summary>
        /// The command run when a selection is committed; setting it is what switches the behavior
        /// on for a ComboBox.
        /// </summary>
        public static readonly DependencyProperty CommitSelectionCommandProperty =
            DependencyProperty.RegisterAttached(
                "CommitSelectionCommand",
                typeof(ICommand),
                typeof(ComboBoxBehaviors),
                new FrameworkPropertyMetadata(
                    default(ICommand), FrameworkPropertyMetadataOptions.None,
                    OnCommitSelectionCommandChanged));

        /// <summary>
        /// When true, Enter commits even if SelectedValue equals the remembered value, through the
        /// commitWithoutComparing argument.
        /// </summary>
        public static readonly DependencyProperty AlwaysCommitOnEnterProperty =
            DependencyProperty.RegisterAttached(
                "AlwaysCommitOnEnter",
                typeof(bool),
                typeof(ComboBoxBehaviors),
                new FrameworkPropertyMetadata(
                    false, FrameworkPropertyMetadataOptions.None,
                    OnAlwaysCommitOnEnterChanged));

        /// <summary>
        /// When true, Enter on the closed ComboBox also moves keyboard focus to the next element
        /// after committing.
        /// </summary>
        public static readonly DependencyProperty EnterKeyMovesFocusProperty =
            DependencyProperty.RegisterAttached(
                "EnterKeyMovesFocus",
                typeof(bool),
                typeof(ComboBoxBehaviors),
                new FrameworkPropertyMetadata(
                    false, FrameworkPropertyMetadataOptions.None,
                    OnEnterKeyMovesFocusChanged));

        /// <summary>
        /// Returns at once when no command is set, leaving PreviousComboBoxValue unchanged.
        /// Otherwise, unless SuppressCommit is set, it queues the command when forced or when the
        /// values differ: remembered 3 and selected 5 queues a call, selected 3 again does not. The
        /// remembered value is then replaced by the current selection whether or not a call was
        /// queued, so the next call compares against this one.
        /// </summary>
        private static void CommitIfValueChanged(ComboBox comboBox, ComboBoxBehaviorData data, bool commitWithoutComparing = false)
        {
            var command = GetCommitSelectionCommand(comboBox);
            if (command == null)
                return;
            object newValue = comboBox.SelectedValue;
            // Captured before it is overwritten at the end of this method, so the queued command
            // receives the value remembered before this commit.
            object oldValue = data.PreviousComboBoxValue;

            if (!data.SuppressCommit)
            {
                // Equals here is the static object.Equals, so two nulls count as equal and a null
                // on only one side counts as a change.
                if (commitWithoutComparing || !Equals(newValue, oldValue))
                {
                    // oftentimes the command CanExecute is determined from a view model
                    // backed by a backing store (which is often a database in my scenarios)
                    // so when the command target property is set it should succeed, otherwise
                    // the value will be reverted to its previously committed value
                    comboBox.Dispatcher.InvokeAsync(() => { command.Execute(oldValue); });
                }
            }

            // even if we block committing because we are suppressing the commit
            // we will still remember what the value was so we can check it next time
            // and determine if a commit is required
            data.PreviousComboBoxValue = newValue;
        }

        /// <summary>
        /// True while any arrow, paging, Home or End key, letter or top-row digit key is held.
        /// Callers use it to tell a keyboard-driven selection from one made some other way, such as
        /// with the mouse wheel. Keypad digits are not checked.
        /// </summary>
        private static bool IsSelectionKeyDown()
        {
            return Keyboard.IsKeyDown(Key.Down) ||
                   Keyboard.IsKeyDown(Key.Up) ||
                   Keyboard.IsKeyDown(Key.Left) ||
                   Keyboard.IsKeyDown(Key.Right) ||
                   Keyboard.IsKeyDown(Key.PageUp) ||
                   Keyboard.IsKeyDown(Key.PageDown) ||
                   Keyboard.IsKeyDown(Key.Home) ||
                   Keyboard.IsKeyDown(Key.End) ||

                   Keyboard.IsKeyDown(Key.A) ||
                   Keyboard.IsKeyDown(Key.B) ||
                   Keyboard.IsKeyDown(Key.C) ||
                   Keyboard.IsKeyDown(Key.D) ||
                   Keyboard.IsKeyDown(Key.E) ||
                   Keyboard.IsKeyDown(Key.F) ||
                   Keyboard.IsKeyDown(Key.G) ||
                   Keyboard.IsKeyDown(Key.H) ||
                   Keyboard.IsKeyDown(Key.I) ||
                   Keyboard.IsKeyDown(Key.J) ||
                   Keyboard.IsKeyDown(Key.K) ||
                   Keyboard.IsKeyDown(Key.L) ||
                   Keyboard.IsKeyDown(Key.M) ||
                   Keyboard.IsKeyDown(Key.N) ||
                   Keyboard.IsKeyDown(Key.O) ||
                   Keyboard.IsKeyDown(Key.P) ||
                   Keyboard.IsKeyDown(Key.Q) ||
                   Keyboard.IsKeyDown(Key.R) ||
                   Keyboard.IsKeyDown(Key.S) ||
                   Keyboard.IsKeyDown(Key.T) ||
                   Keyboard.IsKeyDown(Key.U) ||
                   Keyboard.IsKeyDown(Key.V) ||
                   Keyboard.IsKeyDown(Key.W) ||
                   Keyboard.IsKeyDown(Key.X) ||
                   Keyboard.IsKeyDown(Key.Y) ||
                   Keyboard.IsKeyDown(Key.Z) ||

                   Keyboard.IsKeyDown(Key.D0) ||
                   Keyboard.IsKeyDown(Key.D1) ||
                   Keyboard.IsKeyDown(Key.D2) ||
                   Keyboard.IsKeyDown(Key.D3) ||
                   Keyboard.IsKeyDown(Key.D4) ||
                   Keyboard.IsKeyDown(Key.D5) ||
                   Keyboard.IsKeyDown(Key.D6) ||
                   Keyboard.IsKeyDown(Key.D7) ||
                   Keyboard.IsKeyDown(Key.D8) ||
                   Keyboard.IsKeyDown(Key.D9);
        }

        public static void SetCommitSelectionCommand(ComboBox element, ICommand value)
        {
            element.SetValue(CommitSelectionCommandProperty, value);
        }

        public static ICommand GetCommitSelectionCommand(ComboBox element)
        {
            return (ICommand)element.GetValue(CommitSelectionCommandProperty);
        }

        /// <summary>
        /// Only ensures the state and handlers exist; the command is read again on each commit, so
        /// clearing it unhooks nothing and commits just stop at the null check.
        /// </summary>
        private static void OnCommitSelectionCommandChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var comboBox = (ComboBox)d;
            var subscription = GetSubscription(comboBox);
        }

        /// <summary>
        /// Setup only, as above; the flag itself is read on each Enter press.
        /// </summary>
        private static void OnAlwaysCommitOnEnterChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var comboBox = (ComboBox)d;
            var subscription = GetSubscription(comboBox);
        }

        public static void SetAlwaysCommitOnEnter(ComboBox element, bool value)
        {
            element.SetValue(AlwaysCommitOnEnterProperty, value);
        }

        public static bool GetAlwaysCommitOnEnter(ComboBox element)
        {
            return (bool)element.GetValue(AlwaysCommitOnEnterProperty);
        }

        /// <summary>
        /// Setup only; the flag is read on each Enter press that commits.
        /// </summary>
        private static void OnEnterKeyMovesFocusChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var comboBox = (ComboBox)d;
            var subscription = GetSubscription(comboBox);
        }

        public static void SetEnterKeyMovesFocus(ComboBox element, bool value)
        {
            element.SetValue(EnterKeyMovesFocusProperty, value);
        }

        public static bool GetEnterKeyMovesFocus(ComboBox element)
        {
            return (bool)element.GetValue(EnterKeyMovesFocusProperty);
        }

        #region IsScrollingHack

        /// <summary>
        /// Independent of the commit state: setting it neither creates the per-ComboBox data nor
        /// hooks the commit handlers.
        /// </summary>
        public static readonly DependencyProperty IsScrollingHackEnabledProperty =
            DependencyProperty.RegisterAttached(
                "IsScrollingHackEnabled",
                typeof(bool),
                typeof(ComboBoxBehaviors),
                new PropertyMetadata(OnIsScrollingHackEnabledChanged));

        public static bool GetIsScrollingHackEnabled(ComboBox obj)
        {
            return (bool)obj.GetValue(IsScrollingHackEnabledProperty);
        }

        public static void SetIsScrollingHackEnabled(ComboBox obj, bool value)
        {
            obj.SetValue(IsScrollingHackEnabledProperty, value);
        }

        /// <summary>
        /// On enable, adds to the ComboBox's own resources a style keyed by the ComboBoxItem type,
        /// so items inside this ComboBox pick it up and send RequestBringIntoView to the handler
        /// below. On disable, removes whatever is stored under that key. Setting the same value
        /// again returns early, which also keeps Add from being called with a key already present.
        /// </summary>
        private static void OnIsScrollingHackEnabledChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var comboBox = (ComboBox)d;
            var oldValue = (bool)e.OldValue;
            var newValue = (bool)e.NewValue;
            if (oldValue == newValue)
                return;
            if (!newValue)
            {
                comboBox.Resources.Remove(typeof(ComboBoxItem));
                return;
            }
            var setter = new EventSetter
            {
                Event = FrameworkElement.RequestBringIntoViewEvent,
                Handler = new RequestBringIntoViewEventHandler(IsScrollingHackEnabled_OnRequestBringIntoViewEvent)
            };
            var style = new Style(typeof(ComboBoxItem));
            style.Setters.Add(setter);
            comboBox.Resources.Add(typeof(ComboBoxItem), style);
        }

        /// <summary>
        /// Marks the request handled, which stops the list from scrolling the item into view,
        /// except while a selection key is held, so keyboard navigation still scrolls to the new
        /// item.
        /// </summary>
        private static void IsScrollingHackEnabled_OnRequestBringIntoViewEvent(object sender, RequestBringIntoViewEventArgs e)
        {
            if (IsSelectionKeyDown())
                return;
            e.Handled = true;
        }
        #endregion

        /// <summary>
        /// Read only when focus leaves; it has no change callback, so setting it alone hooks no
        /// handlers.
        /// </summary>
        public static readonly DependencyProperty SuppressCommitOnBlurProperty =
            DependencyProperty.RegisterAttached(
                "SuppressCommitOnBlur",
                typeof(bool),
                typeof(ComboBoxBehaviors),
                new PropertyMetadata(false));

        public static bool GetSuppressCommitOnBlur(ComboBox obj)
        {
            return (bool)obj.GetValue(SuppressCommitOnBlurProperty);
        }

        public static void SetSuppressCommitOnBlur(ComboBox obj, bool value)
        {
            obj.SetValue(SuppressCommitOnBlurProperty, value);
        }

        /// <summary>
        /// Gaining focus within the ComboBox records the current selection as the baseline; losing
        /// it commits against that baseline unless SuppressCommitOnBlur is set. Focus moving
        /// between the ComboBox and elements inside it keeps the value true, so nothing is
        /// committed then.
        /// </summary>
        private static void comboBox_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var oldValue = (bool)e.OldValue;
            var newValue = (bool)e.NewValue;
            if (oldValue == newValue)
                return;
            var comboBox = sender as ComboBox;
            if (comboBox == null)
                return;
            var subscription = GetSubscription(comboBox);
            if (newValue)
            {
                // just got focus - remember the value
                subscription.PreviousComboBoxValue = comboBox.SelectedValue;
            }
            else
            {
                // just lost focus - commit the value if required, unless we have been told to suppress commitment
                if (!GetSuppressCommitOnBlur(comboBox))
                    CommitIfValueChanged(comboBox, subscription);
            }
        }

        /// <summary>
        /// Handles Enter in two ways. When the ComboBox itself is the source and its drop-down is
        /// closed, Enter is consumed and committed at once, forced when AlwaysCommitOnEnter is set.
        /// When the key comes from an element inside the ComboBox, such as the text box of an
        /// editable one, the commit is queued on the dispatcher so it runs after that element has
        /// processed the key.
        /// </summary>
        private static void comboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var comboBox = sender as ComboBox;
            if (comboBox == null)
                return;
            // OriginalSource is the ComboBox only when the key reached it directly rather than
            // through a part inside it.
            bool comboBoxFocused = comboBox == e.OriginalSource;
            var data = GetSubscription(comboBox);
            bool alwaysCommitOnEnter = GetAlwaysCommitOnEnter(comboBox);
            if (comboBoxFocused)
            {
                // With the drop-down open the key is left unhandled and passes on to the ComboBox.
                if(e.Key == Key.Return && !comboBox.IsDropDownOpen)
                {
                    e.Handled = true;
                    CommitIfValueChanged(comboBox, data, alwaysCommitOnEnter);
                    if (GetEnterKeyMovesFocus(comboBox))
                    {
                        // Moving focus away can raise the focus-loss commit; SuppressCommit blocks
                        // any commit during MoveFocus while still letting the remembered value
                        // update. The old flag is restored in finally so an exception from
                        // MoveFocus does not leave commits blocked.
                        bool oldSuppress = data.SuppressCommit;
                        data.SuppressCommit = true;
                        try
                        {
                            var focusedElement = Keyboard.FocusedElement as UIElement;
                            focusedElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                        }
                        finally
                        {
                            data.SuppressCommit = oldSuppress;
                        }
                    }
                }
            }
            else
            {
                if (e.Key == Key.Return)
                {
                    comboBox.Dispatcher.InvokeAsync(() =>
                    {
                        // always handles case where text is typed into the combobox
                        CommitIfValueChanged(comboBox, data, alwaysCommitOnEnter);
                    });
                }
            }
        }

        /// <summary>
        /// Reads the keyboard state before anything else. With the drop-down open, each change goes
        /// through CommitIfValueChanged. With it closed, a change made without a selection key,
        /// such as by the mouse wheel, is only recorded as the new baseline once the dispatcher
        /// runs, so it is not committed later. A keyboard change leaves the baseline as it was, so
        /// the next Enter or focus loss commits it.
        /// </summary>
        private static void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var isSelectionKeyDown = IsSelectionKeyDown();

            var comboBox = sender as ComboBox;
            if (comboBox == null)
                return;
            var data = GetSubscription(comboBox);

            if (comboBox.IsDropDownOpen)
            {
                // this will be triggered by keyboard or mouse, but
                // in this case we don't want to include it in
                // the undo stack as we will wait until a CommitIfValueChanged
                // before committing - escape button cancel the changes
                // which will be revereted without being committed
                // because the PreviousComboBoxValue has updated
                // to the value the user tried
                // effectively it will be remembered at pressing enter or clicking away,
                // which is effectively when the drop down closes
                CommitIfValueChanged(comboBox, data);
                // will always remember the value, even if we didn't commit it
                // just to be safe
            }
            else
            {
                // this will be triggered when when mouse wheel
                // is moved with the list is closed
                // so we remember that, but we don't do anything more
                // than that
                // but if it's not the result of mouse wheel being
                // moved - then we will remember it
                if (!isSelectionKeyDown)
                {
                    // remember that these changes are still safe
                    // to commit to the undo stack
                    comboBox.Dispatcher.InvokeAsync(() =>
                    {
                        data.PreviousComboBoxValue = comboBox.SelectedValue;
                    });
                }
            }
        }

    }
}
