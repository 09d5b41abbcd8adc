/*
 * Plain settable data with no logic; UserId is nullable and stays null until it is set.
 */
namespace Solridex.ShadowSync.Model
{
	public class WorkItemLogEntry
	{
		public string Initials { get; set; }
		public NameConstruct Name { get; set; }
		public int? UserId { get; set; }
		public string UserName { get; set; }
	}
}
