/*
 * Transcription search criteria: Uri filters, date ranges for appointment and dictation, an
 * example Patient and UserFieldsConstruct, a receipt code and an int? TID.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class TranscriptionSearch
	{
		public Uri AdditionalAuthenticator { get; set; }
		public DateRangeConstruct AppointmentDate { get; set; }
		public Uri Client { get; set; }
		public Uri Clinician { get; set; }
		public UserFieldsConstruct Data { get; set; }
		public DateRangeConstruct DateDictated { get; set; }
		public Uri Location { get; set; }
		public Patient Patient { get; set; }
		public string ReceiptCode { get; set; }
		public int? TID { get; set; }
		public Uri WorkType { get; set; }
	}
}
