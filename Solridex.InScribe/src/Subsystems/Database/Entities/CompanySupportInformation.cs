using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's CompanySupportInformation.
    /// </summary>
    public class CompanySupportInformation : IEntity
    {
        public Uri Id { get; set; }
        public string LicenseDescription { get; set; }
        public string SystemName { get; set; }
    }
}
