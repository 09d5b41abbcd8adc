/*
 * Holds the list of available CDASection entries plus the nullable MaximumDepth and Version
 * integers.
 */
using System.Collections.Generic;

namespace Solridex.ShadowSync.Model
{
	public class CDAOptions
	{
		public List<CDASection> AvailableSections { get; set; }
		public int? MaximumDepth { get; set; }
		public int? Version { get; set; }
	}
}
