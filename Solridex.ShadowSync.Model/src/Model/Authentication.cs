/*
 * One signature record: the attestation, authenticator and authorizer as Uri references, a
 * nullable signing time, and a name.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class Authentication
	{
		public Attestation Attestation { get; set; }
		public Uri Authenticator { get; set; }
		public Uri Authorizer { get; set; }
		public DateTimeOffset? DateSigned { get; set; }
		public string Name { get; set; }
	}
}
