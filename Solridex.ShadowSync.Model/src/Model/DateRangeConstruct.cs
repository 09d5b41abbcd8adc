/*
 * A range with nullable Start and End; either bound may be null.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class DateRangeConstruct
	{
		public DateTimeOffset? Start { get; set; }
		public DateTimeOffset? End { get; set; }
	}
}
