/*
 * Builds a printable WPF FlowDocument listing transcription log entries as a titled table.
 * GetReport first decides from the page width whether every column fits on one page; if not, it
 * moves trailing columns into a second table placed after a page break. Columns, header cells and
 * per-entry cells are then added in three separate passes that repeat the same branches, so each
 * pass must add its cells in the same order as the columns. The displayPHI flag adds patient id
 * and name columns and includeDocumentPrice adds a price column, both fixed in the constructor.
 */
using System.Collections.Generic;
using System.Printing;
using System.Windows;
using System.Windows.Documents;
using Solridex.InScribe.Subsystems.Reporting.Entities;

namespace Solridex.InScribe.Subsystems.Reporting.FlowDocumentReports
{
    /// <summary>
    /// Configured once in the constructor; each GetReport call builds a fresh document for the page
    /// size it is given.
    /// </summary>
    public class TranscriptionLogReport : IFlowDocumentReport
    {
        /// <summary>
        /// Composite format for the price cell: F2 fixes two decimals, so 12.5 is shown as $12.50.
        /// </summary>
        private const string currencyFormat = "${0:F2}";
        /// <summary>
        /// Column widths in WPF device-independent units of 1/96 inch, passed to GridLength as
        /// fixed pixel widths.
        /// </summary>
        private const int transcriptionIdColumnWidth = 70;
        private const int patientIDColumnWidth = 60;
        private const int patientNameColumnWidth = 100;
        private const int dictatorColumnWidth = 110;
        private const int documentTypeColumnWidth = 100;
        private const int locationColumnWidth = 90;
        private const int stdLinesColumnWidth = 60;
        private const int ssLinesColumnWidth = 60;
        private const int qtLinesColumnWidth = 60;
        private const int documentPriceColumnWidth = 60;
        private const int statColumnWidth = 60;
        private const int receiptCodeColumnWidth = 60;
        /// <summary>
        /// Applied to all four page sides, so it counts twice against the page width.
        /// </summary>
        private const int marginWidth = 48;
        /// <summary>
        /// Equals the unsplit non-PHI columns with price plus both margins: 70+110+100+90+60*6 =
        /// 730, plus 2*48 = 826; cell spacing is not counted.
        /// </summary>
        private const int onePageReportWidth = 826;
        /// <summary>
        /// Same sum with the 60-wide patient id and 100-wide patient name columns added: 730+160+96
        /// = 986.
        /// </summary>
        private const int onePageReportWidthPHI = 986;

        /// <summary>
        /// Set only in the constructor; the entries are enumerated when GetReport runs, not when
        /// the report is created.
        /// </summary>
        private IEnumerable<TranscriptionLogEntity> transcriptionLogEntities;
        private ReportingLabelsEntity reportingLabelsEntity;
        private bool displayPHI;
        private bool includeDocumentPrice;

        public string Title { get; set; }
        public PageOrientation ReportOrientation { get; set; }

        /// <summary>
        /// Stores the arguments as given and defaults the orientation to landscape; callers may
        /// change ReportOrientation afterwards.
        /// </summary>
        public TranscriptionLogReport(IEnumerable<TranscriptionLogEntity> transcriptionLogEntities, ReportingLabelsEntity reportingLabelsEntity, string title, bool displayPHI, bool includeDocumentPrice)
        {
            this.transcriptionLogEntities = transcriptionLogEntities;
            this.reportingLabelsEntity = reportingLabelsEntity;
            this.displayPHI = displayPHI;
            this.includeDocumentPrice = includeDocumentPrice;
            this.Title = title;
            this.ReportOrientation = PageOrientation.Landscape;
        }

