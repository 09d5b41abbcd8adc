/*
 * Whether ratings are enabled and graded, and the Uri of the program they use.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class QARatingSettings
	{
		public bool? CanChangeIsFeedbackGraded { get; set; }
		public bool? IsFeedbackGraded { get; set; }
		public Uri Program { get; set; }
		public bool? RatingsEnabled { get; set; }
	}
}
