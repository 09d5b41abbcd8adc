/*
 * Bundles a CorrectionItem with two lists of Uri references: local work items and work item types.
 */
using System;
using System.Collections.Generic;

namespace Solridex.ShadowSync.Model
{
	public class Checkout
	{
		public CorrectionItem CorrectionItem { get; set; }
		public List<Uri> LocalWorkItems { get; set; }
		public List<Uri> WorkItemTypes { get; set; }
	}
}
