using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's AddressConfiguration.
    /// </summary>
    public class ClientAddressConfiguration : IEntity
    {
        public Uri Id { get; set; }
    }
}
