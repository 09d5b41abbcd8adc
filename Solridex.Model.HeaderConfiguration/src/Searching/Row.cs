/*
 * Holds one search result: its URI, the source name it came from and its field values.
 */
using System;
using System.Collections.Generic;

namespace Solridex.Model.HeaderConfiguration.Searching
{
	public class Row
	{
		public Uri Id { get; set; }
		public string Source { get; set; }
		public List<FieldData> Fields { get; set; }
	}
}
