/*
 * Client record with an embedded address, a string code and name, a Uri Id and a nullable active
 * flag.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class Client
	{
		public AddressConstruct Address { get; set; }
		public string Code { get; set; }
		public Uri Id { get; set; }
		public bool? IsActive { get; set; }
		public string Name { get; set; }
	}
}
