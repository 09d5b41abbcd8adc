/*
 * One rating within a category Uri, worth decimal? Points, with a shortcut string and a sort
 * position.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class QARating
	{
		public Uri Category { get; set; }
		public string Description { get; set; }
		public bool? IsActive { get; set; }
		public decimal? Points { get; set; }
		public string Shortcut { get; set; }
		public int? SortOrder { get; set; }
	}
}
