/*
 * Stands in for the live service in training mode. Programs are read from XML files by
 * LoadProgramsAsync, and lookups then walk the loaded programs in sorted file order through the
 * All and Single helpers, so the first program holding a matching record wins. Session values set
 * by LoginAsync or SetSessionSettings fill in the company and company user answers. Checkouts,
 * uploaded text and previews live in dictionaries owned by this instance, and a checked-out pool
 * item leaves the pool until it is checked in. Lookups made before LoadProgramsAsync find nothing,
 * because the program list starts empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.InScribe.TrainingProxy.ArtifactSearch;
using Solridex.InScribe.TrainingProxy.ArtifactSearch.Visitors;
using Solridex.InScribe.TrainingProxy.Entities;
using Solridex.InScribe.TrainingProxy.Extensions;
using Solridex.Model.HeaderConfiguration;
using Sync = Solridex.ShadowSync.Model;
using HeaderConfigurationContainer = Solridex.InScribe.ServiceProxy.Containers.HeaderConfigurationContainer;

namespace Solridex.InScribe.TrainingProxy
{
    /// <summary>
    /// The service as training mode sees it: every answer comes from the training programs loaded
    /// from the training folder, and what the program sends (checkouts, uploads, previews, new
    /// patients) is kept in memory for the session.
    /// </summary>
    public partial class TrainingProxy
    {
        private const string SOURCE_PATIENT = Sources.Patient;
        private const string SOURCE_PATIENTVISIT = Sources.PatientVisit;
        /// <summary>
        /// Local name the root element must have, together with the training namespace, for a file
        /// to be read as a program.
        /// </summary>
        private const string PROGRAM_ELEMENT = "Program";

        /// <summary>
        /// Fixed ids used when no program supplies the record, and, through ToLocationUri, as the
        /// links handed out in the session and the company user answer.
        /// </summary>
        private static readonly Uri CompanyId = TrainingModelUriFactory.GetId("Company");
        private static readonly Uri CompanyUserSettingsId = TrainingModelUriFactory.GetId("CompanyUserSettings");
        private static readonly Uri PasswordComplexitySettingsId = TrainingModelUriFactory.GetId("PasswordComplexitySettings");
        private static readonly Uri SupportInformationId = TrainingModelUriFactory.GetId("SupportInformation");
        private static readonly Uri ClientsId = TrainingModelUriFactory.GetId("Clients");

        private readonly TraceSource traceSource;
        /// <summary>
        /// Replaced as a whole by LoadProgramsAsync only after every file has been read, so a load
        /// that throws leaves the earlier programs in place. CreateClientPatientAsync does add
        /// patients to the programs in it.
        /// </summary>
        private List<Program> programs = new List<Program>();
        /// <summary>
        /// Folder of each program's file, keyed by the program. GetDictationFileAsync reads its
        /// index directly, so every program in the list needs an entry here.
        /// </summary>
        private Dictionary<Program, string> programDirectories = new Dictionary<Program, string>();
        /// <summary>
        /// Previews by key. GetTranscriptionPreviewCountsAsync looks them up by key, while
        /// GetTranscriptionPreviewAsync and DeleteTranscriptionPreviewAsync match on
        /// TranscriptionPreviewURL instead.
        /// </summary>
        private readonly Dictionary<Uri, TranscriptionPreviewContainer> previewContainer = new Dictionary<Uri, TranscriptionPreviewContainer>();
        /// <summary>
        /// Work items handed out by CheckoutWorkItemAsync, keyed by the pool item's id.
        /// GetPoolItems leaves out every id found here, which is how a checked-out item drops out
        /// of the pool and its count.
        /// </summary>
        private readonly Dictionary<Uri, WorkItemContainer> checkedOutWorkItems = new Dictionary<Uri, WorkItemContainer>();
        /// <summary>
        /// Uploaded text keyed by location and filled by KeepUploadAsync. Reads of a location that
        /// has nothing stored get empty content rather than null.
        /// </summary>
        private readonly Dictionary<Uri, StringMediaContent> uploadedContent = new Dictionary<Uri, StringMediaContent>();
        /// <summary>
        /// Contact details taken from the first program whose company user has them. The value is
        /// set on each load.
        /// </summary>
        private Sync.CompanyUserContactInfo companyUserContactInfo;

        /// <summary>
        /// Session values written by SetSessionSettings and, in part, by LoginAsync. When identity
        /// is set, it is used in place of userURL as the company user's id.
        /// </summary>
        private Uri identity;
        private string userName;
        private int userId;
        private Uri userURL;
        private string companyCode;

        public TrainingProxy()
        {
            // Named after the runtime type, so a subclass traces under its own full name.
            this.traceSource = new TraceSource(this.GetType().FullName);
        }

        #region Programs and session

        /// <summary>
        /// Stores the values as given, without checks. A later LoginAsync overwrites companyCode,
        /// userName and userURL but leaves identity and userId as they were.
        /// </summary>
        public void SetSessionSettings(Uri identity, string userName, int userId, Uri userURL, string companyCode)
        {
            this.identity = identity;
            this.userName = userName;
            this.userId = userId;
            this.userURL = userURL;
            this.companyCode = companyCode;
        }

        /// <summary>
        /// Reads every program file (*.xml holding a Training Program element) in the directory and
        /// below it, and replaces the programs loaded before. A file that is not a program is
        /// passed over.
        /// </summary>
        public async Task LoadProgramsAsync(string directory)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "LoadProgramsAsync: {0}", directory);
            // The Start event written above and the Stop event in finally bracket the load even
            // when it throws.
            try
            {
                var serializer = new TrainingProgramXmlObjectSerializer();
                var loaded = new List<Program>();
                var directories = new Dictionary<Program, string>();
                // All XML files in the tree, sorted by ordinal path so programs load, and win
                // lookups, in the same order on every run. For example, a/b.xml comes before
                // a/c.xml, and under ordinal order "B" comes before "a".
                foreach (var path in Directory.EnumerateFiles(directory, "*.xml", SearchOption.AllDirectories).OrderBy(p => p, StringComparer.Ordinal))
                {
                    // Each file is opened on its own. An unreadable file or a deserialisation
                    // error ends the whole load with an exception and leaves the earlier programs
                    // in place.
                    using (var stream = File.OpenRead(path))
                    using (var xmlReader = XmlReader.Create(stream, new XmlReaderSettings { Async = true }))
                    {
                        // MoveToContent skips leading non-content nodes such as comments and
                        // whitespace to reach the root. A root with another name or namespace
                        // marks a file that is not a program; it is traced as a warning and
                        // skipped.
                        if (xmlReader.MoveToContent() != XmlNodeType.Element || xmlReader.LocalName != PROGRAM_ELEMENT || xmlReader.NamespaceURI != TrainingProgramXmlObjectSerializer.NAMESPACE_Training)
                        {
                            this.traceSource.TraceEvent(TraceEventType.Warning, 0, "{0} is not a training program.", path);
                            continue;
                        }
                        // Deserialisation starts with the reader on the root element, and the call
                        // goes through the IXmlSerializer<Program> interface of the serializer.
                        var program = await ((IXmlSerializer<Program>)serializer).DeserializeAsync(xmlReader);
                        loaded.Add(program);
                        // The folder of the file is kept: for Training/Cardio/program.xml it is
                        // Training/Cardio. Lesson paths are later combined with it.
                        directories[program] = Path.GetDirectoryName(path);
                    }
                }
                // Both collections are swapped in together, so the program list and its folders
                // always come from the same load.
                this.programs = loaded;
                this.programDirectories = directories;
                // First non-null contact info in program order, or null when no program has any.
                // It is replaced on every load, even when the new value is null.
                this.companyUserContactInfo = loaded.Select(p => p.CompanyUser?.ContactInfo?.Content).FirstOrDefault(c => c != null);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Returns the current list itself. A caller holding it sees patients added later to its
        /// programs, but not a reload, which puts a new list in the field.
        /// </summary>
        public IEnumerable<Program> GetPrograms()
        {
            return this.programs;
        }

        /// <summary>
        /// Ids are compared with Uri equality. The result is the first match when several programs
        /// share an id, and null when none has it.
        /// </summary>
        public bool TryGetProgram(Uri id, out Program program)
        {
            program = this.programs.FirstOrDefault(p => p.Id == id);
            return program != null;
        }

        /// <summary>
        /// The program and lesson whose dictation is at the location: a pool item's dictation is
        /// its lesson's file.
        /// </summary>
        public bool TryGetLesson(Uri dictationURL, out Program program, out Lesson lesson)
        {
            // Pairs every lesson with its program, reading a null lesson list as empty, and
            // compares the location form of each lesson id with the URL. Lessons without an id are
            // skipped. CreateWorkItemContainer builds DictationURL the same way, so a work item's
            // dictation link finds its lesson here.
            var found = this.programs.SelectMany(p => (p.Lessons ?? new List<Lesson>()).Select(l => new { Program = p, Lesson = l }))
                .FirstOrDefault(i => i.Lesson.Id != null && i.Lesson.Id.ToLocationUri() == dictationURL);
            // Both out values are null when nothing matches.
            program = found?.Program;
            lesson = found?.Lesson;
            return found != null;
        }

        #endregion

        #region Lookups

        /// <summary>
        /// Flattens one collection from every program in list order, reading a null collection as
        /// empty. The result is lazy, so it reflects the programs as they are when it is
        /// enumerated. The FirstOrDefault lookups below rely on this order to pick the first match.
        /// </summary>
        private IEnumerable<T> All<T>(Func<Program, IEnumerable<T>> select)
        {
            return this.programs.SelectMany(p => select(p) ?? Enumerable.Empty<T>());
        }

        /// <summary>
        /// First non-null value across the programs, for example the company of the first program
        /// that defines one; null when none does.
        /// </summary>
        private T Single<T>(Func<Program, T> select) where T : class
        {
            return this.programs.Select(select).FirstOrDefault(i => i != null);
        }

        private Client GetClient(Func<Client, bool> predicate)
        {
            return this.All(p => p.Clients).FirstOrDefault(predicate);
        }

        private Client GetClientByURL(Uri uri, Func<Client, Uri> link)
        {
            // A null uri matches no client, even one whose link is also null.
            return this.GetClient(c => uri != null && link(c) == uri);
        }

        private IEnumerable<Location> GetLocations(Func<Location, bool> predicate)
        {
            // ToList takes a snapshot at call time, unlike the lazy result of All.
            return this.All(p => p.Locations).Where(predicate).ToList();
        }

        private DocumentType GetDocumentType(Func<DocumentType, bool> predicate)
        {
            return this.All(p => p.DocumentTypes).FirstOrDefault(predicate);
        }

        private Entities.HeaderConfigurationContainer GetHeaderConfiguration(Func<Entities.HeaderConfigurationContainer, bool> predicate)
        {
            return this.All(p => p.HeaderConfigurations).FirstOrDefault(predicate);
        }

        private ClientPatient GetPatient(Func<ClientPatient, bool> predicate)
        {
            return this.All(p => p.Patients).FirstOrDefault(predicate);
        }

        private Author GetAuthor(Func<Author, bool> predicate)
        {
            return this.All(p => p.Authors).FirstOrDefault(predicate);
        }

        private IEnumerable<ClientUserDictationTemplate> GetDictationTemplates(Func<ClientUserDictationTemplate, bool> predicate)
        {
            // Materialised here, like the locations and document templates, so the caller gets a
            // fixed list.
            return this.All(p => p.ClientUserDictationTemplates).Where(predicate).ToList();
        }

        private IEnumerable<ClientUserDocumentTemplate> GetDocumentTemplates(Func<ClientUserDocumentTemplate, bool> predicate)
        {
            return this.All(p => p.ClientUserDocumentTemplates).Where(predicate).ToList();
        }

        // The records of the client that the collection link belongs to, none when no client has it.
        private IEnumerable<T> OfClient<T>(Uri uri, Func<Client, Uri> link, Func<Program, IEnumerable<T>> select, Func<T, Uri> client)
        {
            var owner = this.GetClientByURL(uri, link);
            // Records are matched on the owner's Id, not on the link. For example, a document
            // types link leads to its client, whose Id then selects every DocumentType with that
            // Client value from all programs.
            return (owner == null) ? Enumerable.Empty<T>() : this.All(select).Where(i => client(i) == owner.Id).ToList();
        }

        private static Task<IEnumerable<TContainer>> Many<TEntity, TContainer>(IEnumerable<TEntity> entities, Func<TEntity, TContainer> create)
        {
            // Wraps the factory's conversion in a completed task; nothing here runs
            // asynchronously.
            return Task.FromResult(TrainingModelFactory.Create(entities, create));
        }

        #endregion

        #region Artifact search

        private IEnumerable<Artifact> SearchPatientArtifacts(ArtifactSearchParameters searchParameters)
        {
            // Each patient of the searched client becomes a candidate artifact that carries itself
            // as Patient.
            return this.Match(searchParameters, this.All(p => p.Patients).Where(i => i.Client == searchParameters.Client)
                .Select(i => new Artifact { Id = i.Id, Patient = i }));
        }

        private IEnumerable<Artifact> SearchPatientVisitArtifacts(ArtifactSearchParameters searchParameters)
        {
            // A visit carries the patient it refers to, looked up by id across all programs. That
            // patient is null when no program has it.
            return this.Match(searchParameters, this.All(p => p.PatientVisits).Where(i => i.Client == searchParameters.Client)
                .Select(i => new Artifact { Id = i.Id, Patient = this.GetPatient(p => p.Id == i.Patient), Visit = i }));
        }

        private IEnumerable<Artifact> SearchPatientOrderArtifacts(ArtifactSearchParameters searchParameters)
        {
            // Orders carry the patient they refer to, found across all programs in the same way as
            // for visits.
            return this.Match(searchParameters, this.All(p => p.PatientOrders).Where(i => i.Client == searchParameters.Client)
                .Select(i => new Artifact { Id = i.Id, Patient = this.GetPatient(p => p.Id == i.Patient), Order = i }));
        }

        // An artifact is found when every criterion holds for it.
        private IEnumerable<Artifact> Match(ArtifactSearchParameters searchParameters, IEnumerable<Artifact> artifacts)
        {
            // The visitor is built with the searched client's locations.
            var visitor = new ArtifactFieldValueVisitor(this.GetLocations(l => l.Client == searchParameters.Client));
            // An empty criteria list matches every candidate, because All over no items is true.
            // The result is materialised.
            return artifacts.Where(a => searchParameters.Criteria.All(c => visitor.Matches(a, c))).ToList();
        }

        // Every field given in the query must start the associate's value (case aside).
        private IEnumerable<ClientAssociate> SearchAssociates(Uri client, Sync.Associate associate)
        {
            // Only fields filled in the query become criteria, so a query with none returns every
            // associate of the client that has content. For example, a last name of "smi " is
            // trimmed to "smi", which matches "Smith" but not "Goldsmith".
            var criteria = new List<Tuple<string, Func<Sync.Associate, string>>>
            {
                Tuple.Create<string, Func<Sync.Associate, string>>(associate.Code, a => a.Code),
                Tuple.Create<string, Func<Sync.Associate, string>>(associate.BusinessName, a => a.BusinessName),
                Tuple.Create<string, Func<Sync.Associate, string>>(associate.Specialty, a => a.Specialty),
                Tuple.Create<string, Func<Sync.Associate, string>>(associate.Name?.First, a => a.Name?.First),
                Tuple.Create<string, Func<Sync.Associate, string>>(associate.Name?.Last, a => a.Name?.Last)
            }.Where(c => string.IsNullOrWhiteSpace(c.Item1) == false).ToList();

            return this.All(p => p.Associates)
                .Where(i => i.Client == client && i.Content != null)
                .Where(i => criteria.All(c => (c.Item2(i.Content) ?? "").StartsWith(c.Item1.Trim(), StringComparison.CurrentCultureIgnoreCase)))
                .ToList();
        }

        #endregion

        #region Login

        // Training has no accounts: any user of any company may practise. The session's links
        // point back at the training proxy, which answers them from the programs.
        public Task<Session> LoginAsync(string companyCode, string userCode, string password, string workstation, string version, string ipAddress, WorkstationParameters workstationParameters, CancellationToken cancellationToken)
        {
            // Only a blank user code is refused; the password, workstation and version are not
            // checked.
            if (string.IsNullOrWhiteSpace(userCode))
            {
                throw new UnauthorizedAccessException("A training login needs a user name.");
            }
            // These overwrite the session fields read later: GetCompanyAsync uses the company code
            // when no program defines a company, and GetCompanyUserAsync uses the user name.
            this.companyCode = companyCode;
            this.userName = userCode;
            // The user link is built from the company code and the user code.
            this.userURL = TrainingModelUriFactory.GetCompanyUserId(companyCode, userCode).ToLocationUri();
            return Task.FromResult(new Session
            {
                Key = Guid.NewGuid().ToString("N"),
                UserURL = this.userURL,
                CompanyURL = CompanyId.ToLocationUri(),
                CompanyUserSettingsURL = CompanyUserSettingsId.ToLocationUri(),
                PasswordComplexitySettingsURL = PasswordComplexitySettingsId.ToLocationUri(),
                SupportInformationURL = SupportInformationId.ToLocationUri(),
                LastLogin = DateTime.Now,
                IsPasswordExpired = false,
                PasswordDaysLeft = int.MaxValue,
                ServerId = "Training"
            });
        }

        public Task<Session> LoginWithNewPasswordAsync(string companyCode, string userCode, string password, string newPassword, string workstation, string version, string ipAddress, WorkstationParameters workstationParameters, CancellationToken cancellationToken)
        {
            // The new password is passed where the password goes, and because LoginAsync checks no
            // password, the result is the same as a plain login.
            return this.LoginAsync(companyCode, userCode, newPassword, workstation, version, ipAddress, workstationParameters, cancellationToken);
        }

        public Task ChangePasswordAsync(Uri uri, Session session, string newPassword, Encoding mediaEncoding, CancellationToken cancellationToken)
        {
            // Nothing is stored, so the change has no effect on later logins.
            return Task.CompletedTask;
        }

        #endregion

        #region Company

        public Task<PasswordComplexitySettingsContainer> GetCompanyPasswordComplexitySettingsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            var settings = this.Single(p => p.PasswordComplexitySettings);
            // Falls back to the fixed id and empty settings when no program has any, so the
            // container is never null.
            return Task.FromResult(new PasswordComplexitySettingsContainer { Id = settings?.Id ?? PasswordComplexitySettingsId, Content = settings?.Content ?? new Sync.PasswordComplexitySettings() });
        }

        public Task<CompanyContainer> GetCompanyAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            var company = this.Single(p => p.Company);
            // With no company in the programs, an active company is made up with the code from the
            // last login or SetSessionSettings. That code is null before either has run.
            return Task.FromResult(new CompanyContainer { Id = company?.Id ?? CompanyId, Content = company?.Content ?? new Sync.Company { Code = this.companyCode, IsActive = true } });
        }

        // The program's user lends its name and contact details; who is logged in comes from the
        // session. The user's links are those of what the training proxy answers.
        public Task<CompanyUserContainer> GetCompanyUserAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            var companyUser = this.Single(p => p.CompanyUser)?.Content;
            return Task.FromResult(new CompanyUserContainer
            {
                Id = this.identity ?? this.userURL,
                ClientsURL = ClientsId.ToLocationUri(),
                CheckoutWorkItemsURL = TrainingModelUriFactory.GetId("CheckoutWorkItems").ToLocationUri(),
                WorkItemsURL = TrainingModelUriFactory.GetId("WorkItems").ToLocationUri(),
                IncomingPackagesURL = TrainingModelUriFactory.GetId("IncomingPackages").ToLocationUri(),
                TranscriptionPreviewsURL = TrainingModelUriFactory.GetId("TranscriptionPreviews").ToLocationUri(),
                ContactInfoURL = TrainingModelUriFactory.GetId("ContactInfo").ToLocationUri(),
                SettingsURL = CompanyUserSettingsId.ToLocationUri(),
                TicketsURL = TrainingModelUriFactory.GetId("Tickets").ToLocationUri(),
                TranscriptionsSearchURL = TrainingModelUriFactory.GetId("TranscriptionsSearch").ToLocationUri(),
                TranscriptionPoolURL = TrainingModelUriFactory.GetId("TranscriptionPool").ToLocationUri(),
                PoolCountsURL = TrainingModelUriFactory.GetId("PoolCounts").ToLocationUri(),
                QAFeedbackCountsURL = TrainingModelUriFactory.GetId("QAFeedbackCounts").ToLocationUri(),
                TranscriptionLogURL = TrainingModelUriFactory.GetId("TranscriptionLog").ToLocationUri(),
                PasswordURL = TrainingModelUriFactory.GetId("Password").ToLocationUri(),
                Content = new Sync.CompanyUser
                {
                    UserName = this.userName,
                    UserId = this.userId,
                    Name = companyUser?.Name ?? new Sync.NameConstruct { FullName = this.userName },
                    Email = companyUser?.Email,
                    Phone1 = companyUser?.Phone1,
                    Phone2 = companyUser?.Phone2,
                    PasswordDaysLeft = companyUser?.PasswordDaysLeft
                }
            });
        }

        public Task<CompanyUserSettingsContainer> GetCompanyUserSettingsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            var settings = this.Single(p => p.CompanyUserSettings);
            // Same fallback as the other singletons: the fixed id and empty settings when no
            // program has any.
            return Task.FromResult(new CompanyUserSettingsContainer { Id = settings?.Id ?? CompanyUserSettingsId, Content = settings?.Content ?? new Sync.CompanyUserSettings() });
        }

        public Task<IEnumerable<WorkItemContainer>> GetCompanyUserTranscriptionPoolAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            // The pool leaves out checked-out items, so it shrinks as items are checked out and
            // grows again as they are checked in.
            return Many(this.GetPoolItems(), this.CreateWorkItemContainer);
        }

        public Task<PoolCountsContainer> GetCompanyUserPoolCountsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            // Counted fresh on each call. For example, five pool items with two of them checked
            // out gives a count of 3. LastChecked is the time of the call.
            return Task.FromResult(new PoolCountsContainer { Id = uri, Content = new Sync.PoolCounts { PoolCount = this.GetPoolItems().Count(), LastChecked = DateTimeOffset.Now } });
        }

        public Task<CompanyClientRelationshipContainer> GetCompanyClientRelationshipAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            // The link is matched against each client's relationship link, and the relationship is
            // then found by that client's Id. The factory receives null when either is missing.
            var client = this.GetClientByURL(uri, c => c.CompanyClientRelationshipURL);
            return Task.FromResult(TrainingModelFactory.Create(this.All(p => p.CompanyClientRelationships).FirstOrDefault(r => client != null && r.Client == client.Id)));
        }

        public Task<CompanySupportInformationContainer> GetCompanySupportInformationAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            var information = this.Single(p => p.CompanySupportInformation);
            return Task.FromResult(new CompanySupportInformationContainer
            {
                Id = information?.Id ?? SupportInformationId,
                EditMediaURL = SupportInformationId.ToLocationUri(),
                Content = information?.Content ?? new Sync.CompanySupportInformation()
            });
        }

        public Task<StringMediaContent> GetCompanySupportInformationInScribeSupportNotesAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            // Empty plain text when no program has support information or notes.
            return Task.FromResult(new StringMediaContent { ContentString = this.Single(p => p.CompanySupportInformation)?.InScribeSupportNotes ?? "", MediaType = "text/plain" });
        }

        public Task<FeedbackCountsContainer> GetCompanyUserQAFeedbackCountsAsync(Uri feedbackCountsURL, Session session, CancellationToken cancellationToken)
        {
            // Reports zero feedback on every call, stamped with the time of the call.
            return Task.FromResult(new FeedbackCountsContainer { Id = feedbackCountsURL, Content = new Sync.FeedbackCounts { FeedbackCount = 0, LastChecked = DateTimeOffset.Now } });
        }

        #endregion

        #region Client

        public Task<IEnumerable<ClientContainer>> GetClientsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            // Clients of all programs in load order, whatever the link.
            return Many(this.All(p => p.Clients), TrainingModelFactory.Create);
        }

        public Task<ClientContainer> GetClientAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            // Accepts either the client's Id or its ClientURL. The ClientURL test is skipped for a
            // null uri.
            return Task.FromResult(TrainingModelFactory.Create(this.GetClient(c => c.Id == uri || (uri != null && c.ClientURL == uri))));
        }

        public Task<ClientLabelsContainer> GetClientLabels(Uri uri, Session session, CancellationToken cancellationToken)
        {
            // Labels of the client behind the labels link; when several records exist, the first
            // is used.
            return Task.FromResult(TrainingModelFactory.Create(this.OfClient(uri, c => c.LabelsURL, p => p.ClientLabels, i => i.Client).FirstOrDefault()));
        }

        public Task<IEnumerable<DocumentTypeContainer>> GetDocumentTypesAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return Many(this.OfClient(uri, c => c.DocumentTypesURL, p => p.DocumentTypes, i => i.Client), TrainingModelFactory.Create);
        }

        public Task<IEnumerable<LocationContainer>> GetLocationsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return Many(this.OfClient(uri, c => c.LocationsURL, p => p.Locations, i => i.Client), TrainingModelFactory.Create);
        }

        public Task<IEnumerable<PatientLetterContainer>> GetPatientLettersAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            // Returns an empty list rather than null, whatever the link.
            return Task.FromResult(Enumerable.Empty<PatientLetterContainer>());
        }

        public Task<IEnumerable<DocumentTypePatientLetterContainer>> GetDocumentTypePatientLettersAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult(Enumerable.Empty<DocumentTypePatientLetterContainer>());
        }

        public Task<IEnumerable<ClientUserContainer>> GetClientUsersAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            // Authors serve as the client's users and are chosen by the client behind the users
            // link.
            return Many(this.OfClient(uri, c => c.UsersURL, p => p.Authors, i => i.Client), TrainingModelFactory.Create);
        }

        public Task<ClientUserContainer> GetClientUserAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            // Like GetClientAsync, accepts either the author's Id or its AuthorURL.
            return Task.FromResult(TrainingModelFactory.Create(this.GetAuthor(a => a.Id == uri || (uri != null && a.AuthorURL == uri))));
        }

        // Training authors dictate every document type at every location of their client.
        public Task<IEnumerable<DocumentTypeContainer>> GetClientUserDocumentTypesAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            var author = this.GetAuthor(a => a.Id == uri || (uri != null && a.AuthorURL == uri));
            // The author's client selects the types from all programs; an unknown author gives an
            // empty list.
            return Many(this.All(p => p.DocumentTypes).Where(d => author != null && d.Client == author.Client), TrainingModelFactory.Create);
        }

        public Task<IEnumerable<LocationContainer>> GetClientUserLocationsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            var author = this.GetAuthor(a => a.Id == uri || (uri != null && a.AuthorURL == uri));
            // Same selection as the document types, but for locations; an unknown author gives an
            // empty list.
            return Many(this.GetLocations(l => author != null && l.Client == author.Client), TrainingModelFactory.Create);
        }

        public Task<IEnumerable<TranscriptionTagContainer>> GetClientTranscriptionTagsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return Many(this.OfClient(uri, c => c.TranscriptionTagsURL, p => p.TranscriptionTags, i => i.Client), TrainingModelFactory.Create);
        }

        public Task<IEnumerable<AssociateTypeContainer>> GetClientAssociateTypesAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return Many(this.OfClient(uri, c => c.AssociateTypesURL, p => p.AssociateTypes, i => i.Client), TrainingModelFactory.Create);
        }

        /// <summary>
        /// Answers with an empty list whatever the link, as do the document type programs and
        /// problem list calls below.
        /// </summary>
        public Task<IEnumerable<DocumentTypeLocationContainer>> GetClientDocumentTypeLocationsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult(Enumerable.Empty<DocumentTypeLocationContainer>());
        }

        public Task<IEnumerable<DocumentTypeProgramContainer>> GetClientDocumentTypeProgramsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult(Enumerable.Empty<DocumentTypeProgramContainer>());
        }

        public Task<IEnumerable<DocumentTypeGroupContainer>> GetClientDocumentTypeGroupsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return Many(this.OfClient(uri, c => c.DocumentTypeGroupsURL, p => p.DocumentTypeGroups, i => i.Client), TrainingModelFactory.Create);
        }

        public Task<IEnumerable<ClientProblemListCategoryContainer>> GetClientProblemListCategoriesAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult(Enumerable.Empty<ClientProblemListCategoryContainer>());
        }

        public Task<IEnumerable<PatientProblemListCategoryContainer>> GetClientPatientProblemListCategoriesAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult(Enumerable.Empty<PatientProblemListCategoryContainer>());
        }

        public Task<PoolSettingsContainer> GetCompanyUserClientPoolDefaults(Uri uri, Session session, CancellationToken cancellationToken)
        {
            // Default pool settings, with the requested link as the id.
            return Task.FromResult(new PoolSettingsContainer { Id = uri, Content = new Sync.PoolSettings() });
        }

        public Task<ClientSettingsContainer> GetClientSettingsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult(TrainingModelFactory.Create(this.OfClient(uri, c => c.ClientSettingsURL, p => p.ClientSettings, i => i.Client).FirstOrDefault()));
        }

        public Task<ClientUserSettingsContainer> GetClientUserSettingsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            // Matches a settings record either by its Id or by the location form of its Id, so
            // both the id and its link find it.
            return Task.FromResult(TrainingModelFactory.Create(this.All(p => p.AuthorSettings).FirstOrDefault(s => s.Id == uri || (uri != null && s.Id.ToLocationUri() == uri))));
        }

        public Task<IEnumerable<ClientUserContainer>> GetClientUserAuthenticatorsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult(Enumerable.Empty<ClientUserContainer>());
        }

        public Task<IEnumerable<AssociateContainer>> GetClientUserAssociatesAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult(Enumerable.Empty<AssociateContainer>());
        }

        public Task<DocumentTypeSettingsContainer> GetDocumentTypeSettingsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            // Same two-way match as the author settings: the id or its location form.
            return Task.FromResult(TrainingModelFactory.Create(this.All(p => p.DocumentTypeSettings).FirstOrDefault(s => s.Id == uri || (uri != null && s.Id.ToLocationUri() == uri))));
        }

        public Task<DictationTemplateInfoContainer> GetClientDictationTemplateAsync(Uri dictationTemplateURL, Session session, CancellationToken cancellationToken)
        {
            // Template ids are compared directly with the URL, so only the id, not its location
            // form, finds a template.
            return Task.FromResult(TrainingModelFactory.Create(this.GetDictationTemplates(t => t.Id == dictationTemplateURL).FirstOrDefault()));
        }

        public Task<DocumentTemplateInfoContainer> GetClientDocumentTemplateAsync(Uri dictationTemplateURL, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult(TrainingModelFactory.Create(this.GetDocumentTemplates(t => t.Id == dictationTemplateURL).FirstOrDefault()));
        }

        public Task<IEnumerable<AssociateContainer>> GetClientAssociatesAsync(Uri url, Session session, CancellationToken cancellationToken)
        {
            var client = this.GetClient(c => c.Id == url || (url != null && c.ClientURL == url));
            // Unlike OfClient, the link here is the client's Id or ClientURL rather than a
            // separate associates link.
            return Many(this.All(p => p.Associates).Where(a => client != null && a.Client == client.Id), TrainingModelFactory.Create);
        }

        public Task<AssociateContainer> GetClientAssociateAsync(Uri url, Session session, CancellationToken cancellationToken)
        {
            // Associates are found by Id only, across all programs.
            return Task.FromResult(TrainingModelFactory.Create(this.All(p => p.Associates).FirstOrDefault(a => a.Id == url)));
        }

        public Task<HeaderConfigurationContainer> GetClientHeaderConfigurationAsync(Uri url, Session session, CancellationToken cancellationToken)
        {
            // Same two-way match as the settings lookups: the id or its location form.
            return Task.FromResult(TrainingModelFactory.Create(this.GetHeaderConfiguration(h => h.Id == url || (url != null && h.Id.ToLocationUri() == url))));
        }

        public Task<IEnumerable<HeaderConfigurationContainer>> GetClientHeaderConfigurationsAsync(Uri url, Session session, CancellationToken cancellationToken)
        {
            return Many(this.OfClient(url, c => c.HeaderConfigurationsURL, p => p.HeaderConfigurations, i => i.Client), TrainingModelFactory.Create);
        }

        public Task<ClientAddressConfigurationContainer> GetClientAddressConfigurationAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            // Address configurations and, below, CDA options are found by Id only.
            return Task.FromResult(TrainingModelFactory.Create(this.All(p => p.ClientAddressConfigurations).FirstOrDefault(a => a.Id == uri)));
        }

        public Task<CDAOptionsContainer> GetCDAOptions(Uri cdaOptionsURL, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult(TrainingModelFactory.Create(this.All(p => p.CDAOptions).FirstOrDefault(o => o.Id == cdaOptionsURL)));
        }

        #endregion

        #region Patients

        public Task<PatientContainer> GetPatientAsync(Uri url, Session session, CancellationToken cancellationToken)
        {
            // Found across all programs, including patients added by CreateClientPatientAsync.
            return Task.FromResult(TrainingModelFactory.Create(this.GetPatient(p => p.Id == url)));
        }

        public Task<PatientVisitContainer> GetPatientVisitAsync(Uri url, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult(TrainingModelFactory.Create(this.All(p => p.PatientVisits).FirstOrDefault(v => v.Id == url)));
        }

        public Task<PatientOrderContainer> GetPatientOrderAsync(Uri url, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult(TrainingModelFactory.Create(this.All(p => p.PatientOrders).FirstOrDefault(o => o.Id == url)));
        }

        // A patient added in training joins the first program that holds its client, for the rest
        // of the session.
        public Task<PatientContainer> CreateClientPatientAsync(Sync.Patient patient, Uri patientsURL, Session session, CancellationToken cancellationToken)
        {
            // The patients link identifies the client, and the program chosen is the first one
            // whose client list contains that client.
            var client = this.GetClientByURL(patientsURL, c => c.PatientsURL);
            var program = this.programs.FirstOrDefault(p => client != null && p.Clients != null && p.Clients.Contains(client));
            // The check runs after both lookups, so a null patient and an unknown link raise the
            // same exception, and nothing is added in either case.
            if (patient == null || program == null)
            {
                throw new InvalidOperationException("Unknown patients link.");
            }
            // A new random id for each patient. It is also written into the caller's patient
            // object, which becomes the record's content.
            var id = TrainingModelUriFactory.GetId("Patient", Guid.NewGuid());
            patient.Id = id;
            var clientPatient = new ClientPatient { Id = id, Client = client.Id, Code = patient.Code, Content = patient };
            // The program's patient list is created on first use. The patient then shows up in
            // GetPatient and in patient searches for its client. A later LoadProgramsAsync reads
            // fresh programs, which drops it.
            program.Patients = program.Patients ?? new List<ClientPatient>();
            program.Patients.Add(clientPatient);
            return Task.FromResult(TrainingModelFactory.Create(clientPatient));
        }

        public Task<PatientProblemListCategoryContainer> CreateClientPatientProblemListCategoryAsync(Sync.ProblemListCategory patientProblem, Uri patientProblemURL, Session session, CancellationToken cancellationToken)
        {
            // The category is returned with a new id and edit link but is not kept. Its content
            // link is read from the uploaded content, which stays empty until something is
            // uploaded there.
            var id = TrainingModelUriFactory.GetId("ProblemListCategory", Guid.NewGuid());
            return Task.FromResult(new PatientProblemListCategoryContainer { Id = id, Content = patientProblem, EditMediaURL = id.ToLocationUri() });
        }

        public Task<StringMediaContent> GetPatientProblemListCategoryContentAsync(Uri problemListURL, Session session, CancellationToken cancellationToken)
        {
            // Returns what was uploaded to the link, or empty content when nothing was.
            return Task.FromResult(this.GetUploadedContent(problemListURL));
        }

        #endregion

        #region Work items

        private IEnumerable<Entities.WorkItem> GetPoolItems()
        {
            // Pool items without an id are skipped, and the list is a snapshot taken at call time.
            return this.All(p => p.PoolItems).Where(i => i.Id != null && this.checkedOutWorkItems.ContainsKey(i.Id) == false).ToList();
        }

        // The pool item's lesson file is its dictation; what the program uploads for it goes to
        // its own location.
        private WorkItemContainer CreateWorkItemContainer(Entities.WorkItem item)
        {
            // One location serves as transcription, edit and package link. GetWorkItemAsync and
            // CheckInWorkItemAsync can therefore match the item by either its Id or this link.
            var location = item.Id.ToLocationUri();
            return new WorkItemContainer
            {
                Id = item.Id,
                Content = item.Content,
                ClientURL = this.GetClient(c => item.Content != null && c.Id == item.Content.Client)?.ClientURL,
                DictationURL = item.Lesson.ToLocationUri(),
                TranscriptionURL = location,
                EditMediaURL = location,
                PackageURL = location
            };
        }

        public Task<WorkItemContainer> GetWorkItemAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            // Only checked-out items are found; a pool item that was never checked out gives null.
            return Task.FromResult(this.checkedOutWorkItems.Values.FirstOrDefault(w => w.Id == uri || w.EditMediaURL == uri));
        }

        public Task<IEnumerable<WorkItemContainer>> GetCompanyUserWorkItems(Uri workItemsURL, Session session, CancellationToken cancellationToken)
        {
            // A copy of the checked-out items, so later checkouts do not change the returned list.
            return Task.FromResult<IEnumerable<WorkItemContainer>>(this.checkedOutWorkItems.Values.ToList());
        }

        // Hands out the first pool item that is neither checked out nor already on the
        // workstation; null when the pool is empty.
        public Task<WorkItemContainer> CheckoutWorkItemAsync(Sync.Checkout checkout, Uri checkoutURL, Session session, CancellationToken cancellationToken)
        {
            // A null checkout, or a null list of local items, counts as no local items.
            var local = checkout?.LocalWorkItems ?? new List<Uri>();
            // Pool order follows program and file order. For example, with pool items A, B and C,
            // A checked out and B on the workstation, C is handed out.
            var item = this.GetPoolItems().FirstOrDefault(i => local.Contains(i.Id) == false);
            if (item == null)
            {
                return Task.FromResult<WorkItemContainer>(null);
            }
            var container = this.CreateWorkItemContainer(item);
            // Once recorded here, the item no longer appears in the pool or its count.
            this.checkedOutWorkItems[item.Id] = container;
            return Task.FromResult(container);
        }

        // A work item checked back in returns to the pool.
        public Task CheckInWorkItemAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            // Ids are collected into a list first, because removing entries from the dictionary
            // while enumerating its values would throw. An unknown link removes nothing.
            foreach (var id in this.checkedOutWorkItems.Values.Where(w => w.Id == uri || w.EditMediaURL == uri).Select(w => w.Id).ToList())
            {
                this.checkedOutWorkItems.Remove(id);
            }
            return Task.CompletedTask;
        }

        public Task CheckInAllWorkItemsAsync(Uri workItemsURL, Session session, CancellationToken cancellationToken)
        {
            // All checkouts are dropped at once, which returns every item to the pool.
            this.checkedOutWorkItems.Clear();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Reads the lesson's dictation: FileName in the folder FilePath, relative to the folder of
        /// the program's file.
        /// </summary>
        public async Task<DictationContent> GetDictationFileAsync(Uri dictationURL, ProxyDelegates.ProgressReportDelegate progressReportDelegate, Session session, CancellationToken cancellationToken)
        {
            // A lesson without a file name is treated the same as a missing lesson.
            if (this.TryGetLesson(dictationURL, out var program, out var lesson) == false || lesson.FileName == null)
            {
                throw new FileNotFoundException("No lesson has this dictation.", Convert.ToString(dictationURL));
            }
            // A null FilePath adds nothing. For a program in Training/Cardio, FilePath Audio and
            // FileName one.wav read Training/Cardio/Audio/one.wav. A rooted FilePath replaces the
            // program folder, as Path.Combine does.
            var path = Path.Combine(this.programDirectories[program], lesson.FilePath ?? "", lesson.FileName);
            var bytes = await File.ReadAllBytesAsync(path, cancellationToken);
            // Progress is reported once, as complete, after the whole file has been read.
            progressReportDelegate?.Invoke(bytes.Length, bytes.Length);

            Uri fileType;
            string mediaType;
            // The extension without its dot and in upper case is the key for the file type lookup;
            // for example, .wav becomes WAV.
            var extension = Path.GetExtension(path).TrimStart('.').ToUpperInvariant();
            // If either lookup fails, the generic binary type is used, so a file with an unknown
            // extension still returns its bytes.
            if (DictationFileTypes.TryGetUri(extension, out fileType) == false || DictationFileTypes.TryGetMimeType(fileType, out mediaType) == false)
            {
                mediaType = "application/octet-stream";
            }
            return new DictationContent { ContentBytes = bytes, MediaType = mediaType };
        }

        #endregion

        #region Media content

        private StringMediaContent GetUploadedContent(Uri uri)
        {
            StringMediaContent content;
            // A null link, or a link with nothing stored, yields empty content of the default
            // transcription type, never null.
            if (uri != null && this.uploadedContent.TryGetValue(uri, out content))
            {
                return content;
            }
            return new StringMediaContent { ContentString = "", MediaType = ServiceProxyContentTypesExtensions.GetDefaultTranscriptionMediaType() };
        }

        private async Task KeepUploadAsync(Stream stream, MediaTypeHeaderValue mediaType, Uri uri)
        {
            // Reads as UTF-8 unless a byte order mark says otherwise. The final argument leaves
            // the stream open for the caller.
            using (var reader = new StreamReader(stream, Encoding.UTF8, true, 4096, true))
            {
                // A later upload to the same link replaces the earlier one. A null media type
                // header stores a null media type.
                this.uploadedContent[uri] = new StringMediaContent { ContentString = await reader.ReadToEndAsync(), MediaType = mediaType?.MediaType };
            }
        }

        private StringMediaContent GetTemplateContent(Uri uri)
        {
            // Template content is found by its Id only, and null, not empty content, is returned
            // when nothing matches.
            var content = this.All(p => p.TemplateContentItems).FirstOrDefault(t => t.Id == uri);
            if (content == null)
            {
                return null;
            }
            return new StringMediaContent
            {
                ContentString = content.Content ?? "",
                MediaType = (content.ContentType == null) ? ServiceProxyContentTypesExtensions.GetDefaultTranscriptionMediaType() : content.ContentType.GetTranscriptionMediaType()
            };
        }

        public Task<StringMediaContent> GetDictationTemplateContentAsync(Uri dictationTemplateURL, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult(this.GetTemplateContent(dictationTemplateURL));
        }

        public Task<StringMediaContent> GetDocumentTemplateContentAsync(Uri documentTemplateURL, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult(this.GetTemplateContent(documentTemplateURL));
        }

        public Task<StringMediaContent> GetTranscriptionContentAsync(Uri transcriptionURL, Session session, CancellationToken cancellationToken)
        {
            // Reads back what was uploaded to the transcription link, or empty content.
            return Task.FromResult(this.GetUploadedContent(transcriptionURL));
        }

        #endregion

        #region Previews

        public Task<TranscriptionPreviewContainer> GetTranscriptionPreviewAsync(Uri transcriptionPreviewURL, Session session, CancellationToken cancellationToken)
        {
            // Matched on the preview link, not on the dictionary key; null when no preview has
            // that link.
            return Task.FromResult(this.previewContainer.Values.FirstOrDefault(p => p.TranscriptionPreviewURL == transcriptionPreviewURL));
        }

        // Counts the preview's visible characters (markup and line breaks left out) and its lines.
        public Task<TranscriptionCountsContainer> GetTranscriptionPreviewCountsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            TranscriptionPreviewContainer preview;
            if (uri == null || this.previewContainer.TryGetValue(uri, out preview) == false)
            {
                return Task.FromResult<TranscriptionCountsContainer>(null);
            }
            // Every tag becomes a line break before entities are decoded, so markup splits lines
            // and adds no characters. For example, "<p>Hi &amp; bye</p><p></p>" leaves the single
            // line "Hi & bye": 8 characters and 1 line.
            var text = System.Net.WebUtility.HtmlDecode(Regex.Replace(preview.TranscriptionPreviewContentString ?? "", "<[^>]*>", "\n"));
            var lines = text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
            // Lines are trimmed first, so leading and trailing spaces are not counted, but spaces
            // inside a line are.
            var characters = lines.Sum(l => l.Length);
            return Task.FromResult(new TranscriptionCountsContainer
            {
                Id = uri,
                Content = new Sync.TranscriptionCounts { TotalCharacterCount = characters, StandardCharacterCount = characters, TotalLineCount = lines.Count, StandardLineCount = lines.Count }
            });
        }

        public Task DeleteTranscriptionPreviewAsync(Uri transcriptionPreviewURL, Session session, CancellationToken cancellationToken)
        {
            // Keys are collected first so entries can be removed without changing the dictionary
            // while it is enumerated. Every preview with that link is removed.
            foreach (var key in this.previewContainer.Where(p => p.Value.TranscriptionPreviewURL == transcriptionPreviewURL).Select(p => p.Key).ToList())
            {
                this.previewContainer.Remove(key);
            }
            return Task.CompletedTask;
        }

        public Task<TranscriptionDocumentVersionFormatContainer> GetTranscriptionDocumentVersionFormatAsync(Uri transcriptionDocumentVersionFormatURL, Session session, CancellationToken cancellationToken)
        {
            // No version formats exist here; null is returned for the document format, and
            // likewise for the content format below.
            return Task.FromResult<TranscriptionDocumentVersionFormatContainer>(null);
        }

        public Task<TranscriptionContentVersionFormatContainer> GetTranscriptionContentVersionFormatAsync(Uri transcriptionContentVersionFormatURL, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult<TranscriptionContentVersionFormatContainer>(null);
        }

        public Task<StringMediaContent> GetTranscriptionDocumentVersionFormatFileAsync(Uri transcriptionDocumentVersionFormatFileURL, Session session, CancellationToken cancellationToken)
        {
            // Version format files are read from the uploaded content, or empty content when
            // nothing was uploaded.
            return Task.FromResult(this.GetUploadedContent(transcriptionDocumentVersionFormatFileURL));
        }

        public Task<StringMediaContent> GetTranscriptionContentVersionFormatFileAsync(Uri transcriptionContentVersionFormatFileURL, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult(this.GetUploadedContent(transcriptionContentVersionFormatFileURL));
        }

        #endregion

        #region QA, programs, tickets, history

        public Task<IEnumerable<QAProgramContainer>> GetCompanyQAProgramsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            // The QA calls answer with empty lists or null, whatever the link.
            return Task.FromResult(Enumerable.Empty<QAProgramContainer>());
        }

        public Task<QAProgramContainer> GetCompanyQAProgramAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult<QAProgramContainer>(null);
        }

        public Task<IEnumerable<QACategoryContainer>> GetCompanyQACategoriesAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult(Enumerable.Empty<QACategoryContainer>());
        }

        public Task<IEnumerable<QARatingContainer>> GetCompanyQAProgramRatingsAsync(Uri uri, Session session, CancellationToken cancellationToken)
        {
            return Task.FromResult(Enumerable.Empty<QARatingContainer>());
        }

        // Training offers no software downloads or upgrades.
        public Task<ProgramContainer> GetProgramAsync(Uri programURL, CancellationToken cancellationToken)
        {
            return Task.FromResult<ProgramContainer>(null);
        }

        public Task<ProgramContainer> GetProgramAsync(int program, CancellationToken cancellationToken)
        {
            return Task.FromResult<ProgramContainer>(null);
        }

        public Task<ProgramVersionContainer> GetProgramVersionAsync(Uri programVersionURL, CancellationToken cancellationToken)
        {
            // Never offers or requires an upgrade; the link is used as the id.
            return Task.FromResult(new ProgramVersionContainer { Id = programVersionURL, Content = new Sync.ProgramVersion { IsUpgradeAvailable = false, IsUpgradeRequired = false } });
        }

        public Task<ProgramVersionContainer> GetProgramVersionAsync(int program, string versionNumber, CancellationToken cancellationToken)
        {
            // Uses the requested version number in the answer and sets no id.
            return Task.FromResult(new ProgramVersionContainer { Content = new Sync.ProgramVersion { VersionNumber = versionNumber, IsUpgradeAvailable = false, IsUpgradeRequired = false } });
        }

        public Task<TicketsContainer> CreateCompanyUserTicketAsync(Sync.Ticket ticket, Uri companyUserTicketURL, Session session, CancellationToken cancellationToken)
        {
            // Tickets are not kept: each gets a new id and is returned as sent.
            return Task.FromResult(new TicketsContainer { Id = TrainingModelUriFactory.GetId("Ticket", Guid.NewGuid()), Content = ticket });
        }

        public Task<TicketAttachmentContainer> CreateTicketAttachmentAsync(Sync.TicketAttachment ticketAttachment, Uri ticketAttachmentURL, Session session, CancellationToken cancellationToken)
        {
            var id = TrainingModelUriFactory.GetId("TicketAttachment", Guid.NewGuid());
            // Attachments are not kept either: a new id and its link are returned with the
            // attachment as sent.
            return Task.FromResult(new TicketAttachmentContainer { Id = id, Content = ticketAttachment, EditMediaURL = id.ToLocationUri() });
        }

        public Task<IEnumerable<WorkItemLogEntryContainer>> GetWorkItemLogEntries(Uri url, Session session, CancellationToken cancellationToken)
        {
            // No log entries exist; an empty list is returned whatever the link.
            return Task.FromResult(Enumerable.Empty<WorkItemLogEntryContainer>());
        }

        #endregion

        /// <summary>
        /// Holds nothing that needs releasing; the dictionaries and programs are left to the
        /// garbage collector with the instance.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
