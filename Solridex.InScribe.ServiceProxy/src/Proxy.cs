/*
 * Gives each service call a public method that picks a request shape and a container type, then
 * hands off to a few private helpers. The helpers read entries and feeds, post or put a model
 * wrapped as an Atom entry, put raw media, and download text or audio. Every path ends in
 * SendForResponseAsync, which adds the session key as the Authorization header, sends through the
 * instance's single HttpClient and turns a failure status into an exception. Atom answers are
 * parsed, then ToContainer copies the entry's id, links and content into a new container. The
 * login, the password reset and the program lookups send no key; every other call needs the
 * Session a login returned.
 */
namespace Solridex.InScribe.ServiceProxy
{
    using Containers;
    using Data;
    using Solridex.Atom;
    using Solridex.Atom.Serializer;
    using Solridex.Model.HeaderConfiguration.Searching;
    using Model.HeaderConfiguration;
    using ShadowSync;
    using ShadowSync.Model;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Xml.Linq;
    using Task = System.Threading.Tasks.Task;

    /// <summary>
    /// Talks to the service over HTTP. Resources are Atom entries and feeds whose content is the
    /// model's XML; every URI but the login, the password reset and the programs comes from a
    /// link of an earlier answer. A request that the service does not answer with success throws
    /// HttpRequestException carrying the status code.
    /// </summary>
    public class Proxy : IProxy
    {
        /// <summary>
        /// The XML namespace of the fields inside a login answer's content. PostLoginAsync reads
        /// Key, IsPasswordExpired and the other fields under it, so elements in any other namespace
        /// are treated as absent.
        /// </summary>
        public const string NAMESPACE_Session = "http://solridex.com/ShadowSync/Session";
        /// <summary>
        /// The content type of every model sent as an entry by ToEntryContent, whether it is posted
        /// or put.
        /// </summary>
        private const string ENTRY_MEDIA_TYPE = "application/atom+xml;type=entry";

        /// <summary>
        /// Static, so every Proxy instance writes its failure warnings to the same trace source.
        /// </summary>
        private static readonly TraceSource traceSource = new TraceSource("Solridex.InScribe.ServiceProxy");

        private readonly Uri serviceBaseUri;
        /// <summary>
        /// One client per instance, reused by every request and released only by Dispose. Calls
        /// made after Dispose fail.
        /// </summary>
        private readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// serviceBaseUri is the service's root; it must end with a slash for the relative paths
        /// to resolve beneath it.
        /// </summary>
        public Proxy(Uri serviceBaseUri)
        {
            // Relative paths such as Sessions, PasswordResets and Programs/3 are resolved against
            // this base by the standard Uri rules. A base path of /api/ gives /api/Sessions, while
            // /api without the trailing slash gives /Sessions.
            this.serviceBaseUri = serviceBaseUri;
        }

        public void Dispose()
        {
            // The client is the only resource held across calls. Each helper disposes its own
            // response.
            this.httpClient.Dispose();
        }

        #region IProxy

        /// <summary>
        /// Both logins share PostLoginAsync. This one passes no new password, so the form carries
        /// no newPassword field.
        /// </summary>
        public Task<Session> LoginAsync(string companyCode, string userCode, string password, string workstation, string version, string ipAddress, WorkstationParameters workstationParameters, CancellationToken cancellationToken)
        {
            return this.PostLoginAsync(companyCode, userCode, password, null, workstation, version, ipAddress, cancellationToken);
        }

        /// <summary>
        /// The form gets one extra field, newPassword. Everything else, including how the answer
        /// becomes a Session, is the same as in LoginAsync.
        /// </summary>
        public Task<Session> LoginWithNewPasswordAsync(string companyCode, string userCode, string password, string newPassword, string workstation, string version, string ipAddress, WorkstationParameters workstationParameters, CancellationToken cancellationToken)
        {
            return this.PostLoginAsync(companyCode, userCode, password, newPassword, workstation, version, ipAddress, cancellationToken);
        }

