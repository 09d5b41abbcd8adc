/*
 * Code and name strings with a Uri Id.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class Resource
	{
		public string Code { get; set; }
		public Uri Id { get; set; }
		public string Name { get; set; }
	}
}
