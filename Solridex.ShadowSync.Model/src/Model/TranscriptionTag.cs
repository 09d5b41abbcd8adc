/*
 * A tag with color and name strings and a Uri Id.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class TranscriptionTag
	{
		public string Color { get; set; }
		public Uri Id { get; set; }
		public string Name { get; set; }
	}
}
