/*
 * Describes one result column: its display label, its value type and the Field it reads.
 */
using System;

namespace Solridex.Model.HeaderConfiguration.Searching
{
	public class Column
	{
		public string Label { get; set; }
		public FieldDataType Type { get; set; }
		public Field Field { get; set; }
	}
}
