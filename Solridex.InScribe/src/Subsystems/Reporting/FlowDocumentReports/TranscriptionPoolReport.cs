/*
 * Builds a printable WPF FlowDocument that lists transcription pool records, one row per record,
 * under a centered bold title. GetReport compares the page width with the full eleven-column width
 * plus margins. It then lays all columns out in one table, or splits them into a six-column table
 * and a five-column table separated by a page-break section. Three blocks, for columns, header
 * cells and data cells, each branch on that same flag and must keep one field order, and each
 * table's header row is the first row of its single row group. Cell construction is delegated to
 * FlowDocumentFactory, which receives the format constants below for dates, durations and hours.
 */
using System.Collections.Generic;
using System.Printing;
using System.Windows;
using System.Windows.Documents;
using Solridex.InScribe.Subsystems.Reporting.Entities;

namespace Solridex.InScribe.Subsystems.Reporting.FlowDocumentReports
{
    /// <summary>
    /// Prints the pool of pending dictations. On narrow pages it splits into two tables on separate
    /// pages, whose rows pair up by position.
    /// </summary>
    public class TranscriptionPoolReport : IFlowDocumentReport
    {
        /// <summary>
        /// "g" gives the current culture's short date followed by its short time.
        /// </summary>
        private const string DateTimeOffsetFormat = "{0:g}";
        /// <summary>
        /// The colons are escaped, as TimeSpan custom formats require. hh is only the hours
        /// component, so 90 minutes prints "01:30:00" and 26 hours prints "02:00:00".
        /// </summary>
        private const string TimeSpanFormat = @"{0:hh\:mm\:ss}";
        /// <summary>
        /// This gives two fixed decimals, so 1.5 hours prints "1.50".
        /// </summary>
        private const string DoubleFormat = "{0:0.00}";
        /// <summary>
        /// Widths are WPF device-independent units of 1/96 inch. The eleven columns sum to 870, so
        /// the one-table layout needs about 9.06 inches of printable width.
        /// </summary>
        private const int transcriptionIdColumnWidth = 70;
        private const int clientColumnWidth = 100;
        private const int dictatorColumnWidth = 110;
        private const int documentTypeColumnWidth = 100;
        private const int locationColumnWidth = 90;
        private const int priorityColumnWidth = 60;
        private const int dateReceivedColumnWidth = 80;
        private const int lengthColumnWidth = 60;
        private const int TATColumnWidth = 60;
        private const int dateDueColumnWidth = 80;
        private const int receiptCodeColumnWidth = 60;
        /// <summary>
        /// This is applied as PagePadding on all four sides, so the printable width is the page
        /// width minus 96. A page 1056 wide leaves 960 for the 870 of columns, while one 816 wide
        /// leaves only 720.
        /// </summary>
        private const int marginWidth = 48;
        /// <summary>
        /// This is all eleven columns plus both margins: 870 + 96 = 966.
        /// </summary>
        private const int onePageReportWidth = 966;

        /// <summary>
        /// The sequence is held by reference and enumerated again on each GetReport call, so a
        /// lazily evaluated query reruns for every report and reflects its source at that moment.
        /// </summary>
        private IEnumerable<TranscriptionPoolEntity> transcriptionPoolEntities;
        /// <summary>
        /// It supplies the header wording for the client, dictator, document type and location
        /// columns; the other headers are fixed English text.
        /// </summary>
        private ReportingLabelsEntity reportingLabelsEntity;

        public string Title { get; set; }
        /// <summary>
        /// GetReport never reads this; the layout depends only on the page size passed to it.
        /// </summary>
        public PageOrientation ReportOrientation { get; set; }

        public TranscriptionPoolReport(IEnumerable<TranscriptionPoolEntity> transcriptionPoolEntities, ReportingLabelsEntity reportingLabelsEntity, string title)
        {
            this.transcriptionPoolEntities = transcriptionPoolEntities;
            this.reportingLabelsEntity = reportingLabelsEntity;
            // Title is read when GetReport runs, so changing it after construction changes the
            // heading of the next report built.
            this.Title = title;
            this.ReportOrientation = PageOrientation.Landscape;
        }

