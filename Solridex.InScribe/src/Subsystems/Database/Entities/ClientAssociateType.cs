using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's AssociateType.
    /// </summary>
    public class ClientAssociateType : IEntity
    {
        public Uri Id { get; set; }
        public string ClientCode { get; set; }
        public string Name { get; set; }
    }
}
