/*
 * A key and value pair in which both sides are Uri references.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class UriKeyValueConstruct
	{
		public Uri Key { get; set; }
		public Uri Value { get; set; }
	}
}
