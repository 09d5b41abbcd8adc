/*
 * Work item that gathers one dictation job. Author, client and related records are Uri references.
 * Patient, PatientVisit, PatientOrders, Associates and DictationInfo are embedded, along with QA
 * settings and ratings, timing values and status flags. Several values also appear on the embedded
 * objects, such as Location, AppointmentDate, Data and the admit and discharge dates; each copy is
 * a separate property.
 */
using System;
using System.Collections.Generic;

namespace Solridex.ShadowSync.Model
{
	public class WorkItem
	{
		public string AccountNumber { get; set; }
		public List<Authentication> AdditionalAuthenticators { get; set; }
		public DateTimeOffset? AdmitDate { get; set; }
		/// <summary>
		/// AppendTranscriptionID, CorrectionTranscriptionID, OriginalTranscriptionID and
		/// TranscriptionID are four separate int? IDs; CorrectionItem carries the same correction
		/// and original pair.
		/// </summary>
		public int? AppendTranscriptionID { get; set; }
		public DateTimeOffset? AppointmentDate { get; set; }
		public List<Associate> Associates { get; set; }
		public bool? AudioPlayed { get; set; }
		public bool? AudioPlayedFully { get; set; }
		public Uri Author { get; set; }
		public int? AutoTextCharacters { get; set; }
		public string Bed { get; set; }
		public Uri Client { get; set; }
		public string Comments { get; set; }
		public Uri ContentType { get; set; }
		public int? CorrectionTranscriptionID { get; set; }
		public UserFieldsConstruct Data { get; set; }
		public DateTimeOffset? DateDictated { get; set; }
		public DateTimeOffset? DateDictationReceived { get; set; }
		public string Description { get; set; }
		public DictationInfo Dictation { get; set; }
		/// <summary>
		/// DictationIndex, DictationLength and the active and idle times are TimeSpan? values, so
		/// null differs from a zero duration.
		/// </summary>
		public TimeSpan? DictationIndex { get; set; }
		public TimeSpan? DictationLength { get; set; }
		public DateTimeOffset? DischargeDate { get; set; }
		public Uri DocumentType { get; set; }
		public DateTimeOffset? DueDate { get; set; }
		public string Floor { get; set; }
		public Uri HeaderConfiguration { get; set; }
		public TimeSpan? InitialIdleTime { get; set; }
		public string Initials { get; set; }
		public bool? IsCompleted { get; set; }
		public bool? IsInvalidated { get; set; }
		public bool? IsMarkedForClientReview { get; set; }
		public bool? IsMarkedForQA { get; set; }
		public bool? IsModified { get; set; }
		public bool? IsRepooled { get; set; }
		public Uri Location { get; set; }
		public List<OptionalVariable> OptionalVariables { get; set; }
		public int? OriginalTranscriptionID { get; set; }
		public Patient Patient { get; set; }
		public Uri PatientLetter { get; set; }
		public string PatientLocation { get; set; }
		public List<PatientOrder> PatientOrders { get; set; }
		public PatientVisit PatientVisit { get; set; }
		/// <summary>
		/// PoolSettings is embedded whole. The WorkflowOverride Uri beside it is separate and may
		/// differ from PoolSettings.DefaultWorkflowOverride.
		/// </summary>
		public PoolSettings PoolSettings { get; set; }
		public int? Priority { get; set; }
		public List<QAFeedbackRating> QAFeedbackRatings { get; set; }
		public QARatingSettings QARatingSettings { get; set; }
		public bool? QARatingsAreFeedbackOnly { get; set; }
		public string ReceiptCode { get; set; }
		/// <summary>
		/// Tags here are Uri references, while Transcription.Tags holds plain strings.
		/// </summary>
		public List<Uri> Tags { get; set; }
		public int? TemplateQTNonVisibleCharacters { get; set; }
		public int? TemplateQTVisibleCharacters { get; set; }
		public TimeSpan? TotalActiveTime { get; set; }
		public TimeSpan? TotalIdleTime { get; set; }
		public int? TranscriptionID { get; set; }
		public bool? WasSplit { get; set; }
		public Uri WorkflowOverride { get; set; }
	}
}
