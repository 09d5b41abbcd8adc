/*
 * Answers the IProxy operations from the proxy's own lookup methods instead of calling a remote
 * service, and every result comes back as an already completed task. The search methods first find
 * the client whose stored URL equals the request URL, then filter templates, patients, associates
 * and artifacts by that client's id. Many write, upload-ticket and report calls do nothing and
 * return empty, null or fixed values. The preview call reads an uploaded zip, renders its document
 * into an HTML page and registers the result in previewContainer under its counts URL.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Xsl;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.InScribe.TrainingProxy.ArtifactSearch.Visitors;
using Solridex.InScribe.TrainingProxy.Entities;
using Solridex.InScribe.TrainingProxy.Extensions;
using Solridex.ShadowSync.Model;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Searching;
using CompanyUser = Solridex.ShadowSync.Model.CompanyUser;
using CompanyUserContactInfo = Solridex.ShadowSync.Model.CompanyUserContactInfo;
using HeaderConfigurationContainer = Solridex.InScribe.ServiceProxy.Containers.HeaderConfigurationContainer;
using WorkItem = Solridex.ShadowSync.Model.WorkItem;

namespace Solridex.InScribe.TrainingProxy
{
    public partial class TrainingProxy : IProxy
    {
        #region IProxy implementation
        /// <summary>
        /// Resolves the client by ArtifactSearchURL, turns the query parameters into search
        /// parameters through a visitor, then runs one search for each recognised source and joins
        /// their rows. It throws InvalidOperationException for an unknown client, a null query, no
        /// criteria or no recognised source. The session and cancellation token are not used.
        /// </summary>
        public Task<IEnumerable<HeaderConfigurationSearchRowContainer>> PostArtifactSearchAsync( Query query, Uri artifactSearchURL, Session session, CancellationToken cancellationToken )
        {
            var client = GetClient( i => i.ArtifactSearchURL == artifactSearchURL );
            // The query is checked for null here, before its Sources, Parameters and Columns are
            // read below.
            if (client == null || client.Id == null || query == null)
            {
                throw new InvalidOperationException("Invalid Search Criteria");
            }

            var sources = query.Sources;

            // The visitor gets the client id and gathers SearchParameters and HasCriteria as each
            // parameter's field applies it to that parameter's data.
            var visitor = new ArtifactSearchParametersVisitor(client.Id, traceSource);
            foreach( var parameter in query.Parameters)
            {
                parameter.Field.ApplyVisitor(visitor, parameter.Data);
            }
            // The check is against true, so false, or null if the property is nullable, rejects
            // the query.
            if( visitor.HasCriteria != true)
            {
                throw new InvalidOperationException("No Criteria Specified");                    
            }

            // Set by any of the three recognised source names; other names are skipped without
            // error, so a query naming only unknown sources reaches the throw below.
            var hasSource = false;

            // The client's locations are passed to every factory call below.
            var locations = GetLocations( l => l.Client == client.Id);

            var rows = new List<HeaderConfigurationSearchRowContainer>();
            if( sources.Contains( SOURCE_PATIENT ) )
            {
                hasSource = true;
                var patients = TrainingModelFactory.Create(SearchPatientArtifacts(visitor.SearchParameters), locations, SOURCE_PATIENT, query.Columns, traceSource);
                rows.AddRange(patients);
            }
            if( sources.Contains( SOURCE_PATIENTVISIT ))
            {
                hasSource = true;
                var visits = TrainingModelFactory.Create(SearchPatientVisitArtifacts(visitor.SearchParameters), locations, SOURCE_PATIENTVISIT, query.Columns, traceSource);
                rows.AddRange(visits);
            }
            // This source is matched by the literal "Order", while the other two use the SOURCE_
            // constants.
            if( sources.Contains( "Order" ))
            {
                hasSource = true;
                var orders = TrainingModelFactory.Create(SearchPatientOrderArtifacts(visitor.SearchParameters), locations, "Order", query.Columns, traceSource);
                rows.AddRange(orders);
            }
            if( hasSource != true )
            {
                throw new InvalidOperationException("No Source Specified");
            }
            // Rows keep the order in which the sources were checked. For example, sources {Order,
            // patient} still give patient rows first, then order rows.
            return Task.FromResult<IEnumerable<HeaderConfigurationSearchRowContainer>>(rows);
        }

        public Task<IEnumerable<AppointmentContainer>> PostClientAppointmentSearchAsync( AppointmentSearch appointmentSearch, Uri appointmentsSearchURL, Session session, CancellationToken cancellationToken )
        {
            // Always returns an empty result.
            return Task.FromResult(Enumerable.Empty<AppointmentContainer>());
        }

        /// <summary>
        /// The client is matched on AssociatesSearchURL. A null associate or an unmatched client
        /// throws rather than returning empty.
        /// </summary>
        public Task<IEnumerable<AssociateContainer>> PostClientAssociatesSearchAsync(Associate associate, Uri associatesSearchURL, Session session, CancellationToken cancellationToken)
        {
            var client = GetClient(i => i.AssociatesSearchURL == associatesSearchURL);
            if ( client == null || client.Id == null || associate == null)
            {
                throw new InvalidOperationException("Invalid Search Criteria");
            }

            // TrainingModelFactory.Create is passed as a method group for the second argument,
            // next to the associates found for this client.
            return Task.FromResult( TrainingModelFactory.Create(SearchAssociates(client.Id, associate), TrainingModelFactory.Create));
        }

        /// <summary>
        /// Client, User and ContentType must all be set; otherwise, or when the lookup returns
        /// null, the result is empty. The URL argument is not used.
        /// </summary>
        public Task<IEnumerable<DictationTemplateInfoContainer>> PostClientDictationTemplateSearchAsync(DictationTemplateInfo dictationTemplateInfo, Uri dictationTemplateSearchURL, Session session, CancellationToken cancellationToken)
        {
            if( dictationTemplateInfo != null && dictationTemplateInfo.Client != null && dictationTemplateInfo.User != null && dictationTemplateInfo.ContentType != null)
            {
                var dictationTemplates = GetDictationTemplates( t => t.Client == dictationTemplateInfo.Client && t.User == dictationTemplateInfo.User && t.ContentType == dictationTemplateInfo.ContentType);
                if( dictationTemplates != null)
                {
                    return Task.FromResult(TrainingModelFactory.Create(dictationTemplates, TrainingModelFactory.Create));                    
                }
            }
            return Task.FromResult(Enumerable.Empty<DictationTemplateInfoContainer>());
        }

        /// <summary>
        /// Works like the dictation template search but filters on DocumentType instead of User.
        /// </summary>
        public Task<IEnumerable<DocumentTemplateInfoContainer>> PostClientDocumentTemplateSearchAsync(DocumentTemplateInfo documentTemplateInfo, Uri documentTemplateSearchURL, Session session, CancellationToken cancellationToken)
        {
            if( documentTemplateInfo != null && documentTemplateInfo.Client != null && documentTemplateInfo.DocumentType != null && documentTemplateInfo.ContentType != null)
            {
                var documentTemplates = GetDocumentTemplates( t => t.Client == documentTemplateInfo.Client && t.DocumentType == documentTemplateInfo.DocumentType && t.ContentType == documentTemplateInfo.ContentType);
                if (documentTemplates != null)
                {
                    return Task.FromResult(TrainingModelFactory.Create(documentTemplates, TrainingModelFactory.Create));
                }                
            }
            return Task.FromResult(Enumerable.Empty<DocumentTemplateInfoContainer>());
        }

        /// <summary>
        /// Two lookups: the document type by client and id, then the header configuration whose id
        /// that type references. A null at any step gives an empty result, and at most one
        /// container is returned.
        /// </summary>
        public Task<IEnumerable<HeaderConfigurationContainer>> PostClientHeaderConfigurationSearchAsync(SelectionCriteria criteria, Uri headerConfigurationSearchURL, Session session, CancellationToken cancellationToken)
        {
            if( criteria != null && criteria.Client != null && criteria.DocumentType != null )
            {
                var documentType = GetDocumentType( d => d.Client == criteria.Client && d.Id == criteria.DocumentType );
                if( documentType != null && documentType.HeaderConfiguration != null )
                {
                    var headerConfiguration = GetHeaderConfiguration( h => h.Id == documentType.HeaderConfiguration );
                    if( headerConfiguration != null )
                    {
                        return Task.FromResult((IEnumerable<HeaderConfigurationContainer>)(new List<HeaderConfigurationContainer>() { TrainingModelFactory.Create( headerConfiguration )}));
                    }
                }
            }
            return Task.FromResult(Enumerable.Empty<HeaderConfigurationContainer>());
        }

        /// <summary>
        /// Codes are compared trimmed and case-insensitive in the current culture. For example, a
        /// request code " ab12 " matches a stored "AB12". A null patient, an unknown client or a
        /// null code gives an empty result.
        /// </summary>
        public Task<IEnumerable<PatientContainer>> PostClientPatientsSearchAsync(Patient patient, Uri patientsSearchURL, Session session, CancellationToken cancellationToken)
        {
            var client = GetClient(i => i.PatientsSearchURL == patientsSearchURL);
            if( patient != null && client != null && patient.Code != null)
            {
                var patientContainer = TrainingModelFactory.Create(GetPatient(i => i.Client == client.Id && i.Code != null && String.Equals(i.Code.Trim(), patient.Code.Trim(), StringComparison.CurrentCultureIgnoreCase)));
                // The container is checked for null before it is wrapped in a one-item list.
                if (patientContainer != null)
                {
                    return Task.FromResult((IEnumerable<PatientContainer>)(new List<PatientContainer>(){patientContainer}));
                }
            }
            return Task.FromResult(Enumerable.Empty<PatientContainer>());

        }

        /// <summary>
        /// Delegates to the GET counterpart; the feedbackCounts body is ignored.
        /// </summary>
        public Task<FeedbackCountsContainer> PostCompanyUserQAFeedbackCountsAsync(FeedbackCounts feedbackCounts, Uri feedbackCountsURL, Session session, CancellationToken cancellationToken)
        {
            return GetCompanyUserQAFeedbackCountsAsync(feedbackCountsURL, session, cancellationToken);
        }

        /// <summary>
        /// Always returns an empty result.
        /// </summary>
        public Task<IEnumerable<TranscriptionReportEntryContainer>> PostCompanyUserTranscriptionLogSearchAsync(TranscriptionReportSearch transcriptionLogSearch, Uri companyUserTranscriptionLogURL, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult(Enumerable.Empty<TranscriptionReportEntryContainer>());
        }

        /// <summary>
        /// Always returns an empty result.
        /// </summary>
        public Task<IEnumerable<TranscriptionContainer>> PostCompanyUserTranscriptionSearchAsync(TranscriptionSearch transcriptionSearch, Uri companyUserTranscriptionSearchURL, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult(Enumerable.Empty<TranscriptionContainer>());
        }
        
        /// <summary>
        /// Builds an HTML training note from the zip in the stream, using patient details, the
        /// document body and the author's name. The note is stored with a new id and the container
        /// is returned.
        /// </summary>
        public async Task<TranscriptionPreviewContainer> PostTranscriptionPreviewAsync(Stream stream, 
            MediaTypeHeaderValue mediaType, Uri transcriptionPreviewURL, Session session, CancellationToken cancellationToken)
        {
            var zipFile = new PreviewZipArchive(stream);
             
            // The work item metadata is read first; its Author, ContentType, Patient and
            // AppointmentDate feed the rest of the method.
            var documentData = await zipFile.GetDocumentWorkItem();
            string documentText ="";
            // The author is found by comparing AuthorURL with the work item's Author turned into a
            // location Uri; no match leaves the name empty.
            var author = GetAuthor( a => a.AuthorURL == (documentData.Author).ToLocationUri() );
            string authorName = "";
            if(author != null)
            {
                authorName=author.FullName;
            }
            // CDA documents go through the embedded XSLT; any other content type is taken as a
            // string from the zip.
            if (documentData.ContentType == ContentTypes.CDAUri)
            {
                var documentStream = new MemoryStream();
                await zipFile.GetDocumentAsync(documentStream);
                // Writing leaves the stream positioned at its end, so it is rewound before the
                // XmlReader reads it.
                documentStream.Position = 0;

                using( var stylesheetStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Solridex.InScribe.TrainingProxy.stylesheet.xslt"))
                using (var stylesheetReader = XmlReader.Create(stylesheetStream))
                {
                    var documentTransform = new XslCompiledTransform();
                    documentTransform.Load(stylesheetReader);

                    using (var documentReader = XmlReader.Create(documentStream))
                    {
                        using (var writer = new StringWriter())
                        {
                            // The transform's OutputSettings are used so the output method and
                            // encoding that the stylesheet declares apply to the result.
                            using (var xmlWriter = XmlWriter.Create(writer, documentTransform.OutputSettings))
                            {
                                documentTransform.Transform(documentReader, xmlWriter);
                                // Flushed before reading the StringWriter so that no buffered
                                // output is left out of documentText.
                                xmlWriter.Flush();
                                documentText= writer.ToString();              
                            }
                        }
                    }
                }

            }
            else
            {
                documentText = zipFile.GetDocumentContentString();
            }

            // Header values go through HtmlText, but documentText is inserted unencoded because it
            // is meant as markup in the body. The :d format gives the current culture's short date
            // pattern.
            var previewContent =
                    $@"<!DOCTYPE html><html lang='en' xmlns='http://www.w3.org/1999/xhtml'><head><meta charset='utf-8' /><title></title></head><body>
            <table width='100%' style='border-bottom: 1px solid #000000; border-top: 1px solid #000000;'>
            <tr><td colspan='4' style='text-align: center; border-bottom: 1px solid #000000;'><b>Training Note</b></td></tr>
            <tr><td>Patient Name:</td><td>{HtmlText(documentData.Patient.Name.FullName)}</td><td>Date of Service:</td><td>{documentData.AppointmentDate:d}</td></tr>
            <tr><td>Date of Birth:</td><td>{documentData.Patient.Birthdate:d}</td><td>MRN:</td><td>{HtmlText(documentData.Patient.Code)}</td></tr>
            <tr><td>Gender:</td><td colspan='3'>{HtmlText(documentData.Patient.Gender)}</td></tr>
            </table>
            <p>&nbsp;</p>
            <div style='text-align: justify;'>{documentText}</div>
            <div style='width: 250px; border-bottom: 1px solid #000000'><p>&nbsp;</p></div>
            <div>{HtmlText(authorName)}</div>
            </body></html>";


            // A fresh GUID for each call gives every preview a distinct id, from which the preview
            // and counts URLs are built.
            var previewId = TrainingModelUriFactory.GetTranscriptionPreviewId(System.Guid.NewGuid());

            var contentTypeUri = new Uri("http://atom.vendor.example/TranscriptionPreview/Template");

            var previewItem = new TranscriptionPreviewContainer
            {
                Id = previewId,
                TranscriptionPreviewURL = previewId.ToLocationUri(),
                TranscriptionPreviewContentURL = contentTypeUri,
                TranscriptionPreviewContentString = previewContent,
                TranscriptionPreviewCountsURL = TrainingModelUriFactory.GetTranscriptionPreviewCountsId(previewId).ToLocationUri()
            };

            // The preview is registered in previewContainer under its counts URL after the
            // container is fully built.
            previewContainer.Add(previewItem.TranscriptionPreviewCountsURL, previewItem);
            return previewItem;
        }

        /// <summary>
        /// Convert.ToString turns null into an empty string, and HtmlEncode escapes characters such
        /// as &lt; and &amp;. For example, "A &amp; B" becomes "A &amp;amp; B".
        /// </summary>
        private static string HtmlText(object value)
        {
            return System.Net.WebUtility.HtmlEncode(Convert.ToString(value));
        }

        public Task<WorkItemContainer> PostWorkItemAsync(WorkItem workItem, Uri workItemsURL, Session session, CancellationToken cancellationToken)
        {
            // Always completes with a null container.
            return Task.FromResult((WorkItemContainer)null);
        }

        public Task PutWorkItemAsync(WorkItem workItem, Uri workItemURL, Session session, CancellationToken cancellationToken)
        {
            // Task.FromResult(0) serves as an already completed, non-generic Task; the work item
            // is not stored.
            return Task.FromResult(0);
        }


        /// <summary>
        /// The method is not async, so the exception is thrown by the call itself rather than
        /// through a faulted task.
        /// </summary>
        public Task ResetPasswordAsync(string companyCode, string userCode, string workstation, string resetKey, string version, string ipAddress, CancellationToken cancellationToken)
        {
            throw new InvalidOperationException("Reset Password not supported.");
        }

        public Task UploadPatientProblemListCategoryContentAsync(Stream stream, MediaTypeHeaderValue mediaType, Uri patientProblemContentURL, Session session, CancellationToken cancellationToken)
        {
            // Delegates to KeepUploadAsync with the stream, media type and URL; the session and
            // token are not passed on.
            return KeepUploadAsync(stream, mediaType, patientProblemContentURL);
        }

        public Task UploadTicketAttachmentAsync(Stream stream, MediaTypeHeaderValue mediaType, Uri ticketAttachmentMediaURL, Session session, CancellationToken cancellationToken)
        {
            // Completes at once; the attachment stream is not read.
            return Task.FromResult(0);
        }

        public Task UploadTranscriptionAsync(Stream stream, MediaTypeHeaderValue mediaType, Uri transcriptionURL, Session session, CancellationToken cancellationToken)
        {
            // Same delegation as the problem list upload, keyed by the transcription URL.
            return KeepUploadAsync(stream, mediaType, transcriptionURL);
        }

        public Task UploadTranscriptionPackageAsync(WorkItem workItem, string content, MediaTypeHeaderValue contentMediaType, Uri packageURL, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult(0);
        }

        public Task<bool> VerifyWorkItemExistsAsync( Uri uri, Session session, CancellationToken cancellationToken)
        {
            // Reports every work item URI as existing.
            return Task.FromResult(true);
        }
        public Task PutCompanyUserAsync(CompanyUser companyUser, Uri companyUserURL, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// Returns the proxy's companyUserContactInfo field whatever URL is given; a null field
        /// gives a null result.
        /// </summary>
        public Task<CompanyUserContactInfoContainer> GetCompanyUserContactInfoAsync(Uri contactInfoUrl, Session session, CancellationToken cancellationToken)
        {
            // Copied to a local so that the null check and the conversion see the same reference.
            var contactInfo = companyUserContactInfo;
            if(contactInfo == null)
            {
                return Task.FromResult((CompanyUserContactInfoContainer)null);
            }
            else
            {
                return Task.FromResult(TrainingModelFactory.Create(contactInfo));
            }
        }

        public Task PutCompanyUserContactInfoAsync(CompanyUserContactInfo contactInfo, Uri contactInfoUrl, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult(0);
        }

        public Task<int> GetCompanyUserEmailVerificationStatusAsync(Uri emailVerificationStatusUrl, Session session, CancellationToken cancellationToken)
        {
            // Always reports the fixed status 3, whatever URL is given.
            return Task.FromResult(3);
        }

        public Task SendEmailVerificationAsync(Uri emailVerificationStatusUrl, Session session, CancellationToken cancellationToken)
        {
            // Completes at once and sends nothing.
            return Task.FromResult(0);
        }
        #endregion IProxy implementation
    }
}
