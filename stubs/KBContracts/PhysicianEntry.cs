// Stand-in for IFX.KB.Services.Contracts.PhysicianEntry, the physician record of the outside
// knowledge-base service's contracts (not served on NuGet). Only the members that
// DatabaseSubsystem.Create reads.
namespace IFX.KB.Services.Contracts
{
    public class PhysicianEntry
    {
        public string Id { get; set; }
        public string Company { get; set; }
        public string FaxNumber { get; set; }
        public string PhoneNumber { get; set; }
        public string Specialty { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Credentials { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
    }
}
