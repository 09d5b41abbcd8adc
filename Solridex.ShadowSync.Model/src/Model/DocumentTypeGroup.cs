/*
 * A named group joining lists of document type and user Uri references.
 */
using System;
using System.Collections.Generic;

namespace Solridex.ShadowSync.Model
{
	public class DocumentTypeGroup
	{
		public List<Uri> DocumentTypes { get; set; }
		public string Name { get; set; }
		public List<Uri> Users { get; set; }
	}
}
