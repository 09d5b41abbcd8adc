/*
 * Builds a comma-separated transcription log in memory: GetReport writes one header row, then one
 * row per TranscriptionLogEntity, with each cell quoted by CSVFactory.ProcessField. Some header
 * captions come from a ReportingLabelsEntity and the rest are fixed text. Two constructor flags
 * decide whether the patient columns and the price column appear. The header and the data rows
 * test the same flags in the same order, which keeps their columns aligned. The returned
 * MemoryStream is left open and positioned at its end, so a reader must seek to the start first,
 * as SaveReportAsync does.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Solridex.InScribe.Subsystems.Reporting.Entities;
using System.IO;

namespace Solridex.InScribe.Subsystems.Reporting.CSVReports
{
	public class TranscriptionLogReport : ICSVReport
    {
        /// <summary>
        /// Composite format applied to DocumentPrice: 12.5m becomes $12.50 before it is quoted,
        /// while a null price yields an empty quoted field.
        /// </summary>
        const string currencyFormat = "${0:F2}";

        IEnumerable<TranscriptionLogEntity> transcriptionLogEntities;
        ReportingLabelsEntity reportingLabelsEntity;
        /// <summary>
        /// When false, the patient ID and name columns are left out of both the header and every
        /// row.
        /// </summary>
        bool displayPHI;
        bool includeDocumentPrice;

        public String Title { get; set; }

        public TranscriptionLogReport(IEnumerable<TranscriptionLogEntity> transcriptionLogEntities, ReportingLabelsEntity reportingLabelsEntity, String title,
            bool displayPHI, bool includeDocumentPrice)
        {
            this.transcriptionLogEntities = transcriptionLogEntities;
            this.reportingLabelsEntity = reportingLabelsEntity;
            this.displayPHI = displayPHI;
            this.includeDocumentPrice = includeDocumentPrice;
            this.Title = title;
        }

        public async Task<Stream> GetReport()
        {
            // reportingLabelsEntity and transcriptionLogEntities must be non-null here, since both
            // are dereferenced without checks.
            MemoryStream stream = new MemoryStream();
            // leaveOpen is true, so disposing the writer flushes its buffer without closing the
            // MemoryStream that is returned; Encoding.UTF8 also puts a byte order mark at the
            // start.
            using (StreamWriter streamWriter = new StreamWriter(stream, Encoding.UTF8, 1024, true))
            {
                // The first field of each row passes false so the line does not begin with a
                // comma; every later field passes true.
                await streamWriter.WriteAsync(CSVFactory.ProcessField("Transcription ID", false));
                if (displayPHI)
                {
                    await streamWriter.WriteAsync(CSVFactory.ProcessField<String>(reportingLabelsEntity.PatientId, true));
                    await streamWriter.WriteAsync(CSVFactory.ProcessField<String>(reportingLabelsEntity.PatientName, true));
                }
                await streamWriter.WriteAsync(CSVFactory.ProcessField<String>(reportingLabelsEntity.Dictator, true));
                await streamWriter.WriteAsync(CSVFactory.ProcessField<String>(reportingLabelsEntity.DocumentType, true));
                await streamWriter.WriteAsync(CSVFactory.ProcessField<String>(reportingLabelsEntity.Location, true));
                await streamWriter.WriteAsync(CSVFactory.ProcessField("STD Lines", true));
                await streamWriter.WriteAsync(CSVFactory.ProcessField("ASR Lines", true));
                await streamWriter.WriteAsync(CSVFactory.ProcessField("QT Lines", true));
                if (includeDocumentPrice)
                {
                    await streamWriter.WriteAsync(CSVFactory.ProcessField("Document Price", true));
                }
                await streamWriter.WriteAsync(CSVFactory.ProcessField("STAT", true));
                await streamWriter.WriteAsync(CSVFactory.ProcessField("Receipt Code", true));
                await streamWriter.WriteLineAsync();

                foreach (TranscriptionLogEntity transcriptionLog in transcriptionLogEntities)
                {
                    // Null values become an empty quoted field, so a row keeps its column count;
                    // the nullable IsStat prints as True or False.
                    await streamWriter.WriteAsync(CSVFactory.ProcessField<int?>(transcriptionLog.TranscriptionID, false));
                    if (displayPHI)
                    {
                        await streamWriter.WriteAsync(CSVFactory.ProcessField<String>(transcriptionLog.PatientID, true));
                        await streamWriter.WriteAsync(CSVFactory.ProcessField<String>(transcriptionLog.PatientFullName, true));
                    }
                    await streamWriter.WriteAsync(CSVFactory.ProcessField<String>(transcriptionLog.Author, true));
                    await streamWriter.WriteAsync(CSVFactory.ProcessField<String>(transcriptionLog.DocumentType, true));
                    await streamWriter.WriteAsync(CSVFactory.ProcessField<String>(transcriptionLog.Location, true));
                    await streamWriter.WriteAsync(CSVFactory.ProcessField<int?>(transcriptionLog.Lines, true));
                    await streamWriter.WriteAsync(CSVFactory.ProcessField<int?>(transcriptionLog.ShadowScribeLines, true));
                    await streamWriter.WriteAsync(CSVFactory.ProcessField<int?>(transcriptionLog.QTLines, true));
                    if (includeDocumentPrice)
                    {
                        await streamWriter.WriteAsync(CSVFactory.ProcessField<decimal?>(transcriptionLog.DocumentPrice, currencyFormat, true));
                    }
                    await streamWriter.WriteAsync(CSVFactory.ProcessField<bool?>(transcriptionLog.IsStat, true));
                    await streamWriter.WriteAsync(CSVFactory.ProcessField<String>(transcriptionLog.ReceiptCode, true));
                    await streamWriter.WriteLineAsync();
                }
            }
            return stream;
        }
    }
}
