using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's AddressConfiguration: the labels of a client's address fields.
    /// </summary>
    public class ClientAddressConfiguration : IEntity
    {
        public Uri Id { get; set; }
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
