/*
 * Plain, mutable address fields with no validation; each part is an optional string that may stay
 * null.
 */
namespace Solridex.ShadowSync.Model
{
	public class AddressConstruct
	{
		public string Address1 { get; set; }
		public string Address2 { get; set; }
		public string Address3 { get; set; }
		public string City { get; set; }
		public string Country { get; set; }
		public string State { get; set; }
		public string ZipCode { get; set; }
	}
}
