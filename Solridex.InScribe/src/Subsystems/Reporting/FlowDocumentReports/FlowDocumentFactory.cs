/*
 * Wraps text in WPF TableCells for flow-document tables: a value is formatted or converted to
 * text, and a null value yields an empty cell instead of a paragraph.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Solridex.InScribe.Subsystems.Reporting.FlowDocumentReports
{
    public static class FlowDocumentFactory
    {
        public static TableCell CreateHeaderCell(String contents)
        {
            return new TableCell(new Paragraph(new Run(contents)));
        }
        
        public static TableCell CreateTableCell(String contents)
        {
            // A null string fails the is test, so it gets an empty cell rather than a Run.
            if (contents is String)
                return new TableCell(new Paragraph(new Run(contents)) { TextAlignment = TextAlignment.Left });
            else
                return new TableCell();
        }

        public static TableCell CreateTableCell<T>(T contents, String stringFormat)
        {
            if (contents != null)
            {
                if (stringFormat != null)
                    return CreateTableCell(String.Format(stringFormat, contents));

                return CreateTableCell(contents.ToString());
            }
            return new TableCell();
        }

        public static TableCell CreateTableCell<T>(T contents)
        {
            return CreateTableCell<T>(contents, null);
        }
    }
}
