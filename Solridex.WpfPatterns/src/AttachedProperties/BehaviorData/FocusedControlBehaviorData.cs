/*
 * Links a focus-watched control to the control whose Foreground changes.
 */
using System.Windows;
using System.Windows.Controls;

namespace Solridex.WpfPatterns.AttachedProperties.BehaviorData
{
    internal class FocusedControlBehaviorData
    {
        public Control HighlightControl { get; set; }
    }
}
