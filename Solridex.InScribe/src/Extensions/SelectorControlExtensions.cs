using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Solridex.InScribe.Extensions
{
    public static class SelectorControlExtensions
    {
        /// <summary>
        /// Sets focus to the first item in the control and updates the layout to ensure the selected item is in view.
        /// </summary>
        public static async Task SetFocusToFirstItemAsync(this Selector selector)
        {
            // Null selects the first item.
            await selector.SetFocusToItemAsync(null);
        }

        /// <summary>
        /// Sets focus to the provided item in the control and updates the layout to ensure the selected item is in view.
        /// If the provided item is null, the first item is focused.
        /// </summary>
        public static async Task SetFocusToItemAsync(this Selector selector, object item)
        {
            // For a DataGrid, the item is scrolled into view and the layout updated so that its
            // row container exists before it is looked up below.
            var dataGrid = selector as DataGrid;
            if (dataGrid != null)
            {
                if (item != null)
                    dataGrid.ScrollIntoView(item);

                dataGrid.UpdateLayout();
            }

            // Focus moves to the selector first, in a separate dispatcher pass before the item
            // lookup.
            await selector.Dispatcher.InvokeAsync(() =>
            {
                selector.Focus();
                Keyboard.Focus(selector);
            });

            await selector.Dispatcher.InvokeAsync(() =>
            {
                Control control;
                if (item != null)
                {
                    // Falls back to the first container when the item has no generated container,
                    // e.g. when virtualization has not created it.
                    control = (Control)selector.ItemContainerGenerator.ContainerFromItem(item);
                    if (control == null)
                        control = (Control)selector.ItemContainerGenerator.ContainerFromIndex(0);
                }
                else
                {
                    control = (Control)selector.ItemContainerGenerator.ContainerFromIndex(0);
                }

                // An empty list or ungenerated containers leaves focus on the selector itself.
                if (control == null)
                    return;

                // for list view and combo boxes we can focus directly to the control.
                // for data grids there's an extra step that we need to do. We need to
                // grab the first column in the row and set focus to it.
                if (control is DataGridRow)
                {
                    var row = control as DataGridRow;
                    // Picks the first cell found in the visual tree, which is usually the first
                    // column.
                    var cell = row.GetVisualChildrenOfType<DataGridCell>().FirstOrDefault();
                    if (cell != null)
                    {
                        cell.Focus();
                        Keyboard.Focus(cell);
                    }
                }
                else
                {
                    control.Focus();
                    Keyboard.Focus(control);
                }
            });
        }
    }
}
