/*
 * Each getter passes GetAsync four things: a trace name, a database lookup, a key (usually the
 * parent record's Id) and a lambda that fetches through the proxy and stores the reply. The lookup
 * runs first; only on a miss does GetAsync need a session, and then it hands the lambda the
 * current proxy and the session's token. A getter's result on a miss is whatever
 * DatabaseSubsystem.Update returns. Initialize must run before any getter, and
 * StartingSessionAsync must store the company user before StartedSessionAsync or the program
 * getter looks it up. ProxyChanged swaps the proxy that later fetches use.
 */
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Session;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Caching
{
    /// <summary>
    /// Reads the service's records through the local database: each getter answers from the
    /// database when it holds the record, else fetches it through the current proxy with the
    /// current session, stores it in the database and returns it. When a session starts, the
    /// signed-in user's record is made sure of, since the other subsystems look it up.
    /// </summary>
    public class CachingSubsystem :
        ISessionSubsystemSink,
        IConnectionSettingsSubsystemSink
    {
        /// <summary>
        /// Shaped like the database's TryGet methods, so single-key lookups pass as method groups.
        /// Lookups that need a second key are wrapped in lambdas that capture it.
        /// </summary>
        private delegate bool TryGetDelegate<T>(Uri key, out T item);

        private readonly TraceSource traceSource;
        /// <summary>
        /// The database, session and proxy fields are set only by Initialize, so a getter called
        /// earlier would dereference null.
        /// </summary>
        private DatabaseSubsystem databaseSubsystem;
        private SessionSubsystem sessionSubsystem;
        /// <summary>
        /// Read at each miss, not captured by the getters, so a fetch that starts after
        /// ProxyChanged uses the new proxy.
        /// </summary>
        private IProxy proxy;

        public CachingSubsystem()
        {
            traceSource = new TraceSource(GetType().FullName);
        }

        public void Initialize(
            ConnectionSettingsSubsystem connectionSettingsSubsystem,
            SessionSubsystem sessionSubsystem,
            DatabaseSubsystem databaseSubsystem)
        {
            this.databaseSubsystem = databaseSubsystem;

            this.sessionSubsystem = sessionSubsystem;
            // Registers for the session callbacks further down, which keep the company user and
            // its clients in the database.
            this.sessionSubsystem.AddListener(this);

            connectionSettingsSubsystem.AddListener(this);
            // Only the proxy current at this point is taken; every later replacement arrives
            // through ProxyChanged.
            this.proxy = connectionSettingsSubsystem.GetProxy();
        }

        #region Getters

        /// <summary>
        /// The id keys the database lookup and the url is where a miss fetches from; both come from
        /// the caller, since no parent record is passed here.
        /// </summary>
        public Task<Client> GetClientAsync(Uri id, Uri url, CancellationToken cancellationToken)
        {
            // In every fetch lambda, token is the session token that GetAsync hands over, while
            // cancellationToken is the getter's own argument, captured for the proxy call.
            return GetAsync<Client>(nameof(GetClientAsync), this.databaseSubsystem.TryGetClient, id,
                async (proxy, token) => this.databaseSubsystem.Update(await proxy.GetClientAsync(url, token, cancellationToken)));
        }

        public Task<IEnumerable<ClientUser>> GetClientUsersAsync(Client client, CancellationToken cancellationToken)
        {
            // Keyed by the client's Id, and stored through Update with the client, so the next
            // call for the same client is answered from the database.
            return GetAsync<IEnumerable<ClientUser>>(nameof(GetClientUsersAsync), this.databaseSubsystem.TryGetClientUsersForClient, client.Id,
                async (proxy, token) => this.databaseSubsystem.Update(client, await proxy.GetClientUsersAsync(client.UsersURL, token, cancellationToken)));
        }

        public Task<IEnumerable<ClientLocation>> GetClientLocationsAsync(Client client, CancellationToken cancellationToken)
        {
            return GetAsync<IEnumerable<ClientLocation>>(nameof(GetClientLocationsAsync), this.databaseSubsystem.TryGetClientLocationsForClient, client.Id,
                async (proxy, token) => this.databaseSubsystem.Update(client, await proxy.GetLocationsAsync(client.LocationsURL, token, cancellationToken)));
        }

        public Task<IEnumerable<ClientDocumentType>> GetClientDocumentTypesAsync(Client client, CancellationToken cancellationToken)
        {
            return GetAsync<IEnumerable<ClientDocumentType>>(nameof(GetClientDocumentTypesAsync), this.databaseSubsystem.TryGetClientDocumentTypesForClient, client.Id,
                async (proxy, token) => this.databaseSubsystem.Update(client, await proxy.GetDocumentTypesAsync(client.DocumentTypesURL, token, cancellationToken)));
        }

        public Task<IEnumerable<ClientDocumentTypeLocation>> GetClientDocumentTypeLocations(Client client, CancellationToken cancellationToken)
        {
            return GetAsync<IEnumerable<ClientDocumentTypeLocation>>(nameof(GetClientDocumentTypeLocations), this.databaseSubsystem.TryGetClientDocumentTypeLocationsForClient, client.Id,
                async (proxy, token) => this.databaseSubsystem.Update(client, await proxy.GetClientDocumentTypeLocationsAsync(client.DocumentTypeLocationsURL, token, cancellationToken)));
        }

        /// <summary>
        /// The programs depend on the signed-in user as well as the client.
        /// </summary>
        public Task<IEnumerable<ClientDocumentTypeProgram>> GetClientDocumentTypePrograms(Client client, CancellationToken cancellationToken)
        {
            // The method is not async, so if the signed-in user is missing, this throws straight
            // to the caller rather than inside the returned task.
            var companyUser = GetCompanyUser();
            // The lambda fixes the company user's Id as the first key, so the two-key lookup fits
            // TryGetDelegate while the client's Id serves as the key.
            return GetAsync<IEnumerable<ClientDocumentTypeProgram>>(nameof(GetClientDocumentTypePrograms),
                (Uri key, out IEnumerable<ClientDocumentTypeProgram> items) => this.databaseSubsystem.TryGetClientDocumentTypeProgramsForCompanyUserAndClient(companyUser.Id, key, out items),
                client.Id,
                async (proxy, token) => this.databaseSubsystem.Update(companyUser, client, await proxy.GetClientDocumentTypeProgramsAsync(client.DocumentTypeQAProgramsURL, token, cancellationToken)));
        }

        /// <summary>
        /// The pool settings of a new transcription of the client for the company user.
        /// </summary>
        public Task<ClientPoolSettings> GetCompanyUserClientPoolSettingsAsync(CompanyUser companyUser, Client client, CancellationToken cancellationToken)
        {
            // Unlike the program getter, the company user here comes from the caller, not from the
            // session.
            return GetAsync<ClientPoolSettings>(nameof(GetCompanyUserClientPoolSettingsAsync),
                (Uri key, out ClientPoolSettings item) => this.databaseSubsystem.TryGetClientPoolSettingsForCompanyUserAndClient(companyUser.Id, key, out item),
                client.Id,
                async (proxy, token) => this.databaseSubsystem.Update(companyUser, client, await proxy.GetCompanyUserClientPoolDefaults(client.PoolDefaultsURL, token, cancellationToken)));
        }

        public Task<IEnumerable<TranscriptionTag>> GetClientTranscriptionTagsAsync(Client client, CancellationToken cancellationToken)
        {
            return GetAsync<IEnumerable<TranscriptionTag>>(nameof(GetClientTranscriptionTagsAsync), this.databaseSubsystem.TryGetTranscriptionTagsForClient, client.Id,
                async (proxy, token) => this.databaseSubsystem.Update(client, await proxy.GetClientTranscriptionTagsAsync(client.TranscriptionTagsURL, token, cancellationToken)));
        }

        public Task<IEnumerable<ClientAssociateType>> GetClientAssociateTypesAsync(Client client, CancellationToken cancellationToken)
        {
            return GetAsync<IEnumerable<ClientAssociateType>>(nameof(GetClientAssociateTypesAsync), this.databaseSubsystem.TryGetClientAssociateTypesForClient, client.Id,
                async (proxy, token) => this.databaseSubsystem.Update(client, await proxy.GetClientAssociateTypesAsync(client.AssociateTypesURL, token, cancellationToken)));
        }

        public Task<ClientSettings> GetClientSettingsAsync(Client client, CancellationToken cancellationToken)
        {
            return GetAsync<ClientSettings>(nameof(GetClientSettingsAsync), this.databaseSubsystem.TryGetClientSettingsForClient, client.Id,
                async (proxy, token) => this.databaseSubsystem.Update(client, await proxy.GetClientSettingsAsync(client.ClientSettingsURL, token, cancellationToken)));
        }

        public Task<ClientLabels> GetClientLabelsAsync(Client client, CancellationToken cancellationToken)
        {
            return GetAsync<ClientLabels>(nameof(GetClientLabelsAsync), this.databaseSubsystem.TryGetClientLabelsForClient, client.Id,
                async (proxy, token) => this.databaseSubsystem.Update(client, await proxy.GetClientLabels(client.LabelsURL, token, cancellationToken)));
        }

        public Task<CompanyClientRelationship> GetCompanyClientRelationshipAsync(Client client, CancellationToken cancellationToken)
        {
            return GetAsync<CompanyClientRelationship>(nameof(GetCompanyClientRelationshipAsync), this.databaseSubsystem.TryGetCompanyClientRelationshipForClient, client.Id,
                async (proxy, token) => this.databaseSubsystem.Update(client, await proxy.GetCompanyClientRelationshipAsync(client.CompanyClientRelationshipURL, token, cancellationToken)));
        }

        /// <summary>
        /// The captions of the client's address fields, which the associate forms show.
        /// </summary>
        public Task<ClientAddressConfiguration> GetClientAddressConfigurationAsync(Client client, CancellationToken cancellationToken)
        {
            return GetAsync<ClientAddressConfiguration>(nameof(GetClientAddressConfigurationAsync), this.databaseSubsystem.TryGetClientAddressConfigurationForClient, client.Id,
                async (proxy, token) => this.databaseSubsystem.Update(client, await proxy.GetClientAddressConfigurationAsync(client.AddressConfigurationURL, token, cancellationToken)));
        }

        /// <summary>
        /// The client's document types in the groups the user belongs to; a client without
        /// groups lets every user have all its document types.
        /// </summary>
        public async Task<IEnumerable<ClientDocumentType>> GetDocumentTypesForClientUserAsync(Client client, ClientUser clientUser, CancellationToken cancellationToken)
        {
            var documentTypes = await GetClientDocumentTypesAsync(client, cancellationToken);
            // A null groups URL means the client has no groups, and every document type is
            // returned unfiltered.
            if (client.DocumentTypeGroupsURL == null)
            {
                return documentTypes;
            }

            // Traced under this method's own name, since there is no public getter for the groups.
            var groups = await GetAsync<IEnumerable<ClientDocumentTypeGroup>>(nameof(GetDocumentTypesForClientUserAsync), this.databaseSubsystem.TryGetClientDocumentTypeGroupsForClient, client.Id,
                async (proxy, token) => this.databaseSubsystem.Update(client, await proxy.GetClientDocumentTypeGroupsAsync(client.DocumentTypeGroupsURL, token, cancellationToken)));
            // Groups with a null Users list are left out. Example: the user is in group A with
            // types 1 and 2 and in group B with types 2 and 3; the result is types 1, 2 and 3,
            // each once, in the client's order, because the filter runs over documentTypes rather
            // than joining the groups.
            var userGroups = groups.Where(i => i.Users != null && i.Users.Contains(clientUser.Id)).ToList();
            return documentTypes.Where(i => userGroups.Any(group => group.DocumentTypes != null && group.DocumentTypes.Contains(i.Id))).ToList();
        }

        public async Task<IEnumerable<ClientPatientLetter>> GetClientDocumentTypePatientLettersAsync(Client client, ClientDocumentType documentType, CancellationToken cancellationToken)
        {
            // The letters cached for this document type are tried first; only on a miss are all of
            // the client's letters read, fetched if need be, and then filtered.
            if (this.databaseSubsystem.TryGetClientPatientLettersForClientDocumentType(documentType.Id, out var letters))
            {
                return letters;
            }

            var clientLetters = await GetAsync<IEnumerable<ClientPatientLetter>>(nameof(GetClientDocumentTypePatientLettersAsync), this.databaseSubsystem.TryGetClientPatientLettersForClient, client.Id,
                async (proxy, token) => this.databaseSubsystem.Update(client, await proxy.GetPatientLettersAsync(client.PatientLettersURL, token, cancellationToken)));
            // Keeps the letters whose DocumentType equals this type's Id; a type with none gives
            // an empty list.
            return clientLetters.Where(i => i.DocumentType == documentType.Id).ToList();
        }

        public Task<Company> GetCompanyAsync(CompanyUser companyUser, CancellationToken cancellationToken)
        {
            // The company is fetched from the session token's CompanyURL, not from a URL on the
            // company user.
            return GetAsync<Company>(nameof(GetCompanyAsync), this.databaseSubsystem.TryGetCompanyForCompanyUser, companyUser.Id,
                async (proxy, token) => this.databaseSubsystem.Update(companyUser, await proxy.GetCompanyAsync(token.CompanyURL, token, cancellationToken)));
        }

        public Task<CompanyUserSettings> GetCompanyUserSettingsAsync(CompanyUser companyUser, CancellationToken cancellationToken)
        {
            return GetAsync<CompanyUserSettings>(nameof(GetCompanyUserSettingsAsync), this.databaseSubsystem.TryGetCompanyUserSettingsForCompanyUser, companyUser.Id,
                async (proxy, token) => this.databaseSubsystem.Update(companyUser, await proxy.GetCompanyUserSettingsAsync(companyUser.SettingsURL, token, cancellationToken)));
        }

        public Task<IEnumerable<CompanyQAProgram>> GetCompanyQAProgramsAsync(Company company, CancellationToken cancellationToken)
        {
            return GetAsync<IEnumerable<CompanyQAProgram>>(nameof(GetCompanyQAProgramsAsync), this.databaseSubsystem.TryGetCompanyQAProgramsForCompany, company.Id,
                async (proxy, token) => this.databaseSubsystem.Update(company, await proxy.GetCompanyQAProgramsAsync(company.QAProgramsURL, token, cancellationToken)));
        }

        public Task<IEnumerable<CompanyQACategory>> GetQAProgramCategoriesAsync(CompanyQAProgram program, CancellationToken cancellationToken)
        {
            return GetAsync<IEnumerable<CompanyQACategory>>(nameof(GetQAProgramCategoriesAsync), this.databaseSubsystem.TryGetCompanyQACategoriesForCompanyQAProgram, program.Id,
                async (proxy, token) => this.databaseSubsystem.Update(program, await proxy.GetCompanyQACategoriesAsync(program.CategoriesURL, token, cancellationToken)));
        }

        public Task<IEnumerable<CompanyQARating>> GetQAProgramRatingsAsync(CompanyQAProgram program, CancellationToken cancellationToken)
        {
            return GetAsync<IEnumerable<CompanyQARating>>(nameof(GetQAProgramRatingsAsync), this.databaseSubsystem.TryGetCompanyQARatingsForCompanyQAProgram, program.Id,
                async (proxy, token) => this.databaseSubsystem.Update(program, await proxy.GetCompanyQAProgramRatingsAsync(program.RatingsURL, token, cancellationToken)));
        }

        public Task<HeaderConfigurationContainer> GetHeaderConfigurationContainerAsync(Uri id, Uri url, CancellationToken cancellationToken)
        {
            return GetAsync<HeaderConfigurationContainer>(nameof(GetHeaderConfigurationContainerAsync), this.databaseSubsystem.TryGetHeaderConfigurationContainer, id,
                async (proxy, token) => this.databaseSubsystem.Update(id, await proxy.GetClientHeaderConfigurationAsync(url, token, cancellationToken)));
        }

        public Task<ClientUserSettings> GetClientUserSettingsAsync(ClientUser clientUser, CancellationToken cancellationToken)
        {
            return GetAsync<ClientUserSettings>(nameof(GetClientUserSettingsAsync), this.databaseSubsystem.TryGetClientUserSettingsForClientUser, clientUser.Id,
                async (proxy, token) => this.databaseSubsystem.Update(clientUser, await proxy.GetClientUserSettingsAsync(clientUser.SettingsURL, token, cancellationToken)));
        }

        public Task<ClientDocumentTypeSettings> GetClientDocumentTypeSettingsAsync(ClientDocumentType documentType, CancellationToken cancellationToken)
        {
            return GetAsync<ClientDocumentTypeSettings>(nameof(GetClientDocumentTypeSettingsAsync), this.databaseSubsystem.TryGetClientDocumentTypeSettingsForClientDocumentType, documentType.Id,
                async (proxy, token) => this.databaseSubsystem.Update(documentType, await proxy.GetDocumentTypeSettingsAsync(documentType.SettingsURL, token, cancellationToken)));
        }

        /// <summary>
        /// The associates of an author the database holds.
        /// </summary>
        public Task<IEnumerable<ClientAssociate>> GetClientUserAssociatesAsync(Uri clientUser, CancellationToken cancellationToken)
        {
            // The author must already be in the database, since its AssociatesURL is needed for
            // the fetch. Otherwise this throws before any task is returned.
            var author = GetClientUser(clientUser);
            return GetAsync<IEnumerable<ClientAssociate>>(nameof(GetClientUserAssociatesAsync), this.databaseSubsystem.TryGetClientAssociatesForClientUser, author.Id,
                async (proxy, token) => this.databaseSubsystem.Update(author, await proxy.GetClientUserAssociatesAsync(author.AssociatesURL, token, cancellationToken)));
        }

        /// <summary>
        /// The users who may sign for an author the database holds.
        /// </summary>
        public Task<IEnumerable<ClientUser>> GetClientUserAuthenticatorsAsync(Uri clientUser, CancellationToken cancellationToken)
        {
            var author = GetClientUser(clientUser);
            return GetAsync<IEnumerable<ClientUser>>(nameof(GetClientUserAuthenticatorsAsync), this.databaseSubsystem.TryGetAuthenticatorsForClientUser, author.Id,
                async (proxy, token) => this.databaseSubsystem.Update(author, await proxy.GetClientUserAuthenticatorsAsync(author.AuthenticatorsURL, token, cancellationToken)));
        }

        /// <summary>
        /// Answers from the database, else fetches and stores; traced under the name of the public
        /// getter that asks.
        /// </summary>
        private async Task<T> GetAsync<T>(string name, TryGetDelegate<T> tryGet, Uri key, Func<IProxy, ServiceProxy.Data.Session, Task<T>> fetchAndStore)
        {
            // The Start event is matched by the Stop event in the finally block, whether the
            // result comes from the database, from a fetch, or from an exception.
            traceSource.TraceEvent(TraceEventType.Start, 0, "{0}: {1}", name, key);
            try
            {
                // A hit returns without touching the session or the proxy, so a cached record can
                // be read even when no session is open.
                if (tryGet(key, out var item))
                {
                    return item;
                }

                traceSource.TraceEvent(TraceEventType.Information, 0, "Fetching {0} for {1}", typeof(T).Name, key);
                // A missing session is an error only on a miss, when a fetch is actually needed.
                var session = this.sessionSubsystem.GetCurrentSession()
                    ?? throw new InvalidOperationException("No session to fetch with.");
                return await fetchAndStore(this.proxy, session.Token);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private CompanyUser GetCompanyUser()
        {
            var session = this.sessionSubsystem.GetCurrentSession();
            // A missing session and a user absent from the database raise the same exception.
            if (session == null || !this.databaseSubsystem.TryGetCompanyUser(session.Identity, out var companyUser))
            {
                throw new InvalidOperationException("The signed-in user is not in the database.");
            }
            return companyUser;
        }

        private ClientUser GetClientUser(Uri clientUser)
        {
            if (!this.databaseSubsystem.TryGetClientUser(clientUser, out var author))
            {
                throw new InvalidOperationException(string.Format("The author {0} is not in the database.", clientUser));
            }
            return author;
        }

        #endregion

        #region ISessionSubsystemSink

        async Task ISessionSubsystemSink.StartingSessionAsync(SessionSubsystem subsystem, Session.Session session)
        {
            // The company user is fetched only when absent, so a stored record is not refreshed at
            // session start. CancellationToken.None means this fetch cannot be cancelled.
            if (!this.databaseSubsystem.TryGetCompanyUser(session.Identity, out _))
            {
                this.databaseSubsystem.Update(await this.proxy.GetCompanyUserAsync(session.Token.UserURL, session.Token, CancellationToken.None));
            }
        }

        /// <summary>
        /// The company user's clients, which the new transcription, the transcription log and the
        /// pool show; read once every subsystem has started the session, as the training proxy
        /// has its programs only then.
        /// </summary>
        async Task ISessionSubsystemSink.StartedSessionAsync(SessionSubsystem subsystem, Session.Session session)
        {
            // Depends on StartingSessionAsync having stored the user for this session's identity;
            // otherwise this throws.
            var companyUser = GetCompanyUser();
            // Unlike the getters, this fetches the clients at every session start and stores them,
            // even when the database already holds some.
            this.databaseSubsystem.Update(companyUser, await this.proxy.GetClientsAsync(companyUser.ClientsURL, session.Token, CancellationToken.None));
        }

        Task ISessionSubsystemSink.CloseSessionAsync(SessionSubsystem subsystem, Session.Session session)
        {
            // Closing a session clears nothing, so records stored during one session answer
            // getters in the next.
            return Task.CompletedTask;
        }

        #endregion

        #region IConnectionSettingsSubsystemSink

        void IConnectionSettingsSubsystemSink.ProxyChanged(IProxy proxy)
        {
            // A fetch already under way keeps the proxy it was handed; only fetches that start
            // after this line use the new one.
            this.proxy = proxy;
        }

        #endregion
    }
}
