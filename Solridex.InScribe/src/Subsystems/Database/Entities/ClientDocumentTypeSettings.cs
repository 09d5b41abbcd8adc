using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's DocumentTypeSettings.
    /// </summary>
    public class ClientDocumentTypeSettings : IEntity
    {
        public Uri Id { get; set; }
        public Uri PreferredTranscriptionFormat { get; set; }
        public bool? RequiresAdditionalSignature { get; set; }
        public bool? UpdateAllArtifactFieldsOnApply { get; set; }
    }
}
