/*
 * Produces a titled report asynchronously as a Stream.
 */
using System.IO;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Reporting.CSVReports {

    public interface ICSVReport {
        string Title { get; set; }
        Task<Stream> GetReport();
    }
}
