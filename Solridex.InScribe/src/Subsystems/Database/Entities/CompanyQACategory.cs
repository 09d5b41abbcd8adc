using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's QACategory.
    /// </summary>
    public class CompanyQACategory : IEntity
    {
        public Uri Id { get; set; }
        public string Name { get; set; }
        public bool? IsActive { get; set; }
        public int? MaxErrorCount { get; set; }
        public int? SortOrder { get; set; }
        public decimal? MaxErrorDeduction { get; set; }
    }
}
