/*
 * A nullable feedback count with last-checked and newest-item timestamps.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class FeedbackCounts
	{
		public int? FeedbackCount { get; set; }
		public DateTimeOffset? LastChecked { get; set; }
		public DateTimeOffset? NewestItemDate { get; set; }
	}
}
