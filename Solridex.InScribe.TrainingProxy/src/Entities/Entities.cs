/*
 * Property bags with no logic beyond Author.FullName. Program is the root and holds every list for
 * one training program, plus single records for its one company and company user. Records point at
 * each other through Uri properties (Client, User, DocumentType, Patient, Lesson, TemplateContent)
 * rather than object references, so a lookup compares Uris.
 */
using System;
using System.Collections.Generic;
using Solridex.Model.HeaderConfiguration;
using Sync = Solridex.ShadowSync.Model;

namespace Solridex.InScribe.TrainingProxy.Entities
{
    // The records of a training program. A record the service also serves carries the service's
    // own model object as Content, so the proxy hands it out unchanged; the training side adds
    // only the Id and the links (Client, User, ...) that the proxy's lookups filter on. These are
    // not the program's Database entities: those are its cache of the service, keep their
    // relationships apart and implement its IEntity.

    public class Program
    {
        public Uri Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The lessons that pool work items name through WorkItem.Lesson.
        /// </summary>
        public List<Lesson> Lessons { get; set; }
        /// <summary>
        /// The other lists mix records of every client; their Client Uri picks out one client's
        /// share.
        /// </summary>
        public List<Client> Clients { get; set; }
        public List<DocumentType> DocumentTypes { get; set; }
        public List<Location> Locations { get; set; }
        public List<Author> Authors { get; set; }
        public List<HeaderConfigurationContainer> HeaderConfigurations { get; set; }
        public List<ClientLabels> ClientLabels { get; set; }
        public List<ClientSettings> ClientSettings { get; set; }
        public List<CompanyClientRelationship> CompanyClientRelationships { get; set; }
        public List<AuthorSettings> AuthorSettings { get; set; }
        public List<DocumentTypeSettings> DocumentTypeSettings { get; set; }
        /// <summary>
        /// The company-level records are single objects, not lists: a program has one of each.
        /// </summary>
        public CompanyUser CompanyUser { get; set; }
        public Company Company { get; set; }
        public CompanyUserSettings CompanyUserSettings { get; set; }
        public CompanySupportInformation CompanySupportInformation { get; set; }
        public CompanyPasswordComplexitySettings PasswordComplexitySettings { get; set; }
        public List<ClientDocumentTypeGroup> DocumentTypeGroups { get; set; }
        public List<ClientUserDocumentTemplate> ClientUserDocumentTemplates { get; set; }
        public List<ClientUserDictationTemplate> ClientUserDictationTemplates { get; set; }
        public List<ClientTemplateContent> TemplateContentItems { get; set; }
        public List<CDAOptions> CDAOptions { get; set; }
        /// <summary>
        /// Patients, visits and orders are flat lists; visits and orders name their patient through
        /// a Patient Uri, and that is how an Artifact pairs them.
        /// </summary>
        public List<ClientPatient> Patients { get; set; }
        public List<ClientPatientVisit> PatientVisits { get; set; }
        public List<ClientPatientOrder> PatientOrders { get; set; }
        public List<ClientAssociate> Associates { get; set; }
        public List<ClientAssociateType> AssociateTypes { get; set; }
        public List<TranscriptionTag> TranscriptionTags { get; set; }
        /// <summary>
        /// The work items waiting in the training pool.
        /// </summary>
        public List<WorkItem> PoolItems { get; set; }
        public List<AddressConfiguration> ClientAddressConfigurations { get; set; }
    }

    public class Lesson
    {
        public Uri Id { get; set; }
        public string Name { get; set; }
        public string Topic { get; set; }
        public int? Number { get; set; }
        /// <summary>
        /// The file a WorkItem's Lesson link leads to as its dictation.
        /// </summary>
        public string FileName { get; set; }
        public string FilePath { get; set; }
    }

