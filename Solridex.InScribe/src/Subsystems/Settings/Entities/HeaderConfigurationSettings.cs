/*
 * Links a header configuration Uri with separate grid layouts for the patient, artifact and order
 * grids, all initially null.
 */
using System;

namespace Solridex.InScribe.Subsystems.Settings.Entities {
	public class HeaderConfigurationSettings {

		public Uri HeaderConfiguration { get; set; }
		public DataGridSettings PatientDataGridSettings { get; set; }
		public DataGridSettings ArtifactDataGridSettings { get; set; }
		public DataGridSettings OrderDataGridSettings { get; set; }
	}
}
