/*
 * Plain data for QA feedback on a rating; every property can be null.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class QAFeedbackRating
	{
		public string Comment { get; set; }
		public TimeSpan? DictationTime { get; set; }
		public string ErrorMarker { get; set; }
		public Uri QARating { get; set; }
	}
}
