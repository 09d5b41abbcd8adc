/*
 * Column layouts plus the sort column id and its direction; the constructor creates an empty list
 * so columns can be added right away.
 */
using System.Collections.Generic;

namespace Solridex.InScribe.Subsystems.Settings.Entities {
	public class DataGridSettings {
		public DataGridSettings() {
			Columns = new List<DataGridColumnSettings>();
		}

		public List<DataGridColumnSettings> Columns { get; set; }
		public string SortColumnId { get; set; }
		public bool IsSortDescending { get; set; }
	}
}
