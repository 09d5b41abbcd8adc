/*
 * Runs reports through dialogs shown to the user. PrintReport shows a print dialog and prints a
 * FlowDocument report sized to the chosen printer's printable area. SaveReportAsync asks for a
 * file name and copies a CSV report stream into that file. Each call traces a Start event carrying
 * the title and a Stop event in a finally block, so the pair is emitted even if the dialog is
 * cancelled or an exception escapes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Solridex.InScribe.Subsystems.Reporting.CSVReports;
using Solridex.InScribe.Subsystems.Reporting.FlowDocumentReports;
using Microsoft.Win32;

namespace Solridex.InScribe.Subsystems.Reporting
{
	public class ReportingSubsystem
    {
        System.Diagnostics.TraceSource traceSource;

        public ReportingSubsystem()
        {
            this.traceSource = new System.Diagnostics.TraceSource(this.GetType().FullName);
        }

        public void PrintReport(IFlowDocumentReport report)
        {
            traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "PrintReport: {0}", report.Title);

            try
            {
                PrintDialog printDialog = new PrintDialog();
                // The orientation goes onto the ticket before ShowDialog, so the dialog starts
                // from the report's own orientation.
                printDialog.PrintTicket.PageOrientation = report.ReportOrientation;

                // ShowDialog returns a nullable bool; null and false both count as cancelled, so
                // nothing is printed.
                if (printDialog.ShowDialog().GetValueOrDefault())
                {
                    Size pageSize = new Size(printDialog.PrintableAreaWidth, printDialog.PrintableAreaHeight);
                    System.Windows.Documents.IDocumentPaginatorSource documentSource = report.GetReport(pageSize);
                    documentSource.DocumentPaginator.PageSize = pageSize;
                    printDialog.PrintDocument(documentSource.DocumentPaginator, report.Title);
                }
            }
            finally
            {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
            }
        }

        public async Task SaveReportAsync(ICSVReport report)
        {
            traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "SaveReport: {0}", report.Title);

            try
            {
                SaveFileDialog saveDialog = new SaveFileDialog();
                saveDialog.Filter = "CSV Files|*.CSV";

                if (saveDialog.ShowDialog().GetValueOrDefault())
                {
                    Stream reportStream = await report.GetReport();
                    using (FileStream fileStream = new FileStream(saveDialog.FileName, FileMode.Create, FileAccess.Write))
                    {
                        // GetReport hands back the stream positioned at its end, so it is rewound
                        // before copying; FileMode.Create overwrites any existing file.
                        reportStream.Seek(0, SeekOrigin.Begin);
                        await reportStream.CopyToAsync(fileStream);
                    }
                }
            }
            finally
            {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
            }
        }
    }
}
