/*
 * Stores a user's codes, name parts and three links as plain properties with a Uri Id.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's ClientUser (an author), with its name flattened.
    /// </summary>
    public class ClientUser : IEntity
    {
        public Uri Id { get; set; }
        public string ClientCode { get; set; }
        public string DictationId { get; set; }
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        /// <summary>
        /// Stored beside Suffix, but nothing here formats FullName, so the flag has no effect in
        /// this class.
        /// </summary>
        public bool? UseCommaBeforeSuffix { get; set; }
        /// <summary>
        /// These links point to the user's related data; the data itself is not stored here.
        /// </summary>
        public Uri SettingsURL { get; set; }
        public Uri AssociatesURL { get; set; }
        public Uri AuthenticatorsURL { get; set; }
    }
}
