using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of a document type allowed at a location (the service's key/value pair).
    /// </summary>
    public class ClientDocumentTypeLocation : IEntity
    {
        public Uri Id { get; set; }
        public Uri DocumentType { get; set; }
        public Uri Location { get; set; }
    }
}
