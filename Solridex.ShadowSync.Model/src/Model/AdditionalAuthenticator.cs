/*
 * A Uri identifier paired with a name; neither is validated or required.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class AdditionalAuthenticator
	{
		public Uri Id { get; set; }
		public string Name { get; set; }
	}
}
