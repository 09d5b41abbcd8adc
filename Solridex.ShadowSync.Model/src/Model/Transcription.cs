/*
 * Transcription record that mixes embedded objects (Patient, Location, ClientUser, DocumentType,
 * Authentication) with Uri references for status, folder and authorizers, and plain string lists
 * for actions and tags.
 */
using System;
using System.Collections.Generic;

namespace Solridex.ShadowSync.Model
{
	public class Transcription
	{
		public List<string> Actions { get; set; }
		public TranscriptionAppends Appends { get; set; }
		public DateTimeOffset? AppointmentDate { get; set; }
		public List<Uri> Authorizers { get; set; }
		public string Comment { get; set; }
		public Authentication CurrentSignature { get; set; }
		public UserFieldsConstruct Data { get; set; }
		public DateTimeOffset? DateArchived { get; set; }
		public DateTimeOffset? DateDictated { get; set; }
		/// <summary>
		/// DocumentType here is a string, while WorkType holds a full DocumentType object; the two
		/// are set separately.
		/// </summary>
		public string DocumentType { get; set; }
		public Uri Folder { get; set; }
		public int? Id { get; set; }
		public bool? IsStat { get; set; }
		public Location Location { get; set; }
		public Patient Patient { get; set; }
		public string ReceiptCode { get; set; }
		public Uri Status { get; set; }
		public List<string> Tags { get; set; }
		public ClientUser User { get; set; }
		public DocumentType WorkType { get; set; }
	}
}
