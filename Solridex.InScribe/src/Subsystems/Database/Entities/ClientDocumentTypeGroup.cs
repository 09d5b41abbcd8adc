using System;
using System.Collections.Generic;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's DocumentTypeGroup.
    /// </summary>
    public class ClientDocumentTypeGroup : IEntity
    {
        public Uri Id { get; set; }
        public string Name { get; set; }
        public List<Uri> DocumentTypes { get; set; }
        public List<Uri> Users { get; set; }
    }
}
