/*
 * Mirrors ClientUserDictationTemplate's links, counts, dismiss flag and notes, but carries a
 * Description where that class has a Code, a DocumentTemplateURL, and an extra CDAOptionsURL; both
 * implement IEntity and IMTNotesTemplate.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's DocumentTemplateInfo.
    /// </summary>
    public class ClientUserDocumentTemplate : IEntity, IMTNotesTemplate
    {
        public Uri Id { get; set; }
        public Uri Client { get; set; }
        public Uri ContentType { get; set; }
        public Uri DocumentType { get; set; }
        public Uri Location { get; set; }
        public Uri User { get; set; }
        public string Description { get; set; }
        public int? TemplateVisibleCharacters { get; set; }
        public int? TemplateNonVisibleCharacters { get; set; }
        public int? VisibleCharacters { get; set; }
        public int? NonVisibleCharacters { get; set; }
        public bool? CanDismiss { get; set; }
        /// <summary>
        /// MTNotes and LastMTNotesUpdate are set independently, so the timestamp is not refreshed
        /// when the notes change.
        /// </summary>
        public string MTNotes { get; set; }
        public DateTimeOffset? LastMTNotesUpdate { get; set; }
        public Uri EditMediaURL { get; set; }
        public Uri DocumentTemplateURL { get; set; }
        /// <summary>
        /// A link found only on this template type, not on the dictation template.
        /// </summary>
        public Uri CDAOptionsURL { get; set; }
    }
}
