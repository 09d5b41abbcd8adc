/*
 * Two nullable associate flags, both set to false by the constructor instead of being left null.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities {
	public class AssociateSettings {
		public AssociateSettings() {
			AutoSearchOnNewCopy = false;
			PunctuateGreeting = false;
		}

		public bool? AutoSearchOnNewCopy { get; set; }
		public bool? PunctuateGreeting { get; set; }
	}
}
