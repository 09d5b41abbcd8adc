/*
 * Rating category with error limits: an int? count and a decimal? deduction.
 */
namespace Solridex.ShadowSync.Model
{
	public class QACategory
	{
		public bool? IsActive { get; set; }
		public int? MaxErrorCount { get; set; }
		public decimal? MaxErrorDeduction { get; set; }
		public string Name { get; set; }
		public int? SortOrder { get; set; }
	}
}