    public class Client
    {
        public Uri Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// One Uri for each of the client's related resource collections and searches.
        /// </summary>
        public Uri ClientURL { get; set; }
        public Uri UsersURL { get; set; }
        public Uri DocumentTypesURL { get; set; }
        public Uri LocationsURL { get; set; }
        public Uri HeaderConfigurationsURL { get; set; }
        public Uri HeaderConfigurationSearchURL { get; set; }
        public Uri CompanyClientRelationshipURL { get; set; }
        public Uri DocumentTemplateInfoSearchURL { get; set; }
        public Uri DictationTemplateInfoSearchURL { get; set; }
        public Uri DocumentTypeLocationsURL { get; set; }
        public Uri DocumentTypeQAProgramsURL { get; set; }
        public Uri CompanyUserClientPoolDefaultsURL { get; set; }
        public Uri LabelsURL { get; set; }
        public Uri TranscriptionTagsURL { get; set; }
        public Uri PatientsSearchURL { get; set; }
        public Uri AppointmentsSearchURL { get; set; }
        public Uri AssociatesSearchURL { get; set; }
        public Uri AssociateTypesURL { get; set; }
        public Uri ClientSettingsURL { get; set; }
        public Uri QAProgramURL { get; set; }
        public Uri DocumentTypeGroupsURL { get; set; }
        public Uri ProblemListCategoriesURL { get; set; }
        public Uri PatientsURL { get; set; }
        public Uri PatientLettersURL { get; set; }
        public Uri ArtifactSearchURL { get; set; }
    }

    public class DocumentType
    {
        public Uri Id { get; set; }
        public Uri Client { get; set; }
        /// <summary>
        /// A Uri link, like Client; the header configuration model itself is held in a
        /// HeaderConfigurationContainer.
        /// </summary>
        public Uri HeaderConfiguration { get; set; }
        public Sync.DocumentType Content { get; set; }
    }

    public class Location
    {
        public Uri Id { get; set; }
        public Uri Client { get; set; }
        /// <summary>
        /// ArtifactFieldValueVisitor reads this Content's Code and Name for the client location
        /// columns.
        /// </summary>
        public Sync.Location Content { get; set; }
    }

    public class Author
    {
        public Uri Id { get; set; }
        public Uri Client { get; set; }
        public Uri AuthorURL { get; set; }
        public Sync.ClientUser Content { get; set; }

        public string FullName
        {
            get
            {
                // Gives null when Content or its Name is missing, instead of throwing.
                return this.Content?.Name?.FullName;
            }
        }
    }

    public class HeaderConfigurationContainer
    {
        public Uri Id { get; set; }
        public Uri Client { get; set; }
        /// <summary>
        /// The training side's own HeaderConfigurationModel, not a Sync object like the other
        /// records' Content.
        /// </summary>
        public HeaderConfigurationModel Model { get; set; }
    }

    public class ClientLabels
    {
        public Uri Id { get; set; }
        public Uri Client { get; set; }
        public Sync.ClientLabels Content { get; set; }
    }

    public class ClientSettings
    {
        public Uri Id { get; set; }
        public Uri Client { get; set; }
        public Sync.ClientSettings Content { get; set; }
    }

    public class CompanyClientRelationship
    {
        public Uri Id { get; set; }
        public Uri Client { get; set; }
        public Sync.CompanyClientRelationship Content { get; set; }
    }

    public class AuthorSettings
    {
        public Uri Id { get; set; }
        public Uri Client { get; set; }
        /// <summary>
        /// Settings are kept per pair of client and user.
        /// </summary>
        public Uri User { get; set; }
        public Sync.ClientUserSettings Content { get; set; }
    }

    public class DocumentTypeSettings
    {
        public Uri Id { get; set; }
        public Uri Client { get; set; }
        /// <summary>
        /// Settings are kept per pair of client and document type.
        /// </summary>
        public Uri DocumentType { get; set; }
        public Sync.DocumentTypeSettings Content { get; set; }
    }

    public class Company
    {
        public Uri Id { get; set; }
        public Sync.Company Content { get; set; }
    }

    public class CompanySupportInformation
    {
        public Uri Id { get; set; }
        /// <summary>
        /// Carried next to Content, not inside it.
        /// </summary>
        public string InScribeSupportNotes { get; set; }
        public Sync.CompanySupportInformation Content { get; set; }
    }

    public class CompanyUser
    {
        public Uri Id { get; set; }
        public Sync.CompanyUser Content { get; set; }
        /// <summary>
        /// The contact info is a nested record with its own Id.
        /// </summary>
        public CompanyUserContactInfo ContactInfo { get; set; }
    }

    public class CompanyUserContactInfo
    {
        public Uri Id { get; set; }
        public Sync.CompanyUserContactInfo Content { get; set; }
    }

    public class CompanyUserSettings
    {
        public Uri Id { get; set; }
        public Sync.CompanyUserSettings Content { get; set; }
    }

