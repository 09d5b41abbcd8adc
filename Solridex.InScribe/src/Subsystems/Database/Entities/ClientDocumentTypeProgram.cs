using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of a document type's QA program (the service's key/value pair).
    /// </summary>
    public class ClientDocumentTypeProgram : IEntity
    {
        public Uri Id { get; set; }
        public Uri DocumentType { get; set; }
        public Uri Program { get; set; }
    }
}
