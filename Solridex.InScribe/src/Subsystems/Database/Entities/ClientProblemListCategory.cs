using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's ProblemListCategory.
    /// </summary>
    public class ClientProblemListCategory : IEntity
    {
        public Uri Id { get; set; }
        public string Name { get; set; }
        public int? Order { get; set; }
    }
}
