/*
 * Saves and restores a DataGrid's column order, column widths and primary sort to and from a
 * DataGridSettings object, matching columns by the text that Tag.GetText returns for each column.
 * StoreDataGridSettings writes the tagged columns in their on-screen order and keeps only the
 * first sort description. RestoreDataGridSettings applies that sort, then moves each known column
 * to the position of its entry in the saved list and sets its width. Both methods skip columns
 * that have no tag text.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.WpfPatterns.AttachedProperties;


namespace Solridex.InScribe.Extensions
{
    public static class DataGridExtensions
    {
        public static void RestoreDataGridSettings(this DataGrid dataGrid, DataGridSettings dataGridSettings)
        {
            string sortColumnId = dataGridSettings.SortColumnId;
            ListSortDirection sortDirection = ListSortDirection.Ascending;

            if (!string.IsNullOrEmpty(sortColumnId))
            {
                sortDirection = dataGridSettings.IsSortDescending ? ListSortDirection.Descending : ListSortDirection.Ascending;
                // The sort is added to the items view before the columns are scanned, so the data
                // is already ordered; the matching column below only receives its header sort
                // direction.
                dataGrid.Items.SortDescriptions.Add(new SortDescription(sortColumnId, sortDirection));
            }

            Dictionary<string, DataGridColumn> columnDictionary = new Dictionary<string, DataGridColumn>();
            foreach (DataGridColumn column in dataGrid.Columns)
            {
                string text = Tag.GetText(column);
                if (!string.IsNullOrEmpty(text))
                {
                    // If two columns have the same tag text, the later one overwrites the earlier
                    // one, so only the last of them is restored.
                    columnDictionary[text] = column;

                    if (string.Equals(text, sortColumnId))
                    {
                        column.SortMemberPath = sortColumnId;
                        column.SortDirection = sortDirection;
                        dataGrid.Items.Refresh();
                    }
                }
            }

            // index counts every saved entry, including entries whose id is missing or unknown, so
            // those entries still take up a slot. For a saved list [A, X, B] where X matches no
            // column, A moves to 0 and B moves to 2.
            int index = -1;
            foreach (var columnSettings in dataGridSettings.Columns)
            {
                string columnId = columnSettings.Id;
                index++;

                DataGridColumn column;
                if (!string.IsNullOrEmpty(columnId) && columnDictionary.TryGetValue(columnId, out column))
                {
                    int originalIndex = dataGrid.Columns.IndexOf(column);
                    if (originalIndex != -1)
                    {
                        // The width is applied even when the column is already at the right
                        // position.
                        column.Width = columnSettings.Length;

                        // The bounds check prevents Move from getting an index past the end when
                        // the saved list has more entries than the grid has columns, for example
                        // saved index 5 with only 4 columns.
                        if (originalIndex != index && index < dataGrid.Columns.Count)
                        {
                            dataGrid.Columns.Move(originalIndex, index);
                        }
                    }
                }
            }
        }

        public static void StoreDataGridSettings(this DataGrid dataGrid, DataGridSettings dataGridSettings)
        {
            var columnsSettings = dataGridSettings.Columns;
            // The list is cleared first so that it holds only the grid's current columns and no
            // leftovers from an earlier store.
            columnsSettings.Clear();

            // Ordering by DisplayIndex records the order the user sees after dragging columns, not
            // the collection order, which Restore then rebuilds with Columns.Move.
            foreach (DataGridColumn column in dataGrid.Columns.OrderBy(i => i.DisplayIndex))
            {
                string text = Tag.GetText(column);
                if (!string.IsNullOrEmpty(text))
                {
                    columnsSettings.Add(new DataGridColumnSettings
                    {
                        Id = text,
                        Length = column.Width
                    });
                }
            }

            var sorts = dataGrid.Items.SortDescriptions;
            // Only the first sort description is stored. When there is no sort, SortColumnId and
            // IsSortDescending keep whatever values they already had.
            if (sorts != null && sorts.Count > 0)
            {
                var sort = sorts[0];
                var sortColumnId = sort.PropertyName;

                dataGridSettings.SortColumnId = sortColumnId;
                dataGridSettings.IsSortDescending = (sort.Direction == ListSortDirection.Descending);
            }
        }
    }
}
