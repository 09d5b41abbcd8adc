/*
 * Stores a client's code, name, active flag, flattened address and a set of related links as
 * settable properties with no logic, so every value, including null, is kept exactly as assigned.
 * It implements IEntity, and its Id is a Uri rather than a number.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's Client, with its address flattened and the links its records are fetched by.
    /// </summary>
    public class Client : IEntity
    {
        public Uri Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Nullable, so an unknown state stays null instead of reading as false.
        /// </summary>
        public bool? IsActive { get; set; }
        /// <summary>
        /// The address is spread over seven separate strings rather than a nested object, and any
        /// of them may be null.
        /// </summary>
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// Each property ending in URL from here down holds only a link; no related records are
        /// stored on the client itself, and an unset link stays null.
        /// </summary>
        public Uri UsersURL { get; set; }
        public Uri DocumentTypesURL { get; set; }
        public Uri LocationsURL { get; set; }
        public Uri ClientSettingsURL { get; set; }
        public Uri LabelsURL { get; set; }
        public Uri TranscriptionTagsURL { get; set; }
        public Uri AssociateTypesURL { get; set; }
        public Uri CompanyClientRelationshipURL { get; set; }
        public Uri AddressConfigurationURL { get; set; }
        public Uri DocumentTypeLocationsURL { get; set; }
        public Uri DocumentTypeQAProgramsURL { get; set; }
        public Uri DocumentTypeGroupsURL { get; set; }
        public Uri PatientLettersURL { get; set; }
        public Uri PatientsURL { get; set; }
        public Uri PatientsSearchURL { get; set; }
        public Uri AssociatesSearchURL { get; set; }
        public Uri ArtifactSearchURL { get; set; }
        public Uri DictationTemplateInfoSearchURL { get; set; }
        public Uri DocumentTemplateInfoSearchURL { get; set; }
        public Uri HeaderConfigurationSearchURL { get; set; }
        public Uri PoolDefaultsURL { get; set; }
        public Uri ProblemListCategoriesURL { get; set; }
    }
}
