/*
 * Stores a document type's codes, identifiers, name, prompt type and a settings link as plain
 * properties, keyed by a Uri Id through IEntity.
 */
using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's DocumentType.
    /// </summary>
    public class ClientDocumentType : IEntity
    {
        public Uri Id { get; set; }
        public string ClientCode { get; set; }
        public string Code { get; set; }
        public string DictationId { get; set; }
        public string InTouchId { get; set; }
        public string Name { get; set; }
        public int? DocumentId { get; set; }
        /// <summary>
        /// The enum comes from Solridex.ShadowSync.Model and is nullable, so a missing prompt type
        /// stays null instead of taking the enum's default member.
        /// </summary>
        public EmulationPromptType? EmulationPromptType { get; set; }
        public Uri SettingsURL { get; set; }
    }
}
