/*
 * Holds a client's pool options as nullable flags, a workflow link and a percentage, with no logic
 * tying them together.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's PoolSettings of a client for the signed-in user.
    /// </summary>
    public class ClientPoolSettings : IEntity
    {
        public Uri Id { get; set; }
        /// <summary>
        /// Each flag is nullable, so a value that is absent stays null and is distinct from false.
        /// </summary>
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
        public bool? MarkPriorAsQT { get; set; }
        public bool? QAIsOptional { get; set; }
        /// <summary>
        /// A Uri link, not a workflow name.
        /// </summary>
        public Uri DefaultWorkflowOverride { get; set; }
        /// <summary>
        /// Nullable, and no range is checked here, so any int, including a negative value or one
        /// above 100, is accepted.
        /// </summary>
        public int? QAPercent { get; set; }
    }
}
