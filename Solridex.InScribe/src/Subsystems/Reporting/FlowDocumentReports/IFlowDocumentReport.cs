/*
 * Builds a titled FlowDocument report for a given page size, with a printing page orientation.
 */
using System.Printing;
using System.Windows;
using System.Windows.Documents;

namespace Solridex.InScribe.Subsystems.Reporting.FlowDocumentReports {

    public interface IFlowDocumentReport {
        string Title { get; set; }
        PageOrientation ReportOrientation { get; set; }
        FlowDocument GetReport(Size pageSize);
    }
}
