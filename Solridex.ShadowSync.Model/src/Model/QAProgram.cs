/*
 * A named and described program with a nullable active flag.
 */
namespace Solridex.ShadowSync.Model
{
	public class QAProgram
	{
		public string Description { get; set; }
		public bool? IsActive { get; set; }
		public string Name { get; set; }
	}
}
