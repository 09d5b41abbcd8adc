/*
 * Holds one pooled transcription's details as a property bag: client, author, priority, received
 * and due times, a length and turnaround hours, with nullable value fields that stay null when
 * unset.
 */
using System;

namespace Solridex.InScribe.Subsystems.Reporting.Entities
{
    public class TranscriptionPoolEntity
    {
        public int? TranscriptionID { get; set; }

        public string Client { get; set; }

        public string Author { get; set; }

        public string DocumentType { get; set; }

        public string Location { get; set; }

        public int? Priority { get; set; }

        public DateTimeOffset? DateReceived { get; set; }

        public TimeSpan? Length { get; set; }

        public DateTimeOffset? DueDate { get; set; }

        public double? TurnAroundTimeHours { get; set; }

        public string ReceiptCode { get; set; }
    }
}
