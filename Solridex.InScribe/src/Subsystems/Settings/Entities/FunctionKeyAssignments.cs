/*
 * One nullable string per function key, F1 through F12; nothing is set by default, so every key
 * starts null until assigned.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities {
	public class FunctionKeyAssignments {
		public string F1 { get; set; }
		public string F2 { get; set; }
		public string F3 { get; set; }
		public string F4 { get; set; }
		public string F5 { get; set; }
		public string F6 { get; set; }
		public string F7 { get; set; }
		public string F8 { get; set; }
		public string F9 { get; set; }
		public string F10 { get; set; }
		public string F11 { get; set; }
		public string F12 { get; set; }
	}
}
