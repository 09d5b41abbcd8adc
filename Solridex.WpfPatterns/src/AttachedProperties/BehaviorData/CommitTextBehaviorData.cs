/*
 * Per-TextBox state for CommitTextAttachedProperty: the text captured on GotFocus, and whether the
 * latest change followed a key-up.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;


namespace Solridex.WpfPatterns.AttachedProperties.BehaviorData
{
    internal class CommitTextBehaviorData
    {
        public string PreviousValue { get; set; }
        public bool IsKeyboardInput { get; set; }
    }
}
