/*
 * Window state for artifact search: nullable position, size and maximized flag, all null until
 * assigned because no explicit constructor sets them.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities {
	public class ArtifactSearchSettings
		: IWindowState {

		public double? Left { get; set; }
		public double? Top { get; set; }
		public double? Height { get; set; }
		public double? Width { get; set; }
		public bool? IsMaximized { get; set; }
	}
}
