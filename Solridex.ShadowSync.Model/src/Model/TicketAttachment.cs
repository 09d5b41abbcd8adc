/*
 * Holds only an attachment name and no content member.
 */
namespace Solridex.ShadowSync.Model
{
	public class TicketAttachment
	{
		public string Name { get; set; }
	}
}