        public FlowDocument GetReport(Size pageSize)
        {
            // Split whenever the page is narrower than the full table. Without PHI a 900-wide page
            // needs no split (900 >= 826); with PHI the same page splits (900 < 986). The
            // threshold counts the price column even when it is left out.
            bool breakReport = false;

            if (displayPHI)
            {
                breakReport = pageSize.Width < onePageReportWidthPHI;
            }
            else
            {
                breakReport = pageSize.Width < onePageReportWidth;
            }
            FlowDocument flowDocument = new FlowDocument();
            flowDocument.PagePadding = new Thickness(marginWidth);
            // Column width equal to the page width, with flexibility off, keeps the content in one
            // text column instead of letting FlowDocument lay it out in several.
            flowDocument.ColumnWidth = pageSize.Width;
            flowDocument.PageWidth = pageSize.Width;
            flowDocument.PageHeight = pageSize.Height;
            flowDocument.IsColumnWidthFlexible = false;

            Paragraph titleParagraph = new Paragraph(new Run(this.Title));
            titleParagraph.TextAlignment = TextAlignment.Center;
            titleParagraph.FontSize = 14;
            titleParagraph.FontWeight = FontWeights.Bold;
            flowDocument.Blocks.Add(titleParagraph);

            // Both tables are always built, but the second one only gets columns and is only added
            // to the document when the report is split.
            Table transcriptionTable = new Table();
            Table landscapeTranscriptionTable = new Table();
            transcriptionTable.CellSpacing = 2;
            landscapeTranscriptionTable.CellSpacing = 2;

            // Identifying columns always go to the first table; the second table repeats none of
            // them, so its rows line up with the first table's only by position.
            transcriptionTable.Columns.Add(new TableColumn { Width = new GridLength(transcriptionIdColumnWidth) });

            if (displayPHI)
            {
                transcriptionTable.Columns.Add(new TableColumn { Width = new GridLength(patientIDColumnWidth) });
                transcriptionTable.Columns.Add(new TableColumn { Width = new GridLength(patientNameColumnWidth) });
            }
            
            transcriptionTable.Columns.Add(new TableColumn { Width = new GridLength(dictatorColumnWidth) });
            transcriptionTable.Columns.Add(new TableColumn { Width = new GridLength(documentTypeColumnWidth) });
            transcriptionTable.Columns.Add(new TableColumn { Width = new GridLength(locationColumnWidth) });

            // Split layout: with PHI the line count and price columns move to the second table
            // along with STAT and receipt code; without PHI they stay in the first table and only
            // STAT and receipt code move.
            if (breakReport)
            {
                if (displayPHI)
                {
                    landscapeTranscriptionTable.Columns.Add(new TableColumn { Width = new GridLength(stdLinesColumnWidth) });
                    landscapeTranscriptionTable.Columns.Add(new TableColumn { Width = new GridLength(ssLinesColumnWidth) });
                    landscapeTranscriptionTable.Columns.Add(new TableColumn { Width = new GridLength(qtLinesColumnWidth) });
                    if (includeDocumentPrice)
                    {
                        landscapeTranscriptionTable.Columns.Add(new TableColumn { Width = new GridLength(documentPriceColumnWidth) });
                    }
                }
                else
                {
                    transcriptionTable.Columns.Add(new TableColumn { Width = new GridLength(stdLinesColumnWidth) });
                    transcriptionTable.Columns.Add(new TableColumn { Width = new GridLength(ssLinesColumnWidth) });
                    transcriptionTable.Columns.Add(new TableColumn { Width = new GridLength(qtLinesColumnWidth) });
                    if (includeDocumentPrice)
                    {
                        transcriptionTable.Columns.Add(new TableColumn { Width = new GridLength(documentPriceColumnWidth) });
                    }
                }
                // STAT and receipt code are moved in both split cases, so the second table is
                // never without columns when it is added.
                landscapeTranscriptionTable.Columns.Add(new TableColumn { Width = new GridLength(statColumnWidth) });
                landscapeTranscriptionTable.Columns.Add(new TableColumn { Width = new GridLength(receiptCodeColumnWidth) });

                flowDocument.Blocks.Add(transcriptionTable);
                // An empty section with BreakPageBefore forces the second table to begin on a new
                // page rather than directly after the first.
                flowDocument.Blocks.Add(new Section { BreakPageBefore = true });
                flowDocument.Blocks.Add(landscapeTranscriptionTable);
            }
            else
            {
                transcriptionTable.Columns.Add(new TableColumn { Width = new GridLength(stdLinesColumnWidth) });
                transcriptionTable.Columns.Add(new TableColumn { Width = new GridLength(ssLinesColumnWidth) });
                transcriptionTable.Columns.Add(new TableColumn { Width = new GridLength(qtLinesColumnWidth) });
                if (includeDocumentPrice)
                {
                    transcriptionTable.Columns.Add(new TableColumn { Width = new GridLength(documentPriceColumnWidth) });
                }
                transcriptionTable.Columns.Add(new TableColumn { Width = new GridLength(statColumnWidth) });
                transcriptionTable.Columns.Add(new TableColumn { Width = new GridLength(receiptCodeColumnWidth) });

                flowDocument.Blocks.Add(transcriptionTable);
            }

            // The header row group also receives every data row in the loop below, so each table
            // has a single row group with the header first.
            TableRowGroup transcriptionTableHeaderGroup = new TableRowGroup();
            TableRow transcriptionTableHeaderRow = new TableRow { FontSize = 8, FontWeight = FontWeights.Bold };

            TableRowGroup landscapeTranscriptionTableHeaderGroup = new TableRowGroup();
            TableRow landscapeTranscriptionTableHeaderRow = new TableRow { FontSize = 8, FontWeight = FontWeights.Bold };

            // Header cells must follow the exact column order chosen above; a mismatch would put
            // captions over the wrong columns.
            transcriptionTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Transcription ID"));

            if (displayPHI)
            {
                // PHI captions come from the labels entity rather than fixed text, as do the
                // dictator, document type and location captions below.
                transcriptionTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell(reportingLabelsEntity.PatientId));
                transcriptionTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell(reportingLabelsEntity.PatientName));
            }

            transcriptionTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell(reportingLabelsEntity.Dictator));
            transcriptionTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell(reportingLabelsEntity.DocumentType));
            transcriptionTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell(reportingLabelsEntity.Location));
            // Same split as the column pass, repeated here for the header cells.
            if (breakReport)
            {
                if (displayPHI)
                {
                    landscapeTranscriptionTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("STD Lines"));
                    landscapeTranscriptionTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("ASR Lines"));
                    landscapeTranscriptionTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("QT Lines"));
                    if (includeDocumentPrice)
                    {
                        landscapeTranscriptionTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Document Price"));
                    }
                }
                else
                {
                    transcriptionTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("STD Lines"));
                    transcriptionTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("ASR Lines"));
                    transcriptionTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("QT Lines"));
                    if (includeDocumentPrice)
                    {
                        transcriptionTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Document Price"));
                    }
                }
                
                landscapeTranscriptionTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("STAT"));
                landscapeTranscriptionTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Receipt Code"));

                transcriptionTableHeaderGroup.Rows.Add(transcriptionTableHeaderRow);
                transcriptionTable.RowGroups.Add(transcriptionTableHeaderGroup);

                landscapeTranscriptionTableHeaderGroup.Rows.Add(landscapeTranscriptionTableHeaderRow);
                landscapeTranscriptionTable.RowGroups.Add(landscapeTranscriptionTableHeaderGroup);

            }
            else
            {
                transcriptionTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("STD Lines"));
                transcriptionTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("ASR Lines"));
                transcriptionTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("QT Lines"));
                if (includeDocumentPrice)
                {
                    transcriptionTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Document Price"));
                }
                transcriptionTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("STAT"));
                transcriptionTableHeaderRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Receipt Code"));

                transcriptionTableHeaderGroup.Rows.Add(transcriptionTableHeaderRow);
                transcriptionTable.RowGroups.Add(transcriptionTableHeaderGroup);
            }

            // Each entry yields one row for the first table and one for the second; an empty
            // sequence leaves both tables with only their header rows.
            foreach (var transcriptionLog in transcriptionLogEntities)
            {
                TableRow transcriptionTableRow = new TableRow { FontSize = 8, FontWeight = FontWeights.Normal };

                TableRow landscapeTranscriptionTableRow = new TableRow { FontSize = 8, FontWeight = FontWeights.Normal };

                // Cell order per row repeats the column order; nullable values are passed as they
                // are, so how a null shows is up to CreateTableCell.
                transcriptionTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLog.TranscriptionID));
                
                if (displayPHI)
                {
                    transcriptionTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLog.PatientID));
                    transcriptionTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLog.PatientFullName));
                }
                
                transcriptionTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLog.Author));
                transcriptionTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLog.DocumentType));
                transcriptionTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLog.Location));
                if (breakReport)
                {
                    if (displayPHI)
                    {
                        landscapeTranscriptionTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLog.Lines));
                        landscapeTranscriptionTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLog.ShadowScribeLines));
                        landscapeTranscriptionTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLog.QTLines));
                        if (includeDocumentPrice)
                        {
                            landscapeTranscriptionTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLog.DocumentPrice, currencyFormat));
                        }
                    }
                    else
                    {
                        transcriptionTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLog.Lines));
                        transcriptionTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLog.ShadowScribeLines));
                        transcriptionTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLog.QTLines));
                        if (includeDocumentPrice)
                        {
                            transcriptionTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLog.DocumentPrice, currencyFormat));
                        }
                    }
                    
                    // IsStat is a plain bool on the entity; the explicit type argument passes it
                    // to the generic cell factory as bool?.
                    landscapeTranscriptionTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell<bool?>(transcriptionLog.IsStat));
                    landscapeTranscriptionTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLog.ReceiptCode));
                }
                else
                {
                    transcriptionTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLog.Lines));
                    transcriptionTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLog.ShadowScribeLines));
                    transcriptionTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLog.QTLines));
                    if (includeDocumentPrice)
                    {
                        transcriptionTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLog.DocumentPrice, currencyFormat));
                    }
                    transcriptionTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell<bool?>(transcriptionLog.IsStat));
                    transcriptionTableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLog.ReceiptCode));
                }

                // In split mode rows go to both tables in entry order, so row n on the second page
                // belongs to row n on the first; otherwise the second row is built and dropped.
                if (breakReport)
                {
                    transcriptionTableHeaderGroup.Rows.Add(transcriptionTableRow);
                    landscapeTranscriptionTableHeaderGroup.Rows.Add(landscapeTranscriptionTableRow);
                }
                else
                {
                    transcriptionTableHeaderGroup.Rows.Add(transcriptionTableRow);
                }
            }

            // Pagination beyond the one forced page break is left to whatever displays or prints
            // the returned document.
            return flowDocument;
        }
    }
}
