/*
 * Describes one demographic input: its label, the Field it binds to, the kind of value it holds,
 * and entry limits such as required, read-only, maximum length and a list of choices.
 */
using System.Collections.Generic;

namespace Solridex.Model.HeaderConfiguration.Demographics
{
	public class DemographicControl
	{
		public string Label { get; set; }
		public Field Field { get; set; }
		public FieldDataType DataType { get; set; }

		public bool IsRequired { get; set; }
		public bool IsReadOnly { get; set; }
		public int? MaximumLength { get; set; }

		public List<string> Choices { get; set; }
	}
}
