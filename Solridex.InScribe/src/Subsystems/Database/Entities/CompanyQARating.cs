/*
 * Stores one QA rating's category link, text, shortcut, active flag, points and sort order.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's QARating.
    /// </summary>
    public class CompanyQARating : IEntity
    {
        public Uri Id { get; set; }
        public Uri Category { get; set; }
        public string Description { get; set; }
        public string Shortcut { get; set; }
        public bool? IsActive { get; set; }
        /// <summary>
        /// Decimal keeps base-10 values exact, and null means no points are set.
        /// </summary>
        public decimal? Points { get; set; }
        public int? SortOrder { get; set; }
    }
}
