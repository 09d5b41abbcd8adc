/*
 * Configures a search: the sources to search, a target, the editable and read-only criteria, and
 * the columns to show in results.
 */
using System.Collections.Generic;

namespace Solridex.Model.HeaderConfiguration.Searching
{
	public class SearchingConfiguration
	{
		public List<string> Sources { get; set; }
		public string Target { get; set; }
		public List<Criterion> Criteria { get; set; }
		public List<Criterion> ReadOnlyCriteria { get; set; }
		public List<Column> Columns { get; set; }
	}
}