        /// <summary>
        /// When split, the first page holds six columns 530 wide and the second the remaining five,
        /// 340 wide. Column widths, headers and row cells must list the fields in the same order.
        /// </summary>
        public FlowDocument GetReport(Size pageSize)
        {
            // For example, a page 816 wide splits, while one 1056 wide does not.
            bool breakReport = pageSize.Width < onePageReportWidth;

            FlowDocument flowDocument = new FlowDocument();
            // A uniform thickness puts the same 48-unit margin on the top, bottom, left and right.
            flowDocument.PagePadding = new Thickness(marginWidth);
            // Fixing the column width to the page width and making it inflexible keeps
            // FlowDocument from flowing the content into several side-by-side columns on a wide
            // page.
            flowDocument.ColumnWidth = pageSize.Width;
            flowDocument.PageWidth = pageSize.Width;
            flowDocument.PageHeight = pageSize.Height;
            flowDocument.IsColumnWidthFlexible = false;

            Paragraph titleParagraph = new Paragraph(new Run(this.Title));
            titleParagraph.TextAlignment = TextAlignment.Center;
            titleParagraph.FontSize = 14;
            titleParagraph.FontWeight = FontWeights.Bold;
            flowDocument.Blocks.Add(titleParagraph);

            // Both tables are created each time, but the second one is added to the document only
            // in the split case; otherwise poolTable receives all eleven columns.
            Table poolTable = new Table();
            Table landscapePoolTable = new Table();
            poolTable.CellSpacing = 2;
            landscapePoolTable.CellSpacing = 2;

            // These six columns, ID, client, dictator, document type, location and priority, are
            // the same in both layouts, so they are added before the branch.
            poolTable.Columns.Add(new TableColumn { Width = new GridLength(transcriptionIdColumnWidth) });
            poolTable.Columns.Add(new TableColumn { Width = new GridLength(clientColumnWidth) });
            poolTable.Columns.Add(new TableColumn { Width = new GridLength(dictatorColumnWidth) });
            poolTable.Columns.Add(new TableColumn { Width = new GridLength(documentTypeColumnWidth) });
            poolTable.Columns.Add(new TableColumn { Width = new GridLength(locationColumnWidth) });
            poolTable.Columns.Add(new TableColumn { Width = new GridLength(priorityColumnWidth) });

            // The second table runs date received, length, TAT, receipt code, due date. The
            // headers and cells below must follow the same order.
            if (breakReport)
            {
                landscapePoolTable.Columns.Add(new TableColumn { Width = new GridLength(dateReceivedColumnWidth) });
                landscapePoolTable.Columns.Add(new TableColumn { Width = new GridLength(lengthColumnWidth) });
                landscapePoolTable.Columns.Add(new TableColumn { Width = new GridLength(TATColumnWidth) });
                landscapePoolTable.Columns.Add(new TableColumn { Width = new GridLength(receiptCodeColumnWidth) });
                landscapePoolTable.Columns.Add(new TableColumn { Width = new GridLength(dateDueColumnWidth) });

                // Blocks render in the order added: the first table, then the break, then the
                // second table. A long first table continues over as many pages as it needs before
                // the break takes effect.
                flowDocument.Blocks.Add(poolTable);
                // This empty section with BreakPageBefore starts the second table on a new page.
                flowDocument.Blocks.Add(new Section { BreakPageBefore = true });
                flowDocument.Blocks.Add(landscapePoolTable);
            }
            else
            {
                // Here the same five columns follow the first six in one table, giving the 870
                // total that the width test assumed.
                poolTable.Columns.Add(new TableColumn { Width = new GridLength(dateReceivedColumnWidth) });
                poolTable.Columns.Add(new TableColumn { Width = new GridLength(lengthColumnWidth) });
                poolTable.Columns.Add(new TableColumn { Width = new GridLength(TATColumnWidth) });
                poolTable.Columns.Add(new TableColumn { Width = new GridLength(receiptCodeColumnWidth) });
                poolTable.Columns.Add(new TableColumn { Width = new GridLength(dateDueColumnWidth) });

                flowDocument.Blocks.Add(poolTable);
            }

            // This group holds the header row and all data rows.
            TableRowGroup poolTableHeaderGroup = new TableRowGroup();
            // Header and data rows share font size 8 and differ only in weight.
            TableRow poolTableHeaderRow = new TableRow { FontSize = 8, FontWeight = FontWeights.Bold };

            TableRowGroup landscapePoolTableHeaderGroup = new TableRowGroup();
            TableRow landscapePoolTableHeaderRow = new TableRow { FontSize = 8, FontWeight = FontWeights.Bold };

            poolTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Transcription ID"));
            // Four headers come from the labels entity, and the header text is whatever that
            // entity holds at the time of the call.
            poolTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell(reportingLabelsEntity.Client));
            poolTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell(reportingLabelsEntity.Dictator));
            poolTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell(reportingLabelsEntity.DocumentType));
            poolTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell(reportingLabelsEntity.Location));
            poolTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Priority"));


            // In the split case the second table gets its own header row, so each page is labeled
            // independently.
            if (breakReport)
            {
                landscapePoolTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Date Received"));
                landscapePoolTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Length"));
                landscapePoolTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("TAT"));
                landscapePoolTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Receipt Code"));
                landscapePoolTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Date Due"));

                // Adding the header row before any data row makes it the first row of the group,
                // and the loop below appends to this same group.
                poolTableHeaderGroup.Rows.Add(poolTableHeaderRow);
                poolTable.RowGroups.Add(poolTableHeaderGroup);

                landscapePoolTableHeaderGroup.Rows.Add(landscapePoolTableHeaderRow);
                landscapePoolTable.RowGroups.Add(landscapePoolTableHeaderGroup);

            }
            else
            {
                // Without a split, these headers continue the same row, matching the eleven
                // columns added earlier.
                poolTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Date Received"));
                poolTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Length"));
                poolTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("TAT"));
                poolTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Receipt Code"));
                poolTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Date Due"));

                poolTableHeaderGroup.Rows.Add(poolTableHeaderRow);
                poolTable.RowGroups.Add(poolTableHeaderGroup);
            }

            // Each record adds paired rows in step, so rows line up by position across the two
            // pages. No records gives header rows only.
            foreach (var transcriptionPool in transcriptionPoolEntities)
            {
                // Both rows are created for every record, but the second one is filled and used
                // only when the report splits.
                TableRow poolTableRow = new TableRow { FontSize = 8, FontWeight = FontWeights.Normal };

                TableRow landscapePoolTableRow = new TableRow { FontSize = 8, FontWeight = FontWeights.Normal };

                poolTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPool.TranscriptionID));
                poolTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPool.Client));
                // The column headed by the Dictator label shows the record's Author value.
                poolTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPool.Author));
                poolTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPool.DocumentType));
                poolTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPool.Location));
                poolTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPool.Priority));

                if (breakReport)
                {
                    // The format constants are passed to the factory together with the value; the
                    // field comments above show what each one prints.
                    landscapePoolTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPool.DateReceived, DateTimeOffsetFormat));
                    landscapePoolTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPool.Length, TimeSpanFormat));
                    // TurnAroundTimeHours fills the TAT column.
                    landscapePoolTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPool.TurnAroundTimeHours, DoubleFormat));
                    landscapePoolTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPool.ReceiptCode));
                    landscapePoolTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPool.DueDate, DateTimeOffsetFormat));

                    // Both rows are appended in the same iteration, so record n is row n + 1 in
                    // each table, counting the header. Skipping either add would misalign every
                    // later pair across the two pages.
                    poolTableHeaderGroup.Rows.Add(poolTableRow);
                    landscapePoolTableHeaderGroup.Rows.Add(landscapePoolTableRow);
                }
                else
                {
                    // These five cells follow the same order as the columns and headers of the
                    // unsplit branch.
                    poolTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPool.DateReceived, DateTimeOffsetFormat));
                    poolTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPool.Length, TimeSpanFormat));
                    poolTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPool.TurnAroundTimeHours, DoubleFormat));
                    poolTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPool.ReceiptCode));
                    poolTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPool.DueDate, DateTimeOffsetFormat));

                    poolTableHeaderGroup.Rows.Add(poolTableRow);
                }
            }
            // The returned document carries the page width and height that chose the layout, so
            // pagination at print time uses the same width as the split test.
            return flowDocument;
        }
    }
}
