/*
 * Holds one user's options within a client as nullable flags, a policy string, a format link and a
 * timeout.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's ClientUserSettings.
    /// </summary>
    public class ClientUserSettings : IEntity
    {
        public Uri Id { get; set; }
        public bool? CanAccessSearchAll { get; set; }
        public bool? CanDictate { get; set; }
        public bool? CanResumeMobileSession { get; set; }
        public bool? CanSaveInSyncPassword { get; set; }
        public bool? CanSaveMobilePassword { get; set; }
        public bool? CanViewComments { get; set; }
        public bool? RequiresAdditionalSignature { get; set; }
        /// <summary>
        /// A plain string rather than an enum, so its values are not restricted here.
        /// </summary>
        public string EmailVerificationPolicy { get; set; }
        public Uri PreferredTranscriptionFormat { get; set; }
        /// <summary>
        /// Nullable int with no unit or range recorded in this class.
        /// </summary>
        public int? SessionTimeout { get; set; }
    }
}
