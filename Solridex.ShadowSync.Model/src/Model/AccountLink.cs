/*
 * A pair of Uris, Source and Target, with no checks on either.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class AccountLink
	{
		public Uri Source { get; set; }
		public Uri Target { get; set; }
	}
}
