/*
 * Support ticket with Uri references for application, assignee, priority, status, submitter and
 * user. It also holds caller contact strings, open and close times, an int? Number and the related
 * TranscriptionID.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class Ticket
	{
		public Uri Application { get; set; }
		public Uri Assignee { get; set; }
		public string Caller { get; set; }
		public DateTimeOffset? DateClosed { get; set; }
		public DateTimeOffset? DateOpened { get; set; }
		public string EmailAddress { get; set; }
		public string Message { get; set; }
		public int? Number { get; set; }
		public string PhoneNumber { get; set; }
		public Uri Priority { get; set; }
		public Uri Status { get; set; }
		public Uri Submitter { get; set; }
		public int? TranscriptionID { get; set; }
		public Uri User { get; set; }
	}
}
