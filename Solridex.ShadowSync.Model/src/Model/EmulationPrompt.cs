/*
 * One prompt of an emulation, linked by EmulationId. Its type is a non-nullable
 * EmulationPromptType, which defaults to None.
 */
namespace Solridex.ShadowSync.Model
{
	public class EmulationPrompt
	{
		public int? EmulationId { get; set; }
		public int? EmulationPromptId { get; set; }
		public EmulationPromptType EmulationPromptType { get; set; }
		public string Name { get; set; }
		public int? SortOrder { get; set; }
		public string TagName { get; set; }
	}
}
