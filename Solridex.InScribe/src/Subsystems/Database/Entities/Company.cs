using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's Company.
    /// </summary>
    public class Company : IEntity
    {
        public Uri Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public bool? IsActive { get; set; }
        public Uri QAProgramsURL { get; set; }
    }
}
