/*
 * Bundles a search request: the source names, the parameter values, the Fields to return as
 * columns and the field values used as filters.
 */
using System.Collections.Generic;
using Solridex.Model.HeaderConfiguration.FieldVisitors;

namespace Solridex.Model.HeaderConfiguration.Searching
{
	public class Query
	{
		public List<string> Sources { get; set; }
		public List<QueryParameterFieldData> Parameters { get; set; }
		public List<Field> Columns { get; set; }
		public List<FieldData> Filters { get; set; }
	}
}
