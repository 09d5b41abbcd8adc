/*
 * Holds demographic setup as a list of DemographicControl entries, next to the obsolete
 * IDemographicField list that the compiler flags wherever it is used.
 */
using System.Collections.Generic;
using Solridex.Model.HeaderConfiguration.DataVisitors;

namespace Solridex.Model.HeaderConfiguration.Demographics
{
	public class DemographicConfiguration
	{
		[System.Obsolete("This property has been replaced by the Controls property and will be removed in the next version")]
		public List<IDemographicField> Fields { get; set; }
		public List<DemographicControl> Controls { get; set; }
	}
}
