/*
 * Stores the associate details window's left, top, height, width and maximized flag through
 * IWindowState; each value starts null.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities {
	public class AssociateDetailsSettings
		: IWindowState {

		public double? Left { get; set; }
		public double? Top { get; set; }
		public double? Height { get; set; }
		public double? Width { get; set; }
		public bool? IsMaximized { get; set; }
	}
}
