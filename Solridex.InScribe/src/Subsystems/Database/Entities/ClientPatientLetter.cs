using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's PatientLetter.
    /// </summary>
    public class ClientPatientLetter : IEntity
    {
        public Uri Id { get; set; }
        public Uri DocumentType { get; set; }
        public string Name { get; set; }
    }
}
