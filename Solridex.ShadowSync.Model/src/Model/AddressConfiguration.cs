namespace Solridex.ShadowSync.Model
{
	/// <summary>
	/// A client's captions for the fields of an address, as the program's address forms show them.
	/// </summary>
	public class AddressConfiguration
	{
		public string Address1Label { get; set; }
		public string Address2Label { get; set; }
		public string Address3Label { get; set; }
		public string CityLabel { get; set; }
		public string StateLabel { get; set; }
		public string ZipLabel { get; set; }
		public string CompanyLabel { get; set; }
		public string CountryLabel { get; set; }
	}
}
