/*
 * Holds a company's password rules as nullable counts and flags; nothing here applies them to a
 * password.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's PasswordComplexitySettings.
    /// </summary>
    public class CompanyPasswordComplexitySettings : IEntity
    {
        public Uri Id { get; set; }
        /// <summary>
        /// The lengths and counts are nullable ints with no range check, so zero or negative values
        /// are stored as given.
        /// </summary>
        public int? HistoryCount { get; set; }
        public int? MinimumLength { get; set; }
        public int? PatternLength { get; set; }
        public int? UsernamePatternLength { get; set; }
        public bool? IsCaseSensitive { get; set; }
        public bool? RequireLowerCase { get; set; }
        public bool? RequireNumerical { get; set; }
        public bool? RequireSpecial { get; set; }
        public bool? RequireUpperCase { get; set; }
    }
}
