/*
 * Mutable state holder with two auto-properties, an untyped previous value and a boolean, and no
 * logic of its own.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;


namespace Solridex.WpfPatterns.AttachedProperties.BehaviorData
{
    internal class ComboBoxBehaviorData
    {
        public object PreviousComboBoxValue { get; set; }

        internal bool SuppressCommit { get; set; }
    }
}
