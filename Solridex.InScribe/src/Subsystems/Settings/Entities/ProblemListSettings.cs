namespace Solridex.InScribe.Subsystems.Settings.Entities {
	public class ProblemListSettings {

		/// <summary>
		/// Both options start off, so a fresh instance never holds null for them.
		/// </summary>
		public ProblemListSettings() {
			AutomaticallyInvalidate = false;
			AutomaticallySpellCheck = false;
		}

		public bool? AutomaticallyInvalidate { get; set; }
		public bool? AutomaticallySpellCheck { get; set; }

	}
}
