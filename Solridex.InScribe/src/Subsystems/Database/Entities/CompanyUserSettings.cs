/*
 * Holds a user's company-level permissions, email verification options, work item limits, QA level
 * and links as nullable values.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's CompanyUserSettings.
    /// </summary>
    public class CompanyUserSettings : IEntity
    {
        public Uri Id { get; set; }
        public bool? CanAddAssociates { get; set; }
        public bool? CanCheckForNewDictations { get; set; }
        public bool? CanCreateNewTranscriptions { get; set; }
        public bool? CanEditPatient { get; set; }
        public bool? CanPrint { get; set; }
        public bool? CanViewPool { get; set; }
        public bool? CanViewPriorTranscriptions { get; set; }
        public bool? ShowFinalCounts { get; set; }
        /// <summary>
        /// Also declared on ClientSettings; the two values are stored separately and are not
        /// reconciled here.
        /// </summary>
        public TimeSpan? EmailVerificationExpiration { get; set; }
        public string EmailVerificationPolicy { get; set; }
        /// <summary>
        /// The two limits are independent, so nothing checks that the incomplete limit stays at or
        /// below the total.
        /// </summary>
        public int? MaximumIncompleteLocalWorkItemCount { get; set; }
        public int? MaximumLocalWorkItemCount { get; set; }
        public int? QALevel { get; set; }
        /// <summary>
        /// These settings point to other resources as Uri links.
        /// </summary>
        public Uri EditorURL { get; set; }
        public Uri SoftwareURL { get; set; }
        public Uri EmailVerificationStatusURL { get; set; }
    }
}
