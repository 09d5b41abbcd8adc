/*
 * Stores a user's account details, name parts and a set of links as plain properties with a Uri
 * Id, with no logic attached.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's CompanyUser (the signed-in user), with the links the transfer and the options follow.
    /// </summary>
    public class CompanyUser : IEntity
    {
        public Uri Id { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        /// <summary>
        /// A separate nullable integer, unrelated to the Uri Id above.
        /// </summary>
        public int? UserId { get; set; }
        /// <summary>
        /// Nullable, so an unknown count stays null instead of reading as zero.
        /// </summary>
        public int? PasswordDaysLeft { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// FullName is stored beside the name parts and is not built from them here.
        /// </summary>
        public string FullName { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        /// <summary>
        /// Each property from here down holds only a link; the linked data itself is not stored on
        /// this class.
        /// </summary>
        public Uri ClientsURL { get; set; }
        public Uri CheckoutWorkItemsURL { get; set; }
        public Uri WorkItemsURL { get; set; }
        public Uri IncomingPackagesURL { get; set; }
        public Uri TranscriptionPreviewsURL { get; set; }
        public Uri ContactInfoURL { get; set; }
        public Uri SettingsURL { get; set; }
        public Uri TicketsURL { get; set; }
        public Uri TranscriptionsSearchURL { get; set; }
        public Uri TranscriptionPoolURL { get; set; }
        public Uri PoolCountsURL { get; set; }
        public Uri QAFeedbackCountsURL { get; set; }
        public Uri TranscriptionLogURL { get; set; }
    }
}
