/*
 * Groups four URIs that identify a client, a document type, a location and a user.
 */
using System;

namespace Solridex.Model.HeaderConfiguration
{
	public class SelectionCriteria
	{
		public Uri Client { get; set; }
		public Uri DocumentType { get; set; }
		public Uri Location { get; set; }
		public Uri User { get; set; }
	}
}
