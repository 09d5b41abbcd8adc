/*
 * A user within a client: string codes and user name, an embedded NameConstruct and a Uri Id.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class ClientUser
	{
		public string ClientCode { get; set; }
		public string DictationId { get; set; }
		public Uri Id { get; set; }
		public NameConstruct Name { get; set; }
		public string UserName { get; set; }
	}
}
