namespace Solridex.InScribe.ServiceProxy
{
    using Containers;
    using Data;
    using Solridex.Atom;
    using Solridex.Model.HeaderConfiguration.Searching;
    using Model.HeaderConfiguration;
    using ShadowSync.Model;
    using System;
    using System.Collections.Generic;
    using System.Net.Http.Headers;
    using System.Security.Principal;
    using System.Threading;
    using System.Threading.Tasks;
    using Content = Solridex.Atom.Content;
    using Task = System.Threading.Tasks.Task;

    /// <summary>
    /// This handle the communication with the InScribe Web Server.
    /// </summary>
    public interface IProxy : IDisposable
    {
        #region Login

        /// <summary>
        /// Performs a login operation.
        /// </summary>
        /// <param name="companyCode">The company code.</param>
        /// <param name="userCode">The user code.</param>
        /// <param name="password">The password.</param>
        /// <param name="workstation">The workstation.</param>
        /// <param name="version">The version of the application.</param>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="workstationParameters">The workstation parameters.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<Session> LoginAsync( string companyCode, string userCode, string password,
                                  string workstation, string version, string ipAddress,
                                  WorkstationParameters workstationParameters, CancellationToken cancellationToken );

        /// <summary>
        /// Performs the login with new password.
        /// </summary>
        /// <param name="companyCode">The company code.</param>
        /// <param name="userCode">The user code.</param>
        /// <param name="password">The password.</param>
        /// <param name="newPassword">The new password.</param>
        /// <param name="workstation">The workstation.</param>
        /// <param name="version">The version.</param>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="workstationParameters">The workstation parameters.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<Session> LoginWithNewPasswordAsync( string companyCode, string userCode, string password, string newPassword,
                                                 string workstation, string version, string ipAddress,
                                                 WorkstationParameters workstationParameters, CancellationToken cancellationToken );

        /// <summary>
        /// Resets the password.
        /// </summary>
        /// <param name="companyCode">The company code.</param>
        /// <param name="userCode">The user code.</param>
        /// <param name="workstation">The workstation.</param>
        /// <param name="resetKey">The reset key.</param>
        /// <param name="version">The version.</param>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task ResetPasswordAsync( string companyCode, string userCode, string workstation, string resetKey, string version,
                                 string ipAddress, CancellationToken cancellationToken );

        /// <summary>
        /// Changes the logged in user's password to the provided value.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session where the user is logged in.</param>
        /// <param name="newPassword">The new password.</param>
        /// <param name="mediaEncoding">The encoding for the media used to post the entry.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task ChangePasswordAsync( Uri uri, Session session, string newPassword, System.Text.Encoding mediaEncoding,
                                  CancellationToken cancellationToken );

        #endregion

        #region Company

        /// <summary>
        /// Asynchronously gets a company's password complexity settings.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<PasswordComplexitySettingsContainer> GetCompanyPasswordComplexitySettingsAsync( Uri uri, Session session,
                                                                                      CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets a company.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<CompanyContainer> GetCompanyAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets a company user by id.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<CompanyUserContainer> GetCompanyUserAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets a company user's settings.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<CompanyUserSettingsContainer> GetCompanyUserSettingsAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the company user's transcription pool.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<WorkItemContainer>> GetCompanyUserTranscriptionPoolAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the pool counts for a company user.
        /// </summary>
        /// <param name="uri">The URL for the request.</param>
        /// <param name="session">The session for the login.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<PoolCountsContainer> GetCompanyUserPoolCountsAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the company client relationship.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<CompanyClientRelationshipContainer> GetCompanyClientRelationshipAsync( Uri uri, Session session,
                                                                                    CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the company support information.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<CompanySupportInformationContainer> GetCompanySupportInformationAsync( Uri uri, Session session,
                                                                                    CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the InScribe support notes in markdown format.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<StringMediaContent> GetCompanySupportInformationInScribeSupportNotesAsync( Uri uri, Session session,
                                                                                        CancellationToken cancellationToken );

        #endregion

        #region Client

        /// <summary>
        /// Asynchronously gets a client list.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<ClientContainer>> GetClientsAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets a client.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<ClientContainer> GetClientAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets a client's labels.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<ClientLabelsContainer> GetClientLabels( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the document types.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<DocumentTypeContainer>> GetDocumentTypesAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the locations.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<LocationContainer>> GetLocationsAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the patient letters.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<PatientLetterContainer>> GetPatientLettersAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the document type patient letters.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<DocumentTypePatientLetterContainer>> GetDocumentTypePatientLettersAsync( Uri uri, Session session,
                                                                                                  CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the client users.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<ClientUserContainer>> GetClientUsersAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the client user.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<ClientUserContainer> GetClientUserAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the client user document types.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<DocumentTypeContainer>> GetClientUserDocumentTypesAsync( Uri uri, Session session,
                                                                                  CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the client user locations.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<LocationContainer>> GetClientUserLocationsAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the client transcription tags.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<TranscriptionTagContainer>> GetClientTranscriptionTagsAsync( Uri uri, Session session,
                                                                                      CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the client associates types.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<AssociateTypeContainer>> GetClientAssociateTypesAsync( Uri uri, Session session,
                                                                                CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the client document type locations.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<DocumentTypeLocationContainer>> GetClientDocumentTypeLocationsAsync( Uri uri, Session session,
                                                                                              CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the client document type programs.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<DocumentTypeProgramContainer>> GetClientDocumentTypeProgramsAsync( Uri uri, Session session,
                                                                                            CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the client document type groups.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<DocumentTypeGroupContainer>> GetClientDocumentTypeGroupsAsync( Uri uri, Session session,
                                                                                        CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the client problem list categories.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<ClientProblemListCategoryContainer>> GetClientProblemListCategoriesAsync( Uri uri, Session session,
                                                                                                    CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the client patients problem list categories.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<PatientProblemListCategoryContainer>> GetClientPatientProblemListCategoriesAsync( Uri uri, Session session,
                                                                                                           CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the company user client pool defaults.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<PoolSettingsContainer> GetCompanyUserClientPoolDefaults( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the client settings.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<ClientSettingsContainer> GetClientSettingsAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the client user settings.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<ClientUserSettingsContainer> GetClientUserSettingsAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the authenticators from a client.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<ClientUserContainer>> GetClientUserAuthenticatorsAsync( Uri uri, Session session,
                                                                                 CancellationToken cancellationToken );

        /// <summary>
        /// Gets the associates from client.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<AssociateContainer>> GetClientUserAssociatesAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the document type settings.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<DocumentTypeSettingsContainer> GetDocumentTypeSettingsAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets a dictation template from client.
        /// </summary>
        /// <param name="dictationTemplateURL">The dictation template URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<DictationTemplateInfoContainer> GetClientDictationTemplateAsync( Uri dictationTemplateURL, Session session, 
                                                                              CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets a document template from client.
        /// </summary>
        /// <param name="dictationTemplateURL">The dictation template URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<DocumentTemplateInfoContainer> GetClientDocumentTemplateAsync( Uri dictationTemplateURL, Session session,
                                                                              CancellationToken cancellationToken );

        #endregion

        #region Transcription

        /// <summary>
        /// Asynchronously gets a work item.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<WorkItemContainer> GetWorkItemAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously verifies Work Item Exists.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<bool> VerifyWorkItemExistsAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously posts a work item.
        /// </summary>
        /// <param name="workItem">The work item.</param>
        /// <param name="workItemsURL">The work items URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<WorkItemContainer> PostWorkItemAsync( WorkItem workItem, Uri workItemsURL, Session session,
                                                   CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously uploads a transcription.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="mediaType">The media type.</param>
        /// <param name="transcriptionURL">The transcription URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task UploadTranscriptionAsync( System.IO.Stream stream, MediaTypeHeaderValue mediaType,
                                       Uri transcriptionURL, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously uploads a transcription Package.
        /// </summary>
        /// <param name="workItem">The work item.</param>
        /// <param name="content">The content.</param>
        /// <param name="contentMediaType">Type of the content media.</param>
        /// <param name="packageURL">The package URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task UploadTranscriptionPackageAsync( WorkItem workItem, string content, MediaTypeHeaderValue contentMediaType,
                                              Uri packageURL, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously puts a work item.
        /// </summary>
        /// <param name="workItem">The work item.</param>
        /// <param name="workItemURL">The work item URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task PutWorkItemAsync( WorkItem workItem, Uri workItemURL, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously checkout a work item.
        /// </summary>
        /// <param name="checkout">The check out data.</param>
        /// <param name="checkoutURL">The checkout URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<WorkItemContainer> CheckoutWorkItemAsync( Checkout checkout, Uri checkoutURL, Session session,
                                                       CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the company users work items.
        /// </summary>
        /// <param name="workItemsURL">The work items URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<WorkItemContainer>> GetCompanyUserWorkItems( Uri workItemsURL, Session session,
                                                                                       CancellationToken cancellationToken );

        #endregion

        #region Qa

        /// <summary>
        /// Asynchronously gets the company QA programs.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<QAProgramContainer>> GetCompanyQAProgramsAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the company QA program.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<QAProgramContainer> GetCompanyQAProgramAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the company QA categories.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<QACategoryContainer>> GetCompanyQACategoriesAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the company QA programs rating.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<QARatingContainer>> GetCompanyQAProgramRatingsAsync( Uri uri, Session session, CancellationToken cancellationToken );

        #endregion

        #region Media content

        /// <summary>
        /// Asynchronously gets a dictation template content.
        /// </summary>
        /// <param name="dictationTemplateURL">The dictation template URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<StringMediaContent> GetDictationTemplateContentAsync( Uri dictationTemplateURL, Session session,
                                                                   CancellationToken cancellationToken );
        /// <summary>
        /// Asynchronously gets a document template content.
        /// </summary>
        /// <param name="documentTemplateURL">The document template URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<StringMediaContent> GetDocumentTemplateContentAsync( Uri documentTemplateURL, Session session,
                                                                   CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets a transcription content.
        /// </summary>
        /// <param name="transcriptionURL">The transcription URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<StringMediaContent> GetTranscriptionContentAsync( Uri transcriptionURL, Session session,
                                                               CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets a dictation file.
        /// </summary>
        /// <param name="dictationURL">The dictation URL.</param>
        /// <param name="progressReportDelegate">optional progress reporting delegate.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<DictationContent> GetDictationFileAsync( Uri dictationURL, ProxyDelegates.ProgressReportDelegate progressReportDelegate,
                                                      Session session, CancellationToken cancellationToken );
        #endregion

        #region Search

        /// <summary>
        /// Asynchronously performs a patients search.
        /// </summary>
        /// <param name="patient">The filter parameters for this search.</param>
        /// <param name="patientsSearchURL">The patients search URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<PatientContainer>> PostClientPatientsSearchAsync( Patient patient, Uri patientsSearchURL,
                                                                           Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously performs a client appointment search.
        /// </summary>
        /// <param name="appointmentSearch">The filter parameters for this search.</param>
        /// <param name="appointmentsSearchURL">The appointments search URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<AppointmentContainer>> PostClientAppointmentSearchAsync( AppointmentSearch appointmentSearch, Uri appointmentsSearchURL,
                                                                                 Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously performs a client associates search.
        /// </summary>
        /// <param name="associate">The filter parameters for this search.</param>
        /// <param name="associatesSearchURL">The associates search URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<AssociateContainer>> PostClientAssociatesSearchAsync( Associate associate, Uri associatesSearchURL,
                                                                                Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously performs a document template search.
        /// </summary>
        /// <param name="documentTemplateInfo">The document template info.</param>
        /// <param name="documentTemplateSearchURL">The document template search URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellationToken.</param>
        Task<IEnumerable<DocumentTemplateInfoContainer>> PostClientDocumentTemplateSearchAsync( DocumentTemplateInfo documentTemplateInfo,
                                                                                                Uri documentTemplateSearchURL, Session session,
                                                                                                CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously performs a dictation template search.
        /// </summary>
        /// <param name="dictationTemplateInfo">The dictation template info.</param>
        /// <param name="dictationTemplateSearchURL">The dictation template search URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<DictationTemplateInfoContainer>> PostClientDictationTemplateSearchAsync( DictationTemplateInfo dictationTemplateInfo,
                                                                                                  Uri dictationTemplateSearchURL, Session session,
                                                                                                  CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously performs to Check In a work item
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task CheckInWorkItemAsync( Uri uri, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously checks in every work item reached through the given work items URL, where
        /// CheckInWorkItemAsync takes the URI of a single work item. Like the other calls here, it
        /// needs the signed-in session and a cancellation token. The returned task carries no
        /// result, so callers learn of success only from the task completing without a fault.
        /// </summary>
        Task CheckInAllWorkItemsAsync( Uri workItemsURL, Session session, CancellationToken cancellationToken );

        #endregion

        #region Reporting

        /// <summary>
        /// Asynchronously performs a Company User transcription search.
        /// </summary>
        /// <param name="transcriptionSearch">The filter parameters for this search.</param>
        /// <param name="companyUserTranscriptionSearchURL">The transcriptions search URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<TranscriptionContainer>> PostCompanyUserTranscriptionSearchAsync( TranscriptionSearch transcriptionSearch,
                                                                                         Uri companyUserTranscriptionSearchURL,
                                                                                         Session session,
                                                                                         CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously performs a Company User transcription log search.
        /// </summary>
        /// <param name="transcriptionLogSearch">The filter parameters for this search.</param>
        /// <param name="companyUserTranscriptionLogURL">The transcriptions log search URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<TranscriptionReportEntryContainer>> PostCompanyUserTranscriptionLogSearchAsync( TranscriptionReportSearch transcriptionLogSearch,
                                                            Uri companyUserTranscriptionLogURL, Session session, CancellationToken cancellationToken );

        #endregion

        #region Miscellaneous

        /// <summary>
        /// Asynchronously creates a patient ProblemListCategory.
        /// </summary>
        /// <param name="patientProblem">The problem.</param>
        /// <param name="patientProblemURL">The patient's problem list category URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<PatientProblemListCategoryContainer> CreateClientPatientProblemListCategoryAsync( ProblemListCategory patientProblem, Uri patientProblemURL,
                                                                          Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously creates a patient.
        /// </summary>
        /// <param name="patient">The patient data to create.</param>
        /// <param name="patientsURL">The patients URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<PatientContainer> CreateClientPatientAsync( Patient patient, Uri patientsURL, Session session,
                                                         CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets a patient problem list category content.
        /// </summary>
        /// <param name="problemListURL">The problem list URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<StringMediaContent> GetPatientProblemListCategoryContentAsync( Uri problemListURL, Session session,
                                                               CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously uploads content of this patient ProblemListCategory.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="mediaType">The media type.</param>
        /// <param name="patientProblemContentURL">The patient problem content URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task UploadPatientProblemListCategoryContentAsync( System.IO.Stream stream, MediaTypeHeaderValue mediaType,
                                          Uri patientProblemContentURL, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously posts a transcription preview.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="mediaType">The media type.</param>
        /// <param name="transcriptionPreviewURL">The transcription preview URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<TranscriptionPreviewContainer> PostTranscriptionPreviewAsync( System.IO.Stream stream, MediaTypeHeaderValue mediaType,
                                                        Uri transcriptionPreviewURL, Session session,
                                                        CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the transcription preview counts.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<TranscriptionCountsContainer> GetTranscriptionPreviewCountsAsync( Uri uri, Session session,
                                                               CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously deletes a transcription preview.
        /// </summary>
        /// <param name="transcriptionPreviewURL">The transcription preview URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task DeleteTranscriptionPreviewAsync( Uri transcriptionPreviewURL, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the CDA options.
        /// </summary>
        /// <param name="cdaOptionsURL">The CDA options URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<CDAOptionsContainer> GetCDAOptions( Uri cdaOptionsURL, Session session, CancellationToken cancellationToken );

        #endregion

        #region Transcription Preview and QA information.

        #region Retrieve

        /// <summary>
        /// Gets the transcription preview.
        /// </summary>
        /// <param name="transcriptionPreviewURL">The transcription preview URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<TranscriptionPreviewContainer> GetTranscriptionPreviewAsync( Uri transcriptionPreviewURL, Session session,
                                                                          CancellationToken cancellationToken );

        /// <summary>
        /// Gets the transcription document version format.
        /// </summary>
        /// <param name="transcriptionDocumentVersionFormatURL">The URL to get the doc. ver. format data.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<TranscriptionDocumentVersionFormatContainer> GetTranscriptionDocumentVersionFormatAsync(
            Uri transcriptionDocumentVersionFormatURL,
            Session session,
            CancellationToken cancellationToken );

        /// <summary>
        /// Gets the transcription content version format.
        /// </summary>
        /// <param name="transcriptionContentVersionFormatURL">The URL to get the content version format data.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<TranscriptionContentVersionFormatContainer> GetTranscriptionContentVersionFormatAsync(
            Uri transcriptionContentVersionFormatURL,
            Session session,
            CancellationToken cancellationToken );

        /// <summary>
        /// Gets the transcription document version format file.
        /// </summary>
        /// <param name="transcriptionDocumentVersionFormatFileURL">The URL to get the doc. ver. format file.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<StringMediaContent> GetTranscriptionDocumentVersionFormatFileAsync(
            Uri transcriptionDocumentVersionFormatFileURL,
            Session session,
            CancellationToken cancellationToken );

        /// <summary>
        /// Gets the transcription content version format file.
        /// </summary>
        /// <param name="transcriptionContentVersionFormatFileURL">The URL to get the content version format file.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<StringMediaContent> GetTranscriptionContentVersionFormatFileAsync( Uri transcriptionContentVersionFormatFileURL, 
                                                                                Session session,
                                                                                CancellationToken cancellationToken );

        /// <summary>
        /// Gets the company user QA feedback counts.
        /// </summary>
        /// <param name="feedbackCountsURL">The feedback counts URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<FeedbackCountsContainer> GetCompanyUserQAFeedbackCountsAsync( Uri feedbackCountsURL, 
                                                                               Session session,
                                                                               CancellationToken cancellationToken );

        /// <summary>
        /// Gets the company user QA feedback counts.
        /// </summary>
        /// <param name="feedbackCounts">The data to send for getting the feedback counts.</param>
        /// <param name="feedbackCountsURL">The feedback counts URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<FeedbackCountsContainer> PostCompanyUserQAFeedbackCountsAsync(FeedbackCounts feedbackCounts, 
                                                                               Uri feedbackCountsURL,
                                                                               Session session,
                                                                               CancellationToken cancellationToken );

        #endregion Retrieve

        #endregion Transcription Preview and QA information.

        #region Program

        /// <summary>
        /// Asynchronously gets a program.
        /// </summary>
        /// <param name="programURL">The program URL.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<ProgramContainer> GetProgramAsync( Uri programURL, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets a program by the Program ID.
        /// </summary>
        /// <param name="program">The Program ID whose program to get.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<ProgramContainer> GetProgramAsync( int program, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets a program version.
        /// </summary>
        /// <param name="programVersionURL">The program version URL.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<ProgramVersionContainer> GetProgramVersionAsync( Uri programVersionURL, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets a program version.
        /// </summary>
        /// <param name="program">The Program ID whose program to get.</param>
        /// <param name="versionNumber">The Version Number.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<ProgramVersionContainer> GetProgramVersionAsync( int program, string versionNumber, CancellationToken cancellationToken );

        #endregion

        #region Ticket

        /// <summary>
        /// Asynchronously creates a ticket.
        /// </summary>
        /// <param name="ticket">The ticket.</param>
        /// <param name="companyUserTicketURL">The URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<TicketsContainer> CreateCompanyUserTicketAsync( Ticket ticket, Uri companyUserTicketURL, Session session,
                                                             CancellationToken cancellationToken );


        /// <summary>
        /// Asynchronously creates a ticket attachment.
        /// </summary>
        /// <param name="ticketAttachment">The attachment.</param>
        /// <param name="ticketAttachmentURL">The URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<TicketAttachmentContainer> CreateTicketAttachmentAsync( TicketAttachment ticketAttachment, Uri ticketAttachmentURL, Session session,
                                                                     CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously uploads this ticket's attachment.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="mediaType">The media type.</param>
        /// <param name="ticketAttachmentMediaURL">The URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task UploadTicketAttachmentAsync( System.IO.Stream stream, MediaTypeHeaderValue mediaType, Uri ticketAttachmentMediaURL,
                                          Session session, CancellationToken cancellationToken );

        #endregion

        #region WorkItemLogEntries

        /// <summary>
        /// Asynchronously gets the WorkItemLogEntries.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<WorkItemLogEntryContainer>> GetWorkItemLogEntries( Uri url, Session session,
                                                                            CancellationToken cancellationToken );

        #endregion

        #region Associate

        /// <summary>
        /// Asynchronously gets the associates.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<AssociateContainer>> GetClientAssociatesAsync( Uri url, Session session,
                                                                                 CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the associate.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<AssociateContainer> GetClientAssociateAsync( Uri url, Session session,
                                                                   CancellationToken cancellationToken );
        #endregion

        #region HeaderConfiguration

        /// <summary>
        /// Asynchronously gets the HeaderConfiguration.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<HeaderConfigurationContainer> GetClientHeaderConfigurationAsync( Uri url, Session session,
                                                                              CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the HeaderConfigurations.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<HeaderConfigurationContainer>> GetClientHeaderConfigurationsAsync( Uri url, Session session,
                                                                                            CancellationToken cancellationToken );
        /// <summary>
        /// Asynchronously gets the HeaderConfigurations based on search criteria.
        /// </summary>
        /// <param name="criteria">The filter criteria.</param>
        /// <param name="headerConfigurationSearchURL">The url for the search.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<HeaderConfigurationContainer>> PostClientHeaderConfigurationSearchAsync( SelectionCriteria criteria,
                                                                                                  Uri headerConfigurationSearchURL, Session session,
                                                                                                  CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the Artifact based on search criteria.
        /// </summary>
        /// <param name="query">The filter criteria.</param>
        /// <param name="artifactSearchURL">The url for the search.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<IEnumerable<HeaderConfigurationSearchRowContainer>> PostArtifactSearchAsync( Query query,
                                                                                          Uri artifactSearchURL, Session session,
                                                                                          CancellationToken cancellationToken );
        #endregion

        #region Patient
        /// <summary>
        /// Gets the patient based on url.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<PatientContainer> GetPatientAsync( Uri url, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the patient visit.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<PatientVisitContainer> GetPatientVisitAsync( Uri url, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Asynchronously gets the patient order.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<PatientOrderContainer> GetPatientOrderAsync( Uri url, Session session, CancellationToken cancellationToken );
        #endregion

        #region ClientAddressConfiguration

        /// <summary>
        /// Gets the Client Address Configuration from client.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A <see cref="ClientAddressConfigurationContainer"/> that contains all information.</returns>
        Task<ClientAddressConfigurationContainer> GetClientAddressConfigurationAsync( Uri uri,
                                                                                      Session session,
                                                                                      CancellationToken cancellationToken );

        #endregion

        #region Email Verification

        /// <summary>
        /// Puts the CompanyUser asynchronous.
        /// </summary>
        /// <param name="companyUser">The company user.</param>
        /// <param name="companyUserURL">The company user URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task PutCompanyUserAsync( CompanyUser companyUser, Uri companyUserURL, Session session, 
                                  CancellationToken cancellationToken );

        /// <summary>
        /// Gets the Company User Contact information Asynchronously.
        /// </summary>
        /// <param name="contactInfoUrl">The Uri.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A <see cref="CompanyUserContactInfoContainer"/> that contains all information.</returns>
        Task<CompanyUserContactInfoContainer> GetCompanyUserContactInfoAsync( Uri contactInfoUrl, Session session,
                                                                              CancellationToken cancellationToken );

        /// <summary>
        /// Puts the Company User Contact information asynchronous.
        /// </summary>
        /// <param name="contactInfo">The Company User Contact information.</param>
        /// <param name="contactInfoUrl">The contact information URL.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task PutCompanyUserContactInfoAsync( CompanyUserContactInfo contactInfo, Uri contactInfoUrl, Session session,
                                             CancellationToken cancellationToken );

        /// <summary>
        /// Gets the Company User Email verification status.
        /// </summary>
        /// <param name="emailVerificationStatusUrl">The Email verification status url.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A <see cref="Int32"/> that shows whether user is verified.</returns>
        Task<int> GetCompanyUserEmailVerificationStatusAsync( Uri emailVerificationStatusUrl, Session session, CancellationToken cancellationToken );

        /// <summary>
        /// Send Verification code.
        /// </summary>
        /// <param name="emailVerificationStatusUrl">The verification status url.</param>
        /// <param name="session">The session.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task SendEmailVerificationAsync( Uri emailVerificationStatusUrl, Session session, CancellationToken cancellationToken );

        #endregion

    }
}
