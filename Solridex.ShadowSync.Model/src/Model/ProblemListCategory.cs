/*
 * A category with a Uri Id, a name and a nullable Order integer.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class ProblemListCategory
	{
		public Uri Id { get; set; }
		public string Name { get; set; }
		public int? Order { get; set; }
	}
}
