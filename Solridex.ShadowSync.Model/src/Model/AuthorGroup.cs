/*
 * A named and described author group, identified by a Uri Id.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class AuthorGroup
	{
		public string Description { get; set; }
		public Uri Id { get; set; }
		public string Name { get; set; }
	}
}