    public class CompanyPasswordComplexitySettings
    {
        public Uri Id { get; set; }
        public Sync.PasswordComplexitySettings Content { get; set; }
    }

    public class ClientDocumentTypeGroup
    {
        public Uri Id { get; set; }
        public Uri Client { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The members of a group are listed by Uri, not by object.
        /// </summary>
        public List<Uri> DocumentTypes { get; set; }
        public List<Uri> Users { get; set; }
    }

    public class ClientUserDictationTemplate
    {
        public Uri Id { get; set; }
        public Uri Client { get; set; }
        public Uri User { get; set; }
        /// <summary>
        /// A content type Uri of the kind that ServiceProxyContentTypesExtensions turns into a
        /// media type.
        /// </summary>
        public Uri ContentType { get; set; }
        /// <summary>
        /// Points to the ClientTemplateContent that holds the template's text.
        /// </summary>
        public Uri TemplateContent { get; set; }
        public Sync.DictationTemplateInfo Content { get; set; }
    }

    public class ClientUserDocumentTemplate
    {
        public Uri Id { get; set; }
        public Uri Client { get; set; }
        public Uri DocumentType { get; set; }
        public Uri ContentType { get; set; }
        public Uri TemplateContent { get; set; }
        public Sync.DocumentTemplateInfo Content { get; set; }
    }

    /// <summary>
    /// The text of a template, found by its Id from the template's TemplateContent.
    /// </summary>
    public class ClientTemplateContent
    {
        public Uri Id { get; set; }
        /// <summary>
        /// The format of Content, given as the same kind of content type Uri as the templates use.
        /// </summary>
        public Uri ContentType { get; set; }
        public string Content { get; set; }
    }

    public class CDAOptions
    {
        public Uri Id { get; set; }
        public Uri Client { get; set; }
        public int? MaximumDepth { get; set; }
        public int? Version { get; set; }
        public List<CDASection> AvailableSections { get; set; }
    }

    public class CDASection
    {
        public int? SectionId { get; set; }
        public int? ParentSectionId { get; set; }
        public string Code { get; set; }
        public string CodeSystem { get; set; }
        public string CodeSystemName { get; set; }
        public string Title { get; set; }
    }

    public class ClientPatient
    {
        public Uri Id { get; set; }
        public Uri Client { get; set; }
        /// <summary>
        /// ArtifactFieldValueVisitor falls back to this Code for the patient Id when Content.Code
        /// is null.
        /// </summary>
        public string Code { get; set; }
        public Sync.Patient Content { get; set; }
    }

    public class ClientPatientVisit
    {
        public Uri Id { get; set; }
        public Uri Client { get; set; }
        /// <summary>
        /// The ClientPatient this visit belongs to.
        /// </summary>
        public Uri Patient { get; set; }
        public Sync.PatientVisit Content { get; set; }
    }

    public class ClientPatientOrder
    {
        public Uri Id { get; set; }
        public Uri Client { get; set; }
        /// <summary>
        /// The ClientPatient this order belongs to.
        /// </summary>
        public Uri Patient { get; set; }
        public Sync.PatientOrder Content { get; set; }
    }

    public class ClientAssociate
    {
        public Uri Id { get; set; }
        public Uri Client { get; set; }
        public Sync.Associate Content { get; set; }
    }

    public class ClientAssociateType
    {
        public Uri Id { get; set; }
        public Uri Client { get; set; }
        public Sync.AssociateType Content { get; set; }
    }

    public class TranscriptionTag
    {
        public Uri Id { get; set; }
        public Uri Client { get; set; }
        public Sync.TranscriptionTag Content { get; set; }
    }

    /// <summary>
    /// A dictation waiting in the training pool: the work item handed out at checkout and the
    /// lesson whose file is its dictation.
    /// </summary>
    public class WorkItem
    {
        public Uri Id { get; set; }
        /// <summary>
        /// A Uri link to a Lesson, not the Lesson object itself.
        /// </summary>
        public Uri Lesson { get; set; }
        public Sync.WorkItem Content { get; set; }
    }

    public class AddressConfiguration
    {
        public Uri Id { get; set; }
        public Uri Client { get; set; }
        /// <summary>
        /// The service's address configuration, kept per client like the other client records.
        /// </summary>
        public Sync.AddressConfiguration Content { get; set; }
    }
}
