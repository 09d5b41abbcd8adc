/*
 * Password rules as nullable values: int? length and history limits and bool? character-class
 * requirements. Null leaves a rule unset, which is distinct from false or zero.
 */
namespace Solridex.ShadowSync.Model
{
	public class PasswordComplexitySettings
	{
		public int? HistoryCount { get; set; }
		public bool? IsCaseSensitive { get; set; }
		public int? MinimumLength { get; set; }
		public int? PatternLength { get; set; }
		public bool? RequireLowerCase { get; set; }
		public bool? RequireNumerical { get; set; }
		public bool? RequireSpecial { get; set; }
		public bool? RequireUpperCase { get; set; }
		public int? UsernamePatternLength { get; set; }
	}
}
