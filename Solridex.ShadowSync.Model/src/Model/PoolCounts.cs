/*
 * A nullable pool count with the time it was last checked.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class PoolCounts
	{
		public DateTimeOffset? LastChecked { get; set; }
		public int? PoolCount { get; set; }
	}
}
