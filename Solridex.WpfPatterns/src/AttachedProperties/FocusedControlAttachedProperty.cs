/*
 * Recolors one control's Foreground as keyboard focus enters and leaves another control. Setting
 * FocusedControl on a highlight control H to a target T stores H in T's behavior data, and the
 * first time it also hooks T's GotKeyboardFocus and LostKeyboardFocus. Those events bubble, so
 * focus on T or on anything inside it counts. The handlers paint H with the FocusedBrush or
 * UnfocusedBrush found by walking up from H through its logical ancestors, falling back to system
 * brushes. Changing either brush property does nothing at once; the new brush is used on the next
 * focus change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;


namespace Solridex.WpfPatterns.AttachedProperties
{
    // An attached dependency property that will highlight a control when any child receives
    // focus.
    using Solridex.WpfPatterns.AttachedProperties.BehaviorData;
    public class FocusedControlAttachedProperty
    {
        /// <summary>
        /// Holds the per-target data; it has no default and no callback, and is written only
        /// through GetSubscription.
        /// </summary>
        private static readonly DependencyProperty BehaviorDataProperty =
            DependencyProperty.RegisterAttached(
                "BehaviorData",
                typeof(FocusedControlBehaviorData),
                typeof(FocusedControlAttachedProperty),
                null
            );

        /// <summary>
        /// Brush used while the watched control holds focus; it may be set on the highlight control
        /// or on any logical ancestor of it.
        /// </summary>
        public static readonly DependencyProperty FocusedBrushProperty =
            DependencyProperty.RegisterAttached(
                "FocusedBrush",
                typeof(Brush),
                typeof(FocusedControlAttachedProperty),
                new FrameworkPropertyMetadata(
                    null,
                    FrameworkPropertyMetadataOptions.None,
                    OnChanged
                )
            );

        public static readonly DependencyProperty UnfocusedBrushProperty =
            DependencyProperty.RegisterAttached(
                "UnfocusedBrush",
                typeof(Brush),
                typeof(FocusedControlAttachedProperty),
                new FrameworkPropertyMetadata(
                    null,
                    FrameworkPropertyMetadataOptions.None,
                    OnChanged
                )
            );

        /// <summary>
        /// Set on the control to be highlighted, with the watched control as the value.
        /// </summary>
        public static readonly DependencyProperty FocusedControlProperty =
            DependencyProperty.RegisterAttached(
                "FocusedControl",
                typeof(Control),
                typeof(FocusedControlAttachedProperty),
                new FrameworkPropertyMetadata(
                    null,
                    FrameworkPropertyMetadataOptions.None,
                    OnChanged
                )
            );

        /// <summary>
        /// Changes the attached sub-behavorial DependencyObject.
        /// </summary>
        private static void SetBehaviorData(Control element, FocusedControlBehaviorData value)
        {
            element.SetValue(BehaviorDataProperty, value);
        }

        /// <summary>
        /// Gets the attached sub-behavorial dependency object.
        /// </summary>
        private static FocusedControlBehaviorData GetBehaviorData(Control element)
        {
            return (FocusedControlBehaviorData)element.GetValue(BehaviorDataProperty);
        }


        public static void SetFocusedBrush(Control element, Brush value)
        {
            element.SetValue(FocusedBrushProperty, value);
        }

        /// <summary>
        /// Walks logical parents starting at element, so a brush set on a window or panel applies
        /// to every highlight control below it; the first non-null Brush wins. With none found, or
        /// with a null element, it returns SystemColors.HotTrackBrush.
        /// </summary>
        public static Brush GetFocusedBrush(Control element)
        {
            for (DependencyObject parent = element; parent != null; parent = LogicalTreeHelper.GetParent(parent) )
            {
                object resource = parent.GetValue(FocusedBrushProperty);
                if( resource is not null )
                {
                    var brush = resource as Brush;
                    if( brush is not null )
                    {
                        return brush as Brush;
                    }
                }
            }

            return SystemColors.HotTrackBrush;
        }

        public static void SetUnfocusedBrush(Control element, Brush value)
        {
            element.SetValue(UnfocusedBrushProperty, value);
        }

        /// <summary>
        /// Same lookup as GetFocusedBrush, but it falls back to SystemColors.ControlTextBrush.
        /// </summary>
        public static Brush GetUnfocusedBrush(Control element)
        {
            for (DependencyObject parent = element; parent != null; parent = LogicalTreeHelper.GetParent(parent) )
            {
                object resource = parent.GetValue(UnfocusedBrushProperty);
                if( resource is not null )
                {
                    var brush = resource as Brush;
                    if( brush is not null )
                    {
                        return brush as Brush;
                    }
                }
            }

            return SystemColors.ControlTextBrush;
        }

        public static void SetFocusedControl(Control element, Control value)
        {
            element.SetValue(FocusedControlProperty, value);
        }

        public static Control GetFocusedControl(Control element)
        {
            return (Control)element.GetValue(FocusedControlProperty);
        }
        
        /// <summary>
        /// Only FocusedControl changes act here. If the new value is a Control, this control is
        /// recorded as that target's highlight control. Because HighlightControl holds a single
        /// control, when two controls name the same target the later one wins.
        /// </summary>
        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as Control;

            if( e.Property == FocusedControlProperty )
            {
                if( e.NewValue is not null )
                {
                    var targetControl = e.NewValue as Control;
                    if( targetControl is not null )
                    {
                        FocusedControlBehaviorData subscription = GetSubscription(targetControl);
                        subscription.HighlightControl = control;
                    }
                }
            }
            else if( e.Property == FocusedBrushProperty )
            {
            }
            else if( e.Property == UnfocusedBrushProperty )
            {
            }
        }

        /// <summary>
        /// Gets the subscription for a focused Control; creating one if needed.
        /// </summary>
        private static FocusedControlBehaviorData GetSubscription(Control focusedControl)
        {
            // Handlers are hooked only when the data is first created, so repeated calls never
            // subscribe twice.
            FocusedControlBehaviorData data = GetBehaviorData(focusedControl);
            if( data != null )
            {
                return data;
            }
            else
            {
                data = new FocusedControlBehaviorData();
                SetBehaviorData(focusedControl, data);

                focusedControl.GotKeyboardFocus += focusedControl_GotKeyboardFocus;
                focusedControl.LostKeyboardFocus += focusedControl_LostKeyboardFocus;

                return data;
            }
        }

        
        /// <summary>
        /// The highlight control's Foreground is set as a local value, which replaces any style or
        /// bound value. When focus moves between two elements inside the target, this runs before
        /// the got-focus handler, so the focused brush ends up applied.
        /// </summary>
        private static void focusedControl_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var focusedControl = sender as Control;

            FocusedControlBehaviorData data = GetSubscription(focusedControl);
            Control targetControl = data.HighlightControl;
            Brush   targetBrush   = GetUnfocusedBrush(targetControl);

            targetControl.Foreground = targetBrush;
        }

        /// <summary>
        /// Mirror of the lost-focus handler, using the focused brush.
        /// </summary>
        private static void focusedControl_GotKeyboardFocus( object sender, KeyboardFocusChangedEventArgs e )
        {
            var focusedControl = sender as Control;

            FocusedControlBehaviorData data = GetSubscription(focusedControl);
            Control targetControl = data.HighlightControl;
            Brush   targetBrush   = GetFocusedBrush(targetControl);

            targetControl.Foreground = targetBrush;
        }

    }
}
