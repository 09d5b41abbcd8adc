/*
 * ShortcutExpanderControl is an Expander that exposes whether any of its ShortcutControl children
 * is visible, so bindings can react to it. On Loaded it collects those children with
 * GetLogicalChildrenOfType, stores them and subscribes to each one's VisibilityChanged. Every load
 * and every visibility change then recomputes HasVisibleShortcuts from the stored list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Solridex.InScribe.Extensions;

namespace Solridex.InScribe.Controls.Shortcuts
{
    public class ShortcutExpanderControl : Expander
    {
        public bool HasVisibleShortcuts
        {
            get { return (bool)GetValue(HasVisibleShortcutsProperty); }
            set
            {
                SetValue(HasVisibleShortcutsProperty, value);
            }
        }

        public static readonly DependencyProperty HasVisibleShortcutsProperty =
            DependencyProperty.Register("HasVisibleShortcuts", typeof(bool), typeof(ShortcutExpanderControl), null);

        /// <summary>
        /// The list is filled in the Loaded handler and read by UpdateHasVisibleShortcuts.
        /// </summary>
        List<ShortcutControl> shortcutList;

        public ShortcutExpanderControl()
        {
            this.shortcutList = new List<ShortcutControl>();
            this.HasVisibleShortcuts = false;
            this.Loaded += new RoutedEventHandler(this.ShortcutExpanderControl_Loaded);
        }

        private void UpdateHasVisibleShortcuts()
        {
            // The flag is true if at least one stored shortcut is Visible; Hidden and Collapsed
            // both count as not visible.
            this.HasVisibleShortcuts = this.shortcutList.Any(i => i.Visibility == Visibility.Visible);
        }

        private void ShortcutExpanderControl_Loaded(object sender, RoutedEventArgs e)
        {
            List<ShortcutControl> shortcutList = this.GetLogicalChildrenOfType<ShortcutControl>();

            // With no shortcut children the flag stays false and nothing is subscribed, so no
            // later change updates it.
            if (shortcutList == null || shortcutList.Count() == 0)
            {
                this.HasVisibleShortcuts = false;
                return;
            }

            foreach (ShortcutControl shortcut in shortcutList)
            {
                this.shortcutList.Add(shortcut);
                shortcut.VisibilityChanged += new System.EventHandler<VisibilityChangedEventArgs>(this.ShortcutControl_VisibilityChanged);
            }

            UpdateHasVisibleShortcuts();
        }

        private void ShortcutControl_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            this.UpdateHasVisibleShortcuts();
        }
    }
}
