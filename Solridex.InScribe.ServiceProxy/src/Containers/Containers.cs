/*
 * Declares the typed holders that Proxy fills from the service's Atom entries. Most derive from
 * Container<T>, whose ReadContent turns the entry's XML content into T through ModelXml. Four
 * derive from plain Container instead: two read their content their own way and two ignore it.
 * Proxy.SetLinks fills each Uri property ending in URL from a related link whose title is the name
 * without URL, and fills EditMediaURL from an edit-media link. A link with no matching property is
 * dropped, and a property with no matching link stays null.
 */
using System;
using Solridex.Atom;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Searching;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
    // One container per resource the service returns: the Atom entry's id, its content as the
    // model type of the same name, and the links the callers follow, each as a ...URL property
    // named after the link's title (the proxy fills them by that name).
    public class AppointmentContainer : Container<Appointment> { }
    public class AssociateContainer : Container<Associate> { }
    public class AssociateTypeContainer : Container<AssociateType> { }
    public class CDAOptionsContainer : Container<CDAOptions> { }
    /// <summary>
    /// A related link titled ClientSettings fills ClientSettingsURL, so each property name fixes
    /// the link title the service must send. Renaming a property changes which link fills it, or
    /// leaves it unfilled.
    /// </summary>
    public class ClientContainer : Container<Client>
    {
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
    public class ClientAddressConfigurationContainer : Container<AddressConfiguration> { }
    public class ClientLabelsContainer : Container<ClientLabels> { }
    public class ClientProblemListCategoryContainer : Container<ProblemListCategory> { }
    public class ClientSettingsContainer : Container<ClientSettings> { }
    /// <summary>
    /// Proxy reads both the client user feed and the authenticators feed into this type. An
    /// authenticator therefore also gets SettingsURL, AssociatesURL and AuthenticatorsURL when its
    /// entry carries links with those titles.
    /// </summary>
    public class ClientUserContainer : Container<ClientUser>
    {
        /// <summary>
        /// Several containers have a SettingsURL. Each is filled by a related link titled Settings
        /// on that type's entry, so the same title leads to a different resource per type.
        /// </summary>
        public Uri SettingsURL { get; set; }
        public Uri AssociatesURL { get; set; }
        public Uri AuthenticatorsURL { get; set; }
    }
    public class ClientUserSettingsContainer : Container<ClientUserSettings> { }
    public class CompanyContainer : Container<Company>
    {
        public Uri QAProgramsURL { get; set; }
    }
    public class CompanyClientRelationshipContainer : Container<CompanyClientRelationship> { }
    public class CompanySupportInformationContainer : Container<CompanySupportInformation>
    {
        public Uri InScribeSupportNotesURL { get; set; }
    }
    /// <summary>
    /// Carries fourteen links and follows none of them itself. Callers take them from here and pass
    /// them as the URI arguments of other Proxy methods.
    /// </summary>
    public class CompanyUserContainer : Container<CompanyUser>
    {
        public Uri ClientsURL { get; set; }
        public Uri CheckoutWorkItemsURL { get; set; }
        public Uri WorkItemsURL { get; set; }
        public Uri IncomingPackagesURL { get; set; }
        public Uri TranscriptionPreviewsURL { get; set; }
        public Uri ContactInfoURL { get; set; }
        public Uri SettingsURL { get; set; }
        public Uri TicketsURL { get; set; }
        public Uri TranscriptionsSearchURL { get; set; }
        public Uri TranscriptionPoolURL { get; set; }
        public Uri PoolCountsURL { get; set; }
        public Uri QAFeedbackCountsURL { get; set; }
        public Uri TranscriptionLogURL { get; set; }
        public Uri PasswordURL { get; set; }
    }
    public class CompanyUserContactInfoContainer : Container<CompanyUserContactInfo> { }
    public class CompanyUserSettingsContainer : Container<CompanyUserSettings>
    {
        public Uri EditorURL { get; set; }
        public Uri SoftwareURL { get; set; }
        public Uri EmailVerificationStatusURL { get; set; }
    }
    public class DictationTemplateInfoContainer : Container<DictationTemplateInfo> { }
    public class DocumentTemplateInfoContainer : Container<DocumentTemplateInfo>
    {
        public Uri CDAOptionsURL { get; set; }
    }
    public class DocumentTypeContainer : Container<DocumentType>
    {
        public Uri SettingsURL { get; set; }
    }
    public class DocumentTypeGroupContainer : Container<DocumentTypeGroup> { }
    /// <summary>
    /// Three containers share UriKeyValueConstruct as their content. Only the container type tells
    /// whether the pairs belong to document type locations, patient letters or programs.
    /// </summary>
    public class DocumentTypeLocationContainer : Container<UriKeyValueConstruct> { }
    public class DocumentTypePatientLetterContainer : Container<UriKeyValueConstruct> { }
    public class DocumentTypeProgramContainer : Container<UriKeyValueConstruct> { }
    public class DocumentTypeSettingsContainer : Container<DocumentTypeSettings> { }
    public class FeedbackCountsContainer : Container<FeedbackCounts> { }
    public class LocationContainer : Container<Location> { }
    public class PasswordComplexitySettingsContainer : Container<PasswordComplexitySettings> { }
    public class PatientContainer : Container<Patient>
    {
        public Uri ProblemListURL { get; set; }
    }
    public class PatientLetterContainer : Container<PatientLetter> { }
    public class PatientOrderContainer : Container<PatientOrder> { }
    /// <summary>
    /// Shares the ProblemListCategory model with ClientProblemListCategoryContainer. The two differ
    /// only in type, and neither declares links of its own.
    /// </summary>
    public class PatientProblemListCategoryContainer : Container<ProblemListCategory> { }
    public class PatientVisitContainer : Container<PatientVisit> { }
    public class PoolCountsContainer : Container<PoolCounts> { }
    public class PoolSettingsContainer : Container<PoolSettings> { }
    public class ProgramContainer : Container<Program> { }
    public class ProgramVersionContainer : Container<ProgramVersion> { }
    public class QACategoryContainer : Container<QACategory> { }
    public class QAProgramContainer : Container<QAProgram>
    {
        public Uri CategoriesURL { get; set; }
        public Uri RatingsURL { get; set; }
    }
    public class QARatingContainer : Container<QARating> { }
    public class TicketAttachmentContainer : Container<TicketAttachment> { }
    /// <summary>
    /// Holds a single Ticket in Content. AttachmentsURL is set only when the entry has a related
    /// link titled Attachments.
    /// </summary>
    public class TicketsContainer : Container<Ticket>
    {
        public Uri AttachmentsURL { get; set; }
    }
    /// <summary>
    /// Content holds the Transcription model. The three links are filled the same way as everywhere
    /// else, and each stays null when the entry lacks a link with that title.
    /// </summary>
    public class TranscriptionContainer : Container<Transcription>
    {
        public Uri TranscriptionPreviewURL { get; set; }
        public Uri TranscriptionDocumentVersionFormatURL { get; set; }
        public Uri TranscriptionContentVersionFormatURL { get; set; }
    }
    public class TranscriptionCountsContainer : Container<TranscriptionCounts> { }
    public class TranscriptionReportEntryContainer : Container<TranscriptionReportEntry> { }
    public class TranscriptionTagContainer : Container<TranscriptionTag> { }
    /// <summary>
    /// A work item's entry names the separate resources of the job through these eight links. Each
    /// one is read by its own proxy call, never fetched here.
    /// </summary>
    public class WorkItemContainer : Container<WorkItem>
    {
        public Uri ClientURL { get; set; }
        public Uri DictationURL { get; set; }
        public Uri CorrectionDictationURL { get; set; }
        public Uri HeaderConfigurationURL { get; set; }
        public Uri PackageURL { get; set; }
        public Uri QAProgramURL { get; set; }
        public Uri TranscriptionURL { get; set; }
        public Uri WorkItemHistoryURL { get; set; }
    }
    public class WorkItemLogEntryContainer : Container<WorkItemLogEntry> { }

    /// <summary>
    /// Artifact search results keep their Row content through Container&lt;T&gt;, like any other
    /// model.
    /// </summary>
    public class HeaderConfigurationSearchRowContainer : Container<Row> { }

    /// <summary>
    /// A header configuration's content is its model, not a ShadowSync type.
    /// </summary>
    public class HeaderConfigurationContainer : Container
    {
        /// <summary>
        /// This class is not derived from Container&lt;T&gt;, so it has no Content property; the
        /// parsed content lives in Model instead.
        /// </summary>
        public HeaderConfigurationModel Model { get; set; }
        public Uri ConfigurationURL { get; set; }

        internal override void ReadContent(Content content)
        {
            // Uses the same ModelXml.Read path that Container<T> uses, only into Model. A content
            // without an element gives a null Model, because Read returns null for a null element.
            this.Model = ModelXml.Read<HeaderConfigurationModel>(content.Element);
        }
    }

    /// <summary>
    /// A preview's content is the rendered document as text.
    /// </summary>
    public class TranscriptionPreviewContainer : Container
    {
        public Uri TranscriptionPreviewURL { get; set; }
        public Uri TranscriptionPreviewContentURL { get; set; }
        public Uri TranscriptionPreviewCountsURL { get; set; }
        /// <summary>
        /// This is not a link. SetLinks only looks for properties whose names end in URL, so only
        /// ReadContent sets this property.
        /// </summary>
        public string TranscriptionPreviewContentString { get; set; }

        internal override void ReadContent(Content content)
        {
            // The content's text is kept exactly as received; no XML parsing takes place.
            this.TranscriptionPreviewContentString = content.Text;
        }
    }

    // The version format files are fetched through EditMediaURL; the entries carry nothing else.
    public class TranscriptionDocumentVersionFormatContainer : Container { }
    /// <summary>
    /// When the entry has no edit-media link, EditMediaURL stays null and nothing remains to fetch.
    /// </summary>
    public class TranscriptionContentVersionFormatContainer : Container { }
}
