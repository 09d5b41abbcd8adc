/*
 * Search by client Uri, with delivered and transcribed date ranges.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class TranscriptionLogSearch
	{
		public Uri Client { get; set; }
		public DateRangeConstruct DateDelivered { get; set; }
		public DateRangeConstruct DateTranscribed { get; set; }
	}
}
