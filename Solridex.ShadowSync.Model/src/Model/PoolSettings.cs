/*
 * Pool switches for loading and showing artifacts and for correcting, delivering, invalidating,
 * printing and viewing prior items, all bool?. Also holds a workflow override Uri and an int?
 * QAPercent.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class PoolSettings
	{
		public bool? AlwaysLoadFirstPatientVisitArtifact { get; set; }
		public bool? AlwaysSearchForPatientRelatedArtifactsOnLoad { get; set; }
		public bool? AlwaysShowSinglePatientArtifact { get; set; }
		public bool? AlwaysShowSinglePatientArtifactFromAuthorListing { get; set; }
		public bool? AlwaysShowSinglePatientRelatedArtifact { get; set; }
		public bool? CanChooseQALevel { get; set; }
		public bool? CanCorrect { get; set; }
		public bool? CanDeliverToClient { get; set; }
		public bool? CanInvalidate { get; set; }
		public bool? CanPrint { get; set; }
		public bool? CanViewPrior { get; set; }
		/// <summary>
		/// WorkItem also has its own WorkflowOverride Uri beside its embedded PoolSettings.
		/// </summary>
		public Uri DefaultWorkflowOverride { get; set; }
		public bool? MarkPriorAsQT { get; set; }
		public bool? QAIsOptional { get; set; }
		public int? QAPercent { get; set; }
	}
}
