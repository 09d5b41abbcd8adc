/*
 * Holds one column's identifier together with its width as a WPF DataGridLength.
 */
using System.Windows.Controls;

namespace Solridex.InScribe.Subsystems.Settings.Entities {
	public class DataGridColumnSettings {
		public string Id { get; set; }
		public DataGridLength Length { get; set; }
	}
}