        /// <summary>
        /// Sent without a session, to a fixed path under the base. The answer's body is ignored;
        /// only a failure status counts, and it throws.
        /// </summary>
        public Task ResetPasswordAsync(string companyCode, string userCode, string workstation, string resetKey, string version, string ipAddress, CancellationToken cancellationToken)
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string>()
            {
                { "companyCode", companyCode }, { "userCode", userCode }, { "workstation", workstation },
                { "resetKey", resetKey }, { "version", version }, { "ipAddress", ipAddress }
            });
            return this.SendAsync(HttpMethod.Post, new Uri(this.serviceBaseUri, "PasswordResets"), null, form, cancellationToken);
        }

        /// <summary>
        /// The new password is the entire body, as plain text in the caller's encoding. Nothing is
        /// read back.
        /// </summary>
        public Task ChangePasswordAsync(Uri uri, Session session, string newPassword, System.Text.Encoding mediaEncoding, CancellationToken cancellationToken)
        {
            return this.SendAsync(HttpMethod.Put, uri, session, new StringContent(newPassword, mediaEncoding, "text/plain"), cancellationToken);
        }

        public Task<PasswordComplexitySettingsContainer> GetCompanyPasswordComplexitySettingsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<PasswordComplexitySettingsContainer>(uri, session, cancellationToken);
        }

        public Task<CompanyContainer> GetCompanyAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<CompanyContainer>(uri, session, cancellationToken);
        }

        public Task<CompanyUserContainer> GetCompanyUserAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<CompanyUserContainer>(uri, session, cancellationToken);
        }

        public Task<CompanyUserSettingsContainer> GetCompanyUserSettingsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<CompanyUserSettingsContainer>(uri, session, cancellationToken);
        }

        /// <summary>
        /// The pool answers with a feed, and each entry becomes a WorkItemContainer. An empty feed
        /// gives an empty list, not null.
        /// </summary>
        public Task<IEnumerable<WorkItemContainer>> GetCompanyUserTranscriptionPoolAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<WorkItemContainer>(uri, session, cancellationToken);
        }

        public Task<PoolCountsContainer> GetCompanyUserPoolCountsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<PoolCountsContainer>(uri, session, cancellationToken);
        }

        public Task<CompanyClientRelationshipContainer> GetCompanyClientRelationshipAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<CompanyClientRelationshipContainer>(uri, session, cancellationToken);
        }

        public Task<CompanySupportInformationContainer> GetCompanySupportInformationAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<CompanySupportInformationContainer>(uri, session, cancellationToken);
        }

        /// <summary>
        /// Support notes are read as media, not as an entry. The body comes back as text with its
        /// media type, or as null when the service answers 204.
        /// </summary>
        public Task<StringMediaContent> GetCompanySupportInformationInScribeSupportNotesAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetStringMediaAsync(uri, session, cancellationToken);
        }

        public Task<IEnumerable<ClientContainer>> GetClientsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<ClientContainer>(uri, session, cancellationToken);
        }

        public Task<ClientContainer> GetClientAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<ClientContainer>(uri, session, cancellationToken);
        }

        public Task<ClientLabelsContainer> GetClientLabels(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<ClientLabelsContainer>(uri, session, cancellationToken);
        }

        public Task<IEnumerable<DocumentTypeContainer>> GetDocumentTypesAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<DocumentTypeContainer>(uri, session, cancellationToken);
        }

        public Task<IEnumerable<LocationContainer>> GetLocationsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<LocationContainer>(uri, session, cancellationToken);
        }

        public Task<IEnumerable<PatientLetterContainer>> GetPatientLettersAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<PatientLetterContainer>(uri, session, cancellationToken);
        }

        public Task<IEnumerable<DocumentTypePatientLetterContainer>> GetDocumentTypePatientLettersAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<DocumentTypePatientLetterContainer>(uri, session, cancellationToken);
        }

        public Task<IEnumerable<ClientUserContainer>> GetClientUsersAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<ClientUserContainer>(uri, session, cancellationToken);
        }

        public Task<ClientUserContainer> GetClientUserAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<ClientUserContainer>(uri, session, cancellationToken);
        }

        public Task<IEnumerable<DocumentTypeContainer>> GetClientUserDocumentTypesAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<DocumentTypeContainer>(uri, session, cancellationToken);
        }

        public Task<IEnumerable<LocationContainer>> GetClientUserLocationsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<LocationContainer>(uri, session, cancellationToken);
        }

        public Task<IEnumerable<TranscriptionTagContainer>> GetClientTranscriptionTagsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<TranscriptionTagContainer>(uri, session, cancellationToken);
        }

        public Task<IEnumerable<AssociateTypeContainer>> GetClientAssociateTypesAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<AssociateTypeContainer>(uri, session, cancellationToken);
        }

        public Task<IEnumerable<DocumentTypeLocationContainer>> GetClientDocumentTypeLocationsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            // Document type locations and programs both come back as UriKeyValueConstruct entries.
            // Only the container type tells them apart.
            return this.GetFeedAsync<DocumentTypeLocationContainer>(uri, session, cancellationToken);
        }

        public Task<IEnumerable<DocumentTypeProgramContainer>> GetClientDocumentTypeProgramsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<DocumentTypeProgramContainer>(uri, session, cancellationToken);
        }

        public Task<IEnumerable<DocumentTypeGroupContainer>> GetClientDocumentTypeGroupsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<DocumentTypeGroupContainer>(uri, session, cancellationToken);
        }

        public Task<IEnumerable<ClientProblemListCategoryContainer>> GetClientProblemListCategoriesAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            // Client and patient problem list categories share the ProblemListCategory model but
            // are read into separate container types.
            return this.GetFeedAsync<ClientProblemListCategoryContainer>(uri, session, cancellationToken);
        }

        public Task<IEnumerable<PatientProblemListCategoryContainer>> GetClientPatientProblemListCategoriesAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<PatientProblemListCategoryContainer>(uri, session, cancellationToken);
        }

        public Task<PoolSettingsContainer> GetCompanyUserClientPoolDefaults(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<PoolSettingsContainer>(uri, session, cancellationToken);
        }

        public Task<ClientSettingsContainer> GetClientSettingsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<ClientSettingsContainer>(uri, session, cancellationToken);
        }

        public Task<ClientUserSettingsContainer> GetClientUserSettingsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<ClientUserSettingsContainer>(uri, session, cancellationToken);
        }

        /// <summary>
        /// Authenticators are read into ClientUserContainer, the same way GetClientUsersAsync reads
        /// client users.
        /// </summary>
        public Task<IEnumerable<ClientUserContainer>> GetClientUserAuthenticatorsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<ClientUserContainer>(uri, session, cancellationToken);
        }

        public Task<IEnumerable<AssociateContainer>> GetClientUserAssociatesAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<AssociateContainer>(uri, session, cancellationToken);
        }

        public Task<DocumentTypeSettingsContainer> GetDocumentTypeSettingsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<DocumentTypeSettingsContainer>(uri, session, cancellationToken);
        }

        /// <summary>
        /// Reads only the template's entry. GetDictationTemplateContentAsync is the method that
        /// reads a template's text as media.
        /// </summary>
        public Task<DictationTemplateInfoContainer> GetClientDictationTemplateAsync(Uri dictationTemplateURL, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<DictationTemplateInfoContainer>(dictationTemplateURL, session, cancellationToken);
        }

        public Task<DocumentTemplateInfoContainer> GetClientDocumentTemplateAsync(Uri dictationTemplateURL, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<DocumentTemplateInfoContainer>(dictationTemplateURL, session, cancellationToken);
        }

        /// <summary>
        /// Like every entry read here, this returns null instead of throwing when the service
        /// answers 204.
        /// </summary>
        public Task<WorkItemContainer> GetWorkItemAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<WorkItemContainer>(uri, session, cancellationToken);
        }

        /// <summary>
        /// Returns true on any success status and false on 404. Every other failure status still
        /// throws.
        /// </summary>
        public Task<bool> VerifyWorkItemExistsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.VerifyExistsAsync(uri, session, cancellationToken);
        }

        /// <summary>
        /// The work item goes out as the XML content of an Atom entry. The answering entry is read
        /// into a new container, so the caller gets the id and links from the answer rather than
        /// its own object back.
        /// </summary>
        public Task<WorkItemContainer> PostWorkItemAsync(WorkItem workItem, Uri workItemsURL, Session session, CancellationToken cancellationToken)
        {
            return this.PostForEntryAsync<WorkItemContainer, WorkItem>(workItem, workItemsURL, session, cancellationToken);
        }

        /// <summary>
        /// The stream is wrapped in StreamContent and disposed together with the request after the
        /// send, so the caller cannot reuse it afterwards.
        /// </summary>
        public Task UploadTranscriptionAsync(System.IO.Stream stream, MediaTypeHeaderValue mediaType, Uri transcriptionURL, Session session, CancellationToken cancellationToken)
        {
            return this.PutMediaAsync(stream, mediaType, transcriptionURL, session, cancellationToken);
        }

        /// <summary>
        /// Builds one TranscriptionPackage from the work item and the text and posts it as a single
        /// body; PostPackageAsync does the writing.
        /// </summary>
        public Task UploadTranscriptionPackageAsync(WorkItem workItem, string content, MediaTypeHeaderValue contentMediaType, Uri packageURL, Session session, CancellationToken cancellationToken)
        {
            return this.PostPackageAsync(new TranscriptionPackage(workItem, content, contentMediaType), packageURL, session, cancellationToken);
        }

        /// <summary>
        /// Replaces the work item at its own URL. Nothing is read back, so the caller's object is
        /// not refreshed from the answer.
        /// </summary>
        public Task PutWorkItemAsync(WorkItem workItem, Uri workItemURL, Session session, CancellationToken cancellationToken)
        {
            return this.PutEntryAsync(workItem, workItemURL, session, cancellationToken);
        }

        /// <summary>
        /// The checkout is posted as an entry. The work item comes back as the answering entry, or
        /// as null on 204.
        /// </summary>
        public Task<WorkItemContainer> CheckoutWorkItemAsync(Checkout checkout, Uri checkoutURL, Session session, CancellationToken cancellationToken)
        {
            return this.PostForEntryAsync<WorkItemContainer, Checkout>(checkout, checkoutURL, session, cancellationToken);
        }

        /// <summary>
        /// Same feed shape as the transcription pool, but read from the work items link passed in.
        /// </summary>
        public Task<IEnumerable<WorkItemContainer>> GetCompanyUserWorkItems(Uri workItemsURL, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<WorkItemContainer>(workItemsURL, session, cancellationToken);
        }

        public Task<IEnumerable<QAProgramContainer>> GetCompanyQAProgramsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<QAProgramContainer>(uri, session, cancellationToken);
        }

        public Task<QAProgramContainer> GetCompanyQAProgramAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<QAProgramContainer>(uri, session, cancellationToken);
        }

        public Task<IEnumerable<QACategoryContainer>> GetCompanyQACategoriesAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<QACategoryContainer>(uri, session, cancellationToken);
        }

        public Task<IEnumerable<QARatingContainer>> GetCompanyQAProgramRatingsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<QARatingContainer>(uri, session, cancellationToken);
        }

        /// <summary>
        /// Template and transcription texts use the media path: the body comes back as a string
        /// with its media type, or as null on 204.
        /// </summary>
        public Task<StringMediaContent> GetDictationTemplateContentAsync(Uri dictationTemplateURL, Session session, CancellationToken cancellationToken)
        {
            return this.GetStringMediaAsync(dictationTemplateURL, session, cancellationToken);
        }

        public Task<StringMediaContent> GetDocumentTemplateContentAsync(Uri documentTemplateURL, Session session, CancellationToken cancellationToken)
        {
            return this.GetStringMediaAsync(documentTemplateURL, session, cancellationToken);
        }

        public Task<StringMediaContent> GetTranscriptionContentAsync(Uri transcriptionURL, Session session, CancellationToken cancellationToken)
        {
            return this.GetStringMediaAsync(transcriptionURL, session, cancellationToken);
        }

        /// <summary>
        /// Unlike the text downloads, the audio is copied block by block so the delegate can report
        /// progress. Pass null to skip reporting.
        /// </summary>
        public Task<DictationContent> GetDictationFileAsync(Uri dictationURL, ProxyDelegates.ProgressReportDelegate progressReportDelegate, Session session, CancellationToken cancellationToken)
        {
            return this.DownloadDictationAsync(dictationURL, progressReportDelegate, session, cancellationToken);
        }

        /// <summary>
        /// Each search posts a model holding the criteria and reads back a feed of matches. The
        /// appointment, associate, template, transcription and log searches below use the same
        /// shape.
        /// </summary>
        public Task<IEnumerable<PatientContainer>> PostClientPatientsSearchAsync(Patient patient, Uri patientsSearchURL, Session session, CancellationToken cancellationToken)
        {
            return this.PostForFeedAsync<PatientContainer, Patient>(patient, patientsSearchURL, session, cancellationToken);
        }

        public Task<IEnumerable<AppointmentContainer>> PostClientAppointmentSearchAsync(AppointmentSearch appointmentSearch, Uri appointmentsSearchURL, Session session, CancellationToken cancellationToken)
        {
            return this.PostForFeedAsync<AppointmentContainer, AppointmentSearch>(appointmentSearch, appointmentsSearchURL, session, cancellationToken);
        }

        public Task<IEnumerable<AssociateContainer>> PostClientAssociatesSearchAsync(Associate associate, Uri associatesSearchURL, Session session, CancellationToken cancellationToken)
        {
            return this.PostForFeedAsync<AssociateContainer, Associate>(associate, associatesSearchURL, session, cancellationToken);
        }

        public Task<IEnumerable<DocumentTemplateInfoContainer>> PostClientDocumentTemplateSearchAsync(DocumentTemplateInfo documentTemplateInfo, Uri documentTemplateSearchURL, Session session, CancellationToken cancellationToken)
        {
            return this.PostForFeedAsync<DocumentTemplateInfoContainer, DocumentTemplateInfo>(documentTemplateInfo, documentTemplateSearchURL, session, cancellationToken);
        }

        public Task<IEnumerable<DictationTemplateInfoContainer>> PostClientDictationTemplateSearchAsync(DictationTemplateInfo dictationTemplateInfo, Uri dictationTemplateSearchURL, Session session, CancellationToken cancellationToken)
        {
            return this.PostForFeedAsync<DictationTemplateInfoContainer, DictationTemplateInfo>(dictationTemplateInfo, dictationTemplateSearchURL, session, cancellationToken);
        }

        public Task CheckInWorkItemAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            // Giving a checked-out work item back is deleting the checkout (its edit-media link).
            return this.SendAsync(HttpMethod.Delete, uri, session, null, cancellationToken);
        }

        /// <summary>
        /// Deletes the whole work items link in one request, whereas CheckInWorkItemAsync deletes a
        /// single checkout.
        /// </summary>
        public Task CheckInAllWorkItemsAsync(Uri workItemsURL, Session session, CancellationToken cancellationToken)
        {
            return this.SendAsync(HttpMethod.Delete, workItemsURL, session, null, cancellationToken);
        }

        public Task<IEnumerable<TranscriptionContainer>> PostCompanyUserTranscriptionSearchAsync(TranscriptionSearch transcriptionSearch, Uri companyUserTranscriptionSearchURL, Session session, CancellationToken cancellationToken)
        {
            return this.PostForFeedAsync<TranscriptionContainer, TranscriptionSearch>(transcriptionSearch, companyUserTranscriptionSearchURL, session, cancellationToken);
        }

        public Task<IEnumerable<TranscriptionReportEntryContainer>> PostCompanyUserTranscriptionLogSearchAsync(TranscriptionReportSearch transcriptionLogSearch, Uri companyUserTranscriptionLogURL, Session session, CancellationToken cancellationToken)
        {
            return this.PostForFeedAsync<TranscriptionReportEntryContainer, TranscriptionReportSearch>(transcriptionLogSearch, companyUserTranscriptionLogURL, session, cancellationToken);
        }

        /// <summary>
        /// Creating posts the new model and returns the entry from the answer, with that entry's id
        /// and links.
        /// </summary>
        public Task<PatientProblemListCategoryContainer> CreateClientPatientProblemListCategoryAsync(ProblemListCategory patientProblem, Uri patientProblemURL, Session session, CancellationToken cancellationToken)
        {
            return this.PostForEntryAsync<PatientProblemListCategoryContainer, ProblemListCategory>(patientProblem, patientProblemURL, session, cancellationToken);
        }

        public Task<PatientContainer> CreateClientPatientAsync(Patient patient, Uri patientsURL, Session session, CancellationToken cancellationToken)
        {
            return this.PostForEntryAsync<PatientContainer, Patient>(patient, patientsURL, session, cancellationToken);
        }

        public Task<StringMediaContent> GetPatientProblemListCategoryContentAsync(Uri problemListURL, Session session, CancellationToken cancellationToken)
        {
            return this.GetStringMediaAsync(problemListURL, session, cancellationToken);
        }

        /// <summary>
        /// The problem list content is put as raw media in the caller's media type, and the
        /// caller's stream is disposed with the request.
        /// </summary>
        public Task UploadPatientProblemListCategoryContentAsync(System.IO.Stream stream, MediaTypeHeaderValue mediaType, Uri patientProblemContentURL, Session session, CancellationToken cancellationToken)
        {
            return this.PutMediaAsync(stream, mediaType, patientProblemContentURL, session, cancellationToken);
        }

        /// <summary>
        /// Unlike the other uploads, this one reads an entry back. TranscriptionPreviewContainer
        /// keeps the entry's content as text, and its links carry the URLs that later counts and
        /// delete calls take.
        /// </summary>
        public Task<TranscriptionPreviewContainer> PostTranscriptionPreviewAsync(System.IO.Stream stream, MediaTypeHeaderValue mediaType, Uri transcriptionPreviewURL, Session session, CancellationToken cancellationToken)
        {
            // Built here rather than through PutMediaAsync because the method is POST and an entry
            // has to be read from the answer.
            var content = new StreamContent(stream);
            content.Headers.ContentType = mediaType;
            return this.ReadEntryAsync<TranscriptionPreviewContainer>(HttpMethod.Post, transcriptionPreviewURL, session, content, cancellationToken);
        }

        public Task<TranscriptionCountsContainer> GetTranscriptionPreviewCountsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<TranscriptionCountsContainer>(uri, session, cancellationToken);
        }

        /// <summary>
        /// No body is sent; only the answer's status is checked.
        /// </summary>
        public Task DeleteTranscriptionPreviewAsync(Uri transcriptionPreviewURL, Session session, CancellationToken cancellationToken)
        {
            return this.SendAsync(HttpMethod.Delete, transcriptionPreviewURL, session, null, cancellationToken);
        }

        public Task<CDAOptionsContainer> GetCDAOptions(Uri cdaOptionsURL, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<CDAOptionsContainer>(cdaOptionsURL, session, cancellationToken);
        }

        public Task<TranscriptionPreviewContainer> GetTranscriptionPreviewAsync(Uri transcriptionPreviewURL, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<TranscriptionPreviewContainer>(transcriptionPreviewURL, session, cancellationToken);
        }

        public Task<TranscriptionDocumentVersionFormatContainer> GetTranscriptionDocumentVersionFormatAsync(Uri transcriptionDocumentVersionFormatURL, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<TranscriptionDocumentVersionFormatContainer>(transcriptionDocumentVersionFormatURL, session, cancellationToken);
        }

        public Task<TranscriptionContentVersionFormatContainer> GetTranscriptionContentVersionFormatAsync(Uri transcriptionContentVersionFormatURL, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<TranscriptionContentVersionFormatContainer>(transcriptionContentVersionFormatURL, session, cancellationToken);
        }

        public Task<StringMediaContent> GetTranscriptionDocumentVersionFormatFileAsync(Uri transcriptionDocumentVersionFormatFileURL, Session session, CancellationToken cancellationToken)
        {
            return this.GetStringMediaAsync(transcriptionDocumentVersionFormatFileURL, session, cancellationToken);
        }

        public Task<StringMediaContent> GetTranscriptionContentVersionFormatFileAsync(Uri transcriptionContentVersionFormatFileURL, Session session, CancellationToken cancellationToken)
        {
            return this.GetStringMediaAsync(transcriptionContentVersionFormatFileURL, session, cancellationToken);
        }

        public Task<FeedbackCountsContainer> GetCompanyUserQAFeedbackCountsAsync(Uri feedbackCountsURL, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<FeedbackCountsContainer>(feedbackCountsURL, session, cancellationToken);
        }

        public Task<FeedbackCountsContainer> PostCompanyUserQAFeedbackCountsAsync(FeedbackCounts feedbackCounts, Uri feedbackCountsURL, Session session, CancellationToken cancellationToken)
        {
            return this.PostForEntryAsync<FeedbackCountsContainer, FeedbackCounts>(feedbackCounts, feedbackCountsURL, session, cancellationToken);
        }

        /// <summary>
        /// The program lookups pass no session, so they work before any login.
        /// </summary>
        public Task<ProgramContainer> GetProgramAsync(Uri programURL, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<ProgramContainer>(programURL, null, cancellationToken);
        }

        public Task<ProgramContainer> GetProgramAsync(int program, CancellationToken cancellationToken)
        {
            // The number is formatted with the invariant culture and appended to the base. Program
            // 3 gives Programs/3.
            return this.GetEntryAsync<ProgramContainer>(new Uri(this.serviceBaseUri, "Programs/" + program.ToString(CultureInfo.InvariantCulture)), null, cancellationToken);
        }

        public Task<ProgramVersionContainer> GetProgramVersionAsync(Uri programVersionURL, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<ProgramVersionContainer>(programVersionURL, null, cancellationToken);
        }

        public Task<ProgramVersionContainer> GetProgramVersionAsync(int program, string versionNumber, CancellationToken cancellationToken)
        {
            // The version is escaped as a single path segment. Version 2.1 of program 3 gives
            // Programs/3/Versions/2.1, and a slash inside the version becomes %2F instead of
            // starting a new segment.
            return this.GetEntryAsync<ProgramVersionContainer>(new Uri(this.serviceBaseUri, "Programs/" + program.ToString(CultureInfo.InvariantCulture) + "/Versions/" + Uri.EscapeDataString(versionNumber)), null, cancellationToken);
        }

        /// <summary>
        /// The new ticket's entry comes back with its links. AttachmentsURL is set only if the
        /// answer has a related link titled Attachments.
        /// </summary>
        public Task<TicketsContainer> CreateCompanyUserTicketAsync(Ticket ticket, Uri companyUserTicketURL, Session session, CancellationToken cancellationToken)
        {
            return this.PostForEntryAsync<TicketsContainer, Ticket>(ticket, companyUserTicketURL, session, cancellationToken);
        }

        /// <summary>
        /// An attachment's entry and its bytes go in separate calls: this one posts the entry, and
        /// UploadTicketAttachmentAsync puts the bytes.
        /// </summary>
        public Task<TicketAttachmentContainer> CreateTicketAttachmentAsync(TicketAttachment ticketAttachment, Uri ticketAttachmentURL, Session session, CancellationToken cancellationToken)
        {
            return this.PostForEntryAsync<TicketAttachmentContainer, TicketAttachment>(ticketAttachment, ticketAttachmentURL, session, cancellationToken);
        }

        public Task UploadTicketAttachmentAsync(System.IO.Stream stream, MediaTypeHeaderValue mediaType, Uri ticketAttachmentMediaURL, Session session, CancellationToken cancellationToken)
        {
            return this.PutMediaAsync(stream, mediaType, ticketAttachmentMediaURL, session, cancellationToken);
        }

        public Task<IEnumerable<WorkItemLogEntryContainer>> GetWorkItemLogEntries(Uri url, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<WorkItemLogEntryContainer>(url, session, cancellationToken);
        }

        public Task<IEnumerable<AssociateContainer>> GetClientAssociatesAsync(Uri url, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<AssociateContainer>(url, session, cancellationToken);
        }

        public Task<AssociateContainer> GetClientAssociateAsync(Uri url, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<AssociateContainer>(url, session, cancellationToken);
        }

        /// <summary>
        /// The answer is read into HeaderConfigurationContainer, whose ReadContent fills Model
        /// rather than a Content property.
        /// </summary>
        public Task<HeaderConfigurationContainer> GetClientHeaderConfigurationAsync(Uri url, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<HeaderConfigurationContainer>(url, session, cancellationToken);
        }

        public Task<IEnumerable<HeaderConfigurationContainer>> GetClientHeaderConfigurationsAsync(Uri url, Session session, CancellationToken cancellationToken)
        {
            return this.GetFeedAsync<HeaderConfigurationContainer>(url, session, cancellationToken);
        }

        public Task<IEnumerable<HeaderConfigurationContainer>> PostClientHeaderConfigurationSearchAsync(SelectionCriteria criteria, Uri headerConfigurationSearchURL, Session session, CancellationToken cancellationToken)
        {
            return this.PostForFeedAsync<HeaderConfigurationContainer, SelectionCriteria>(criteria, headerConfigurationSearchURL, session, cancellationToken);
        }

        /// <summary>
        /// Each artifact search result is a Row, read into HeaderConfigurationSearchRowContainer.
        /// </summary>
        public Task<IEnumerable<HeaderConfigurationSearchRowContainer>> PostArtifactSearchAsync(Query query, Uri artifactSearchURL, Session session, CancellationToken cancellationToken)
        {
            return this.PostForFeedAsync<HeaderConfigurationSearchRowContainer, Query>(query, artifactSearchURL, session, cancellationToken);
        }

        public Task<PatientContainer> GetPatientAsync(Uri url, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<PatientContainer>(url, session, cancellationToken);
        }

        public Task<PatientVisitContainer> GetPatientVisitAsync(Uri url, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<PatientVisitContainer>(url, session, cancellationToken);
        }

        public Task<PatientOrderContainer> GetPatientOrderAsync(Uri url, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<PatientOrderContainer>(url, session, cancellationToken);
        }

        public Task<ClientAddressConfigurationContainer> GetClientAddressConfigurationAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<ClientAddressConfigurationContainer>(uri, session, cancellationToken);
        }

        /// <summary>
        /// Overwrites the resource at the given link with the model. The answer is not read, so the
        /// caller's object is not refreshed.
        /// </summary>
        public Task PutCompanyUserAsync(CompanyUser companyUser, Uri companyUserURL, Session session, CancellationToken cancellationToken)
        {
            return this.PutEntryAsync(companyUser, companyUserURL, session, cancellationToken);
        }

        public Task<CompanyUserContactInfoContainer> GetCompanyUserContactInfoAsync(Uri contactInfoUrl, Session session, CancellationToken cancellationToken)
        {
            return this.GetEntryAsync<CompanyUserContactInfoContainer>(contactInfoUrl, session, cancellationToken);
        }

        public Task PutCompanyUserContactInfoAsync(CompanyUserContactInfo contactInfo, Uri contactInfoUrl, Session session, CancellationToken cancellationToken)
        {
            return this.PutEntryAsync(contactInfo, contactInfoUrl, session, cancellationToken);
        }

        /// <summary>
        /// The answer body is a bare integer parsed with the invariant culture. A body that is not
        /// an integer throws from int.Parse.
        /// </summary>
        public Task<int> GetCompanyUserEmailVerificationStatusAsync(Uri emailVerificationStatusUrl, Session session, CancellationToken cancellationToken)
        {
            return this.GetStatusAsync(emailVerificationStatusUrl, session, cancellationToken);
        }

        /// <summary>
        /// Posts an empty body to the status link. The answer is not read; only its status is
        /// checked.
        /// </summary>
        public Task SendEmailVerificationAsync(Uri emailVerificationStatusUrl, Session session, CancellationToken cancellationToken)
        {
            return this.SendAsync(HttpMethod.Post, emailVerificationStatusUrl, session, null, cancellationToken);
        }
        #endregion

        #region Requests

        /// <summary>
        /// Both login methods end here. The form goes to Sessions under the base without a key, and
        /// the answer is an Atom entry whose links and content become the Session.
        /// </summary>
        private async Task<Session> PostLoginAsync(string companyCode, string userCode, string password, string newPassword,
                                                   string workstation, string version, string ipAddress, CancellationToken cancellationToken)
        {
            var fields = new Dictionary<string, string>()
            {
                { "companyCode", companyCode }, { "userCode", userCode }, { "password", password },
                { "workstation", workstation }, { "version", version }, { "ipAddress", ipAddress }
            };
            // Only the new-password login sends this field; it is the only difference between the
            // two login forms.
            if (newPassword != null) fields.Add("newPassword", newPassword);

            using (var response = await this.SendForResponseAsync(HttpMethod.Post, new Uri(this.serviceBaseUri, "Sessions"), null,
                                                                   new FormUrlEncodedContent(fields), HttpCompletionOption.ResponseContentRead, cancellationToken))
            {
                // The cast expects an entry; an answer that parses as a feed throws
                // InvalidCastException.
                var entry = (Entry)await ReadAtomAsync(response);
                var session = new Session();
                // Links fill Session's URL properties the same way they fill containers; for
                // example, a related link titled User sets UserURL. Session has no EditMediaURL,
                // so an edit-media link is dropped.
                SetLinks(session, entry);

                XNamespace ns = NAMESPACE_Session;
                var element = entry.Content.Element;
                // Casting a missing element to string gives null, so an answer without a Key
                // leaves Key null.
                session.Key = (string)element.Element(ns + "Key");
                // The bool and int casts have no null case: if IsPasswordExpired or
                // PasswordDaysLeft is missing, the cast throws and the login fails. LastLogin, a
                // nullable cast, simply becomes null when absent.
                session.IsPasswordExpired = (bool)element.Element(ns + "IsPasswordExpired");
                session.PasswordDaysLeft = (int)element.Element(ns + "PasswordDaysLeft");
                session.LastLogin = (DateTime?)element.Element(ns + "LastLogin");
                session.ServerId = (string)element.Element(ns + "ServerId");
                return session;
            }
        }

        /// <summary>
        /// Every plain entry read is a GET with no body, sent through ReadEntryAsync, with or
        /// without a session.
        /// </summary>
        private Task<TContainer> GetEntryAsync<TContainer>(Uri uri, Session session, CancellationToken cancellationToken)
            where TContainer : Container, new()
        {
            return this.ReadEntryAsync<TContainer>(HttpMethod.Get, uri, session, null, cancellationToken);
        }

        private Task<IEnumerable<TContainer>> GetFeedAsync<TContainer>(Uri uri, Session session, CancellationToken cancellationToken)
            where TContainer : Container, new()
        {
            return this.ReadFeedAsync<TContainer>(HttpMethod.Get, uri, session, null, cancellationToken);
        }

        /// <summary>
        /// The post helpers differ from the gets only in method and body. ToEntryContent wraps the
        /// model, and the answer is read as one entry or as a feed.
        /// </summary>
        private Task<TContainer> PostForEntryAsync<TContainer, T>(T model, Uri uri, Session session, CancellationToken cancellationToken)
            where TContainer : Container, new() where T : class
        {
            return this.ReadEntryAsync<TContainer>(HttpMethod.Post, uri, session, ToEntryContent(model), cancellationToken);
        }

        private Task<IEnumerable<TContainer>> PostForFeedAsync<TContainer, T>(T model, Uri uri, Session session, CancellationToken cancellationToken)
            where TContainer : Container, new() where T : class
        {
            return this.ReadFeedAsync<TContainer>(HttpMethod.Post, uri, session, ToEntryContent(model), cancellationToken);
        }

        private Task PutEntryAsync<T>(T model, Uri uri, Session session, CancellationToken cancellationToken) where T : class
        {
            // The answer to a put is discarded once its status has been checked.
            return this.SendAsync(HttpMethod.Put, uri, session, ToEntryContent(model), cancellationToken);
        }

        private Task PutMediaAsync(Stream stream, MediaTypeHeaderValue mediaType, Uri uri, Session session, CancellationToken cancellationToken)
        {
            var content = new StreamContent(stream);
            content.Headers.ContentType = mediaType;
            return this.SendAsync(HttpMethod.Put, uri, session, content, cancellationToken);
        }

        private async Task PostPackageAsync(TranscriptionPackage package, Uri uri, Session session, CancellationToken cancellationToken)
        {
            // The whole package is first written to memory, then sent as a single byte array with
            // a known length.
            using (var stream = new MemoryStream())
            {
                await TranscriptionPackage.WritePackageAsync(stream, package);
                var content = new ByteArrayContent(stream.ToArray());
                // The content type comes from TranscriptionPackage.MediaType, not from the caller.
                content.Headers.ContentType = new MediaTypeHeaderValue(TranscriptionPackage.MediaType);
                await this.SendAsync(HttpMethod.Post, uri, session, content, cancellationToken);
            }
        }

        /// <summary>
        /// A resource that is gone answers 404, which here means false rather than a failure.
        /// </summary>
        private async Task<bool> VerifyExistsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            try
            {
                // Any success status, including 204, counts as present; the body is discarded.
                await this.SendAsync(HttpMethod.Get, uri, session, null, cancellationToken);
                return true;
            }
            catch (HttpRequestException e) when (e.StatusCode == HttpStatusCode.NotFound)
            {
                return false;
            }
        }

        /// <summary>
        /// No content (204) means the document was never written, which the callers take as null.
        /// </summary>
        private async Task<StringMediaContent> GetStringMediaAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            using (var response = await this.SendForResponseAsync(HttpMethod.Get, uri, session, null, HttpCompletionOption.ResponseContentRead, cancellationToken))
            {
                // Checked before reading, so an empty 204 body comes back as null rather than as
                // an empty string.
                if (response.StatusCode == HttpStatusCode.NoContent) return null;
                // MediaType is the bare type from the Content-Type header, without parameters, or
                // null when the header is missing. ReadAsStringAsync decodes the body by that
                // header's charset when one is given.
                return new StringMediaContent()
                {
                    ContentString = await response.Content.ReadAsStringAsync(cancellationToken),
                    MediaType = response.Content.Headers.ContentType?.MediaType
                };
            }
        }

        private async Task<int> GetStatusAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            using (var response = await this.SendForResponseAsync(HttpMethod.Get, uri, session, null, HttpCompletionOption.ResponseContentRead, cancellationToken))
            {
                // Any success status is accepted here, including 204. Its empty body cannot be
                // parsed as an integer, so int.Parse throws.
                return int.Parse(await response.Content.ReadAsStringAsync(cancellationToken), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Reads the audio as it arrives, reporting the bytes read against the content length
        /// after each block.
        /// </summary>
        private async Task<DictationContent> DownloadDictationAsync(Uri uri, ProxyDelegates.ProgressReportDelegate progressReportDelegate,
                                                                    Session session, CancellationToken cancellationToken)
        {
            // ResponseHeadersRead returns as soon as the headers arrive, so the body is copied as
            // it streams in instead of being buffered by the client first.
            using (var response = await this.SendForResponseAsync(HttpMethod.Get, uri, session, null, HttpCompletionOption.ResponseHeadersRead, cancellationToken))
            using (var source = await response.Content.ReadAsStreamAsync(cancellationToken))
            using (var target = new MemoryStream())
            {
                // Without a Content-Length the total is 0, and every report then pairs the bytes
                // read so far with 0.
                int total = (int)(response.Content.Headers.ContentLength ?? 0L);
                // Reads use 81920-byte blocks, but a read may return fewer bytes, so the number of
                // reports depends on how the data arrives. A 200000-byte file read in full blocks
                // reports 81920, 163840 and 200000, each against 200000.
                var buffer = new byte[81920];
                int read;
                while ((read = await source.ReadAsync(buffer, 0, buffer.Length, cancellationToken)) > 0)
                {
                    target.Write(buffer, 0, read);
                    // The first value is the running total read so far, not the size of this
                    // block.
                    if (progressReportDelegate != null) progressReportDelegate((int)target.Length, total);
                }
                // The bytes are copied out of the memory stream before it is disposed.
                return new DictationContent()
                {
                    MediaType = response.Content.Headers.ContentType?.MediaType,
                    ContentBytes = target.ToArray()
                };
            }
        }

        /// <summary>
        /// No content (204) means there is no such entry to give, as a checkout with nothing left.
        /// </summary>
        private async Task<TContainer> ReadEntryAsync<TContainer>(HttpMethod method, Uri uri, Session session, HttpContent content, CancellationToken cancellationToken)
            where TContainer : Container, new()
        {
            using (var response = await this.SendForResponseAsync(method, uri, session, content, HttpCompletionOption.ResponseContentRead, cancellationToken))
            {
                // Checked before parsing, since a 204 has no Atom body. As a result, every method
                // here that returns a single container can return null.
                if (response.StatusCode == HttpStatusCode.NoContent) return null;
                // Cast to Entry; an answer that parses as a feed throws InvalidCastException.
                return ToContainer<TContainer>((Entry)await ReadAtomAsync(response));
            }
        }

        private async Task<IEnumerable<TContainer>> ReadFeedAsync<TContainer>(HttpMethod method, Uri uri, Session session, HttpContent content, CancellationToken cancellationToken)
            where TContainer : Container, new()
        {
            using (var response = await this.SendForResponseAsync(method, uri, session, content, HttpCompletionOption.ResponseContentRead, cancellationToken))
            {
                var feed = (Feed)await ReadAtomAsync(response);
                // ToList builds every container now, so content that cannot be read throws from
                // this call rather than later, when the caller enumerates.
                return feed.Entries.Select(ToContainer<TContainer>).ToList();
            }
        }

        private async Task SendAsync(HttpMethod method, Uri uri, Session session, HttpContent content, CancellationToken cancellationToken)
        {
            // The response is disposed as soon as it arrives. SendForResponseAsync has already
            // thrown on a failure status, so reaching this point means success.
            using (await this.SendForResponseAsync(method, uri, session, content, HttpCompletionOption.ResponseContentRead, cancellationToken))
            {
            }
        }

        private async Task<HttpResponseMessage> SendForResponseAsync(HttpMethod method, Uri uri, Session session, HttpContent content,
                                                                     HttpCompletionOption completionOption, CancellationToken cancellationToken)
        {
            // Disposing the request also disposes its content, so every body handed in is released
            // after the send, including a caller's stream wrapped in StreamContent.
            using (var request = new HttpRequestMessage(method, uri) { Content = content })
            {
                // The key is sent under the scheme SolridexSession. With a null session, no
                // Authorization header is sent. A session whose Key is null still sends the
                // header, carrying only the scheme.
                if (session != null) request.Headers.Authorization = new AuthenticationHeaderValue("SolridexSession", session.Key);

                // The completion option comes from the caller: the dictation download asks for
                // headers only, and every other helper waits for the whole body.
                var response = await this.httpClient.SendAsync(request, completionOption, cancellationToken);
                if (!response.IsSuccessStatusCode)
                {
                    // For example, a GET answered 404 Not Found gives the method, then the uri,
                    // then "was answered 404 Not Found."
                    var message = string.Format(CultureInfo.InvariantCulture, "{0} {1} was answered {2} {3}.", method, uri, (int)response.StatusCode, response.ReasonPhrase);
                    traceSource.TraceEvent(TraceEventType.Warning, 0, message);
                    // The failed response is disposed here because it is never returned to a
                    // caller that could dispose it.
                    response.Dispose();
                    // The status code travels with the exception; VerifyExistsAsync filters on it.
                    throw new HttpRequestException(message, null, response.StatusCode);
                }
                // The caller owns the successful response and must dispose it. Every helper here
                // does so with using.
                return response;
            }
        }

        #endregion

        #region Atom

        private static HttpContent ToEntryContent<T>(T model) where T : class
        {
            // The model's XML becomes the entry's inline content, typed application/xml.
            // ModelXml.Write chooses the serializer from the model's type.
            var content = new AtomHttpContent(new Entry() { Content = new Content() { Type = "application/xml", Element = ModelXml.Write(model) } });
            content.Headers.ContentType = MediaTypeHeaderValue.Parse(ENTRY_MEDIA_TYPE);
            return content;
        }

        private static async Task<Document> ReadAtomAsync(HttpResponseMessage response)
        {
            // The reader is created with Async set, because the Atom serializer reads
            // asynchronously and an XmlReader without that setting rejects async calls.
            using (var stream = await response.Content.ReadAsStreamAsync())
            using (var reader = XmlReader.Create(stream, new XmlReaderSettings() { Async = true }))
            {
                // Returns the base Document; each caller casts it to Entry or Feed.
                return await new AtomXmlSerializer().DeserializeAsync(reader);
            }
        }

        private static TContainer ToContainer<TContainer>(Entry entry) where TContainer : Container, new()
        {
            // The id comes straight from the entry. Links are set next, then the content.
            var container = new TContainer() { Id = entry.Id };
            SetLinks(container, entry);
            // An entry without content leaves the container's content members at their defaults,
            // so a Container<T> keeps a null Content.
            if (entry.Content != null) container.ReadContent(entry.Content);
            return container;
        }

        /// <summary>
        /// A related link titled X fills the target's XURL property, an edit-media link its
        /// EditMediaURL; links the target has no property for are not needed by the callers.
        /// </summary>
        private static void SetLinks(object target, Document document)
        {
            foreach (var link in document.Links)
            {
                // Only two relations count: edit-media maps to EditMedia, and related maps to the
                // link's title. Any other relation, or a related link without a title, is skipped.
                // For example, a related link titled Transcription sets TranscriptionURL.
                var name = (link.Rel == "edit-media") ? "EditMedia" : (link.Rel == "related") ? link.Title : null;
                // The lookup is by exact public property name and is case-sensitive, so a link
                // titled users would not fill UsersURL.
                var property = (name != null) ? target.GetType().GetProperty(name + "URL") : null;
                // Only Uri properties are set, so a property of the same name with another type is
                // left alone. When two links map to one property, the later link wins.
                if (property != null && property.PropertyType == typeof(Uri)) property.SetValue(target, link.Href);
            }
        }

        #endregion
    }
}
