/*
 * Lays out shortcut groups as a printable two-column FlowDocument table in portrait orientation.
 * GetReport walks each ShortcutGroupEntity and adds a heading row that spans both columns. It then
 * adds one row per shortcut, pairing its display text with its key, and CreateShortcutTableCell
 * builds each of those cells. The page size passed in fixes the document's page width, page height
 * and column width.
 */
using Solridex.InScribe.Subsystems.Reporting.Entities;
using Solridex.InScribe.ValueConverters;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Solridex.InScribe.Subsystems.Reporting.FlowDocumentReports
{
    public class ShortcutReport : IFlowDocumentReport
    {
        List<ShortcutGroupEntity> shortcutGroups;
        public String Title { get; set; }
        public System.Printing.PageOrientation ReportOrientation { get; set; }

        public ShortcutReport(List<ShortcutGroupEntity> shortcutGroups, String title)
        {
            this.shortcutGroups = shortcutGroups;
            this.Title = title;
            this.ReportOrientation = System.Printing.PageOrientation.Portrait;
        }

        /// <summary>
        /// Builds a cell with a thin gray bottom rule and one unit of vertical padding; null text
        /// becomes an empty Run, and selected shortcuts get a light blue background.
        /// </summary>
        private TableCell CreateShortcutTableCell(String displayText, bool isSelected)
        {
            SolidColorBrush borderBrush = new SolidColorBrush(Colors.Gray);
            SolidColorBrush backgroundBrush = new SolidColorBrush(Colors.LightBlue);

            TableCell tableCell = new TableCell(new Paragraph(new Run(displayText ?? String.Empty)));
            tableCell.Padding = new Thickness(00, 1, 0, 1);
            tableCell.BorderThickness = new Thickness(0, 0, 0, 1);
            tableCell.BorderBrush = borderBrush;

            if (isSelected)
            {
                tableCell.Background = backgroundBrush;
            }

            return tableCell;
        }

        public FlowDocument GetReport(Size pageSize)
        {
            KeyGestureToStringConverter converter = new KeyGestureToStringConverter();
            FlowDocument doc = new FlowDocument();
            doc.PageHeight = pageSize.Height;
            doc.PageWidth = pageSize.Width;
            // A column width equal to the page width with no gap keeps the content in one column
            // instead of letting the document split it across columns.
            doc.ColumnWidth = pageSize.Width;
            doc.PagePadding = new Thickness(50);
            doc.FontSize = 18;
            doc.ColumnGap = 0d;

            Table newTable = new Table();
            doc.Blocks.Add(newTable);
            TableRowGroup tableRowGroup = new TableRowGroup();
            newTable.RowGroups.Add(tableRowGroup);

            newTable.CellSpacing = 0;

            // shortcutGroups and each group's Shortcuts list must be non-null, since both are
            // enumerated without checks.
            foreach (ShortcutGroupEntity shortcutGroup in shortcutGroups)
            {
                TableRow shortcutGroupRow = new TableRow();
                TableCell shortcutGroupCell = new TableCell(new Paragraph(new Run(shortcutGroup.Display ?? String.Empty)));
                shortcutGroupCell.Padding = new Thickness(0, 8, 0, 0);
                shortcutGroupCell.FontSize = 24;
                // Spanning two columns lets the group heading run across both the display and key
                // cells below it.
                shortcutGroupCell.ColumnSpan = 2;
                shortcutGroupRow.Cells.Add(shortcutGroupCell);
                tableRowGroup.Rows.Add(shortcutGroupRow);

                foreach (ShortcutEntity shortcut in shortcutGroup.Shortcuts)
                {
                    TableRow shortcutRow = new TableRow();

                    TableCell displayCell = CreateShortcutTableCell(shortcut.Display, shortcut.IsSelected);
                    TableCell shortcutCell = CreateShortcutTableCell(shortcut.Key, shortcut.IsSelected);

                    shortcutRow.Cells.Add(displayCell);
                    shortcutRow.Cells.Add(shortcutCell);

                    tableRowGroup.Rows.Add(shortcutRow);
                }
            }

            return doc;
        }
    }
}
