/*
 * Describes one search input: its label, its value type and the Field it filters on.
 */
using System;

namespace Solridex.Model.HeaderConfiguration.Searching
{
	public class Criterion
	{
		public string Label { get; set; }
		public FieldDataType Type { get; set; }
		public Field Field { get; set; }
	}
}
