using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's QAProgram.
    /// </summary>
    public class CompanyQAProgram : IEntity
    {
        public Uri Id { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public bool? IsActive { get; set; }
        public Uri CategoriesURL { get; set; }
        public Uri RatingsURL { get; set; }
    }
}
