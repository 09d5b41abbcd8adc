/*
 * Plain settable data with no logic; the bools and the count are nullable, so unset values stay
 * null, and two members are Uri.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class WorkflowFolder
	{
		public Uri BracketedFieldBehavior { get; set; }
		public bool? CanCompleteAll { get; set; }
		public string CompleteLabel { get; set; }
		public bool? IsEnabled { get; set; }
		public bool? IsLocationBased { get; set; }
		public string Name { get; set; }
		public Uri Status { get; set; }
		public int? TranscriptionCount { get; set; }
	}
}
