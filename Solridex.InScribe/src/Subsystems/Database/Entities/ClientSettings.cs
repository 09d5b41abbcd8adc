/*
 * Holds client-wide options as nullable flags, default and preferred links, and an expiration
 * duration.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's ClientSettings.
    /// </summary>
    public class ClientSettings : IEntity
    {
        public Uri Id { get; set; }
        public bool? CanSaveInSyncDictations { get; set; }
        public bool? CanSaveInSyncPassword { get; set; }
        public bool? CanSaveMobilePassword { get; set; }
        public bool? IsBenchmarkKBEnabled { get; set; }
        public bool? ShowCommentOnCopy { get; set; }
        public bool? UseProblemList { get; set; }
        /// <summary>
        /// The defaults are Uri links, not codes or names.
        /// </summary>
        public Uri DefaultDocumentType { get; set; }
        public Uri DefaultLocation { get; set; }
        public Uri PreferredTranscriptionFormat { get; set; }
        public Uri WorkflowType { get; set; }
        /// <summary>
        /// A TimeSpan duration, with null when no expiration is set; CompanyUserSettings has a
        /// property of the same name.
        /// </summary>
        public TimeSpan? EmailVerificationExpiration { get; set; }
    }
}
