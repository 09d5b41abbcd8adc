using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's TranscriptionTag.
    /// </summary>
    public class TranscriptionTag : IEntity
    {
        public Uri Id { get; set; }
        public string Color { get; set; }
        public string Name { get; set; }
    }
}
