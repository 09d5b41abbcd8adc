/*
 * Holds one row of the transcription log: ids, patient and author text, line counts and an
 * optional price, most of them nullable, read by TranscriptionLogReport for its table cells.
 */
using System;

namespace Solridex.InScribe.Subsystems.Reporting.Entities
{
    public class TranscriptionLogEntity
    {
        public int? TranscriptionID { get; set; }

        public string PatientID { get; set; }

        public string PatientFullName { get; set; }

        public string Author { get; set; }

        public string DocumentType { get; set; }

        public string Location { get; set; }

        /// <summary>
        /// Not nullable, unlike the other value fields, so it reads false when never set.
        /// </summary>
        public Boolean IsStat { get; set; }

        public string ReceiptCode { get; set; }

        public int? Lines { get; set; }

        public int? ShadowScribeLines { get; set; }

        public int? QTLines { get; set; }

        public decimal? DocumentPrice { get; set; }
    }
}
