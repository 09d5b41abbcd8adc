using System.Collections.Generic;
using System.Linq;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.TranscriptionLog;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The transcription log window's totals over the transcriptions a search found.
    /// </summary>
    public static class TranscriptionLogTotals
    {
        /// <summary>
        /// The standard, QT and ShadowScribe lines and all of them together, the records, and the
        /// records priced at a flat rate (those with a price) with the sum of their prices.
        /// </summary>
        public static void Apply(TranscriptionLogViewModel viewModel)
        {
            IEnumerable<TranscriptionLogEntryViewModel> entries = viewModel.SearchResults ?? Enumerable.Empty<TranscriptionLogEntryViewModel>();
            viewModel.StandardLines = entries.Sum(i => i.Lines);
            viewModel.QualifiedLines = entries.Sum(i => i.QTLines);
            viewModel.ShadowScribeLines = entries.Sum(i => i.ShadowScribeLines);
            viewModel.TotalLines = viewModel.StandardLines + viewModel.QualifiedLines + viewModel.ShadowScribeLines;
            viewModel.TotalRecords = entries.Count();
            viewModel.FlatRateRecords = entries.Count(i => i.DocumentPrice > 0);
            viewModel.TotalFlatRatePrice = entries.Sum(i => i.DocumentPrice);
        }
    }
}
