/*
 * Keeps the database's in-memory tables behind lookups and updates, and writes them to and reads
 * them from XML. An entity table maps an id to an entity. A relationship table maps one key, or
 * for composite ones a pair of ids, to a list of entity ids. Updates build entities with the
 * Create overloads, store them by id and replace the relationship list for their owner, so a
 * lookup through a relationship succeeds only while every id it lists is still held. Tables are
 * found by reflection on field-name prefixes, which the statistics and the XML code share, and
 * reading matches tables by name, so the order they were written in does not matter.
 */
namespace Solridex.InScribe.Subsystems.Database
{
    using Solridex.InScribe.ServiceProxy.Containers;
    using Solridex.InScribe.Subsystems.Database.Entities;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Xml;

    /// <summary>
    /// The lookups, the updates from the service's containers, and the writing and reading of the
    /// entity and relationship tables.
    /// </summary>
    public partial class DatabaseSubsystem
    {
        #region Lookups

        /// <summary>
        /// Each single-id lookup passes its own name to TryGet for tracing. A null id returns false
        /// with item null.
        /// </summary>
        public bool TryGetCompanyUser(Uri id, out CompanyUser item)
        {
            return TryGet(nameof(TryGetCompanyUser), this.entitiesCompanyUser, id, out item);
        }

        public bool TryGetClient(Uri id, out Client item)
        {
            return TryGet(nameof(TryGetClient), this.entitiesClient, id, out item);
        }

        public bool TryGetClientUserDictationTemplate(Uri id, out ClientUserDictationTemplate item)
        {
            return TryGet(nameof(TryGetClientUserDictationTemplate), this.entitiesClientUserDictationTemplate, id, out item);
        }

        public bool TryGetClientUser(Uri id, out ClientUser item)
        {
            return TryGet(nameof(TryGetClientUser), this.entitiesClientUser, id, out item);
        }

        public bool TryGetClientDocumentType(Uri id, out ClientDocumentType item)
        {
            return TryGet(nameof(TryGetClientDocumentType), this.entitiesClientDocumentType, id, out item);
        }

        public bool TryGetClientLocation(Uri id, out ClientLocation item)
        {
            return TryGet(nameof(TryGetClientLocation), this.entitiesClientLocation, id, out item);
        }

        public bool TryGetClientAssociateType(Uri id, out ClientAssociateType item)
        {
            return TryGet(nameof(TryGetClientAssociateType), this.entitiesClientAssociateType, id, out item);
        }

        public bool TryGetCompanyQAProgram(Uri id, out CompanyQAProgram item)
        {
            return TryGet(nameof(TryGetCompanyQAProgram), this.entitiesCompanyQAProgram, id, out item);
        }

        /// <summary>
        /// Header configurations are held as the service's containers, not as entities built by
        /// Create. They are found under whatever id Update(Uri, HeaderConfigurationContainer) was
        /// given.
        /// </summary>
        public bool TryGetHeaderConfigurationContainer(Uri id, out HeaderConfigurationContainer item)
        {
            return TryGet(nameof(TryGetHeaderConfigurationContainer), this.entitiesHeaderConfigurationContainer, id, out item);
        }

        /// <summary>
        /// One-to-one lookups go through TryGetOne: the relationship must hold the key, every id it
        /// lists must be held, and the first entity is returned.
        /// </summary>
        public bool TryGetCompanyForCompanyUser(Uri companyUser, out Company item)
        {
            return TryGetOne(nameof(TryGetCompanyForCompanyUser), this.relationship_CompanyUser_Company, this.entitiesCompany, companyUser, out item);
        }

        public bool TryGetCompanyPasswordComplexitySettingsForCompany(Uri company, out CompanyPasswordComplexitySettings item)
        {
            return TryGetOne(nameof(TryGetCompanyPasswordComplexitySettingsForCompany), this.relationship_Company_CompanyPasswordComplexitySettings, this.entitiesCompanyPasswordComplexitySettings, company, out item);
        }

        public bool TryGetCompanyUserSettingsForCompanyUser(Uri companyUser, out CompanyUserSettings item)
        {
            return TryGetOne(nameof(TryGetCompanyUserSettingsForCompanyUser), this.relationship_CompanyUser_CompanyUserSettings, this.entitiesCompanyUserSettings, companyUser, out item);
        }

        public bool TryGetClientSettingsForClient(Uri client, out ClientSettings item)
        {
            return TryGetOne(nameof(TryGetClientSettingsForClient), this.relationship_Client_ClientSettings, this.entitiesClientSettings, client, out item);
        }

        public bool TryGetClientLabelsForClient(Uri client, out ClientLabels item)
        {
            return TryGetOne(nameof(TryGetClientLabelsForClient), this.relationship_Client_ClientLabels, this.entitiesClientLabels, client, out item);
        }

        public bool TryGetCompanyClientRelationshipForClient(Uri client, out CompanyClientRelationship item)
        {
            return TryGetOne(nameof(TryGetCompanyClientRelationshipForClient), this.relationship_Client_CompanyClientRelationship, this.entitiesCompanyClientRelationship, client, out item);
        }

        public bool TryGetClientAddressConfigurationForClient(Uri client, out ClientAddressConfiguration item)
        {
            return TryGetOne(nameof(TryGetClientAddressConfigurationForClient), this.relationship_Client_ClientAddressConfiguration, this.entitiesClientAddressConfiguration, client, out item);
        }

        public bool TryGetClientUserSettingsForClientUser(Uri clientUser, out ClientUserSettings item)
        {
            return TryGetOne(nameof(TryGetClientUserSettingsForClientUser), this.relationship_ClientUser_ClientUserSettings, this.entitiesClientUserSettings, clientUser, out item);
        }

        public bool TryGetClientDocumentTypeSettingsForClientDocumentType(Uri documentType, out ClientDocumentTypeSettings item)
        {
            return TryGetOne(nameof(TryGetClientDocumentTypeSettingsForClientDocumentType), this.relationship_ClientDocumentType_ClientDocumentTypeSettings, this.entitiesClientDocumentTypeSettings, documentType, out item);
        }

        /// <summary>
        /// One-to-many lookups return entities in the order their ids were related, which is the
        /// order of the containers at the last Update for that key.
        /// </summary>
        public bool TryGetClientsForCompanyUser(Uri companyUser, out IEnumerable<Client> items)
        {
            return TryGetMany(nameof(TryGetClientsForCompanyUser), this.relationship_CompanyUser_Client, this.entitiesClient, companyUser, out items);
        }

        public bool TryGetClientUsersForClient(Uri client, out IEnumerable<ClientUser> items)
        {
            return TryGetMany(nameof(TryGetClientUsersForClient), this.relationship_Client_ClientUser, this.entitiesClientUser, client, out items);
        }

        public bool TryGetClientLocationsForClient(Uri client, out IEnumerable<ClientLocation> items)
        {
            return TryGetMany(nameof(TryGetClientLocationsForClient), this.relationship_Client_ClientLocation, this.entitiesClientLocation, client, out items);
        }

        public bool TryGetClientDocumentTypesForClient(Uri client, out IEnumerable<ClientDocumentType> items)
        {
            return TryGetMany(nameof(TryGetClientDocumentTypesForClient), this.relationship_Client_ClientDocumentType, this.entitiesClientDocumentType, client, out items);
        }

        public bool TryGetClientDocumentTypeLocationsForClient(Uri client, out IEnumerable<ClientDocumentTypeLocation> items)
        {
            return TryGetMany(nameof(TryGetClientDocumentTypeLocationsForClient), this.relationship_Client_ClientDocumentTypeLocation, this.entitiesClientDocumentTypeLocation, client, out items);
        }

        public bool TryGetClientDocumentTypeGroupsForClient(Uri client, out IEnumerable<ClientDocumentTypeGroup> items)
        {
            return TryGetMany(nameof(TryGetClientDocumentTypeGroupsForClient), this.relationship_Client_ClientDocumentTypeGroup, this.entitiesClientDocumentTypeGroup, client, out items);
        }

        public bool TryGetTranscriptionTagsForClient(Uri client, out IEnumerable<TranscriptionTag> items)
        {
            return TryGetMany(nameof(TryGetTranscriptionTagsForClient), this.relationship_Client_TranscriptionTag, this.entitiesTranscriptionTag, client, out items);
        }

        public bool TryGetClientAssociateTypesForClient(Uri client, out IEnumerable<ClientAssociateType> items)
        {
            return TryGetMany(nameof(TryGetClientAssociateTypesForClient), this.relationship_Client_ClientAssociateType, this.entitiesClientAssociateType, client, out items);
        }

        public bool TryGetClientPatientLettersForClient(Uri client, out IEnumerable<ClientPatientLetter> items)
        {
            return TryGetMany(nameof(TryGetClientPatientLettersForClient), this.relationship_Client_ClientPatientLetter, this.entitiesClientPatientLetter, client, out items);
        }

        /// <summary>
        /// Reads the document-type-to-letters relationship that the patient letter Update fills by
        /// grouping letters on their DocumentType.
        /// </summary>
        public bool TryGetClientPatientLettersForClientDocumentType(Uri documentType, out IEnumerable<ClientPatientLetter> items)
        {
            return TryGetMany(nameof(TryGetClientPatientLettersForClientDocumentType), this.relationship_ClientDocumentType_ClientPatientLetter, this.entitiesClientPatientLetter, documentType, out items);
        }

        public bool TryGetClientAssociatesForClientUser(Uri clientUser, out IEnumerable<ClientAssociate> items)
        {
            return TryGetMany(nameof(TryGetClientAssociatesForClientUser), this.relationship_ClientUser_ClientAssociate, this.entitiesClientAssociate, clientUser, out items);
        }

        /// <summary>
        /// Authenticators are client users too, so both ends of this relationship are in the client
        /// user table.
        /// </summary>
        public bool TryGetAuthenticatorsForClientUser(Uri clientUser, out IEnumerable<ClientUser> items)
        {
            return TryGetMany(nameof(TryGetAuthenticatorsForClientUser), this.relationship_ClientUser_ClientUser, this.entitiesClientUser, clientUser, out items);
        }

        public bool TryGetCompanyQAProgramsForCompany(Uri company, out IEnumerable<CompanyQAProgram> items)
        {
            return TryGetMany(nameof(TryGetCompanyQAProgramsForCompany), this.relationship_Company_CompanyQAProgram, this.entitiesCompanyQAProgram, company, out items);
        }

        public bool TryGetCompanyQACategoriesForCompanyQAProgram(Uri program, out IEnumerable<CompanyQACategory> items)
        {
            return TryGetMany(nameof(TryGetCompanyQACategoriesForCompanyQAProgram), this.relationship_CompanyQAProgram_CompanyQACategory, this.entitiesCompanyQACategory, program, out items);
        }

        public bool TryGetCompanyQARatingsForCompanyQAProgram(Uri program, out IEnumerable<CompanyQARating> items)
        {
            return TryGetMany(nameof(TryGetCompanyQARatingsForCompanyQAProgram), this.relationship_CompanyQAProgram_CompanyQARating, this.entitiesCompanyQARating, program, out items);
        }

        /// <summary>
        /// The key is a Tuple of the two ids. Tuple compares its items by value, so a newly created
        /// pair of equal URIs finds the entry stored by the matching Update.
        /// </summary>
        public bool TryGetClientPoolSettingsForCompanyUserAndClient(Uri companyUser, Uri client, out ClientPoolSettings item)
        {
            return TryGetOne(nameof(TryGetClientPoolSettingsForCompanyUserAndClient), this.compositeRelationship_CompanyUser_Client_ClientPoolSettings, this.entitiesClientPoolSettings, Tuple.Create(companyUser, client), out item);
        }

        /// <summary>
        /// The document type programs of a client as the signed-in company user sees them.
        /// </summary>
        public bool TryGetClientDocumentTypeProgramsForCompanyUserAndClient(Uri companyUser, Uri client, out IEnumerable<ClientDocumentTypeProgram> items)
        {
            return TryGetMany(nameof(TryGetClientDocumentTypeProgramsForCompanyUserAndClient), this.compositeRelationship_CompanyUser_Client_ClientDocumentTypeProgram, this.entitiesClientDocumentTypeProgram, Tuple.Create(companyUser, client), out items);
        }

        /// <summary>
        /// The database belongs to one session's user, so the one user's settings it holds are
        /// that user's.
        /// </summary>
        public CompanyUserSettings GetCompanyUserSettings()
        {
            // Traced like the other lookups, with a Start event here and a Stop event in the
            // finally block.
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetCompanyUserSettings");
            try
            {
                // Null when no settings are stored. If more than one were stored, which one is
                // returned follows the dictionary's enumeration order.
                return this.entitiesCompanyUserSettings.Values.FirstOrDefault();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void GetStatistics(out int entityCount, out int relationshipCount, out int compositeRelationshipCount)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetStatistics");
            try
            {
                // Counts entries, not ids: a relationship table with one client listing three
                // users adds 1 to relationshipCount. Every field with these prefixes must be a
                // dictionary, since each value is cast to IDictionary.
                entityCount = GetTables("entities").Sum(i => ((IDictionary)i.Value).Count);
                // The prefix is matched ordinally from the start of the field name, so
                // compositeRelationship_ fields do not match relationship_ and are counted only on
                // the next line.
                relationshipCount = GetTables("relationship_").Sum(i => ((IDictionary)i.Value).Count);
                compositeRelationshipCount = GetTables("compositeRelationship_").Sum(i => ((IDictionary)i.Value).Count);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Looks an entity up by its id; traced under the name of the public method that asks, as
        /// are the lookups below.
        /// </summary>
        private bool TryGet<T>(string name, Dictionary<Uri, T> entities, Uri id, out T item)
        {
            // The lookup's name and id are traced at the start, and the Stop event is raised in
            // the finally block whichever way the method returns.
            traceSource.TraceEvent(TraceEventType.Start, 0, "{0}: {1}", name, id);
            try
            {
                item = default(T);
                // The null check comes first because Dictionary.TryGetValue throws on a null key.
                // item is reset first so that a false result always leaves it at its default.
                return id != null && entities.TryGetValue(id, out item);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private bool TryGetOne<TKey, T>(string name, Dictionary<TKey, IEnumerable<Uri>> relationship, Dictionary<Uri, T> entities, TKey key, out T item)
        {
            // item is set only when TryGetMany succeeded. An empty id list gives FirstOrDefault's
            // null and so returns false. For example, a company user related to ids [A, B] with
            // both held returns A.
            item = default(T);
            return TryGetMany(name, relationship, entities, key, out var items) && (item = items.FirstOrDefault()) != null;
        }

        private bool TryGetMany<TKey, T>(string name, Dictionary<TKey, IEnumerable<Uri>> relationship, Dictionary<Uri, T> entities, TKey key, out IEnumerable<T> items)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "{0}: {1}", name, key);
            try
            {
                items = null;
                // A null key is refused before TryGetValue for the same reason as in TryGet. A key
                // never related returns false with items null.
                if (key == null || !relationship.TryGetValue(key, out var ids))
                {
                    return false;
                }
                // A relationship whose entities are not all held any more is not an answer.
                var found = ids.Where(entities.ContainsKey).Select(i => entities[i]).ToList();
                // For example, ids [A, B, C] with only A and C held give found [A, C]; 2 against 3
                // fails, so items stays null rather than holding a partial list.
                if (found.Count != ids.Count())
                {
                    return false;
                }
                items = found;
                return true;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region Updates

        /// <summary>
        /// Single-entity updates store without relating; an entity already held with the same Id is
        /// replaced.
        /// </summary>
        public CompanyUser Update(CompanyUserContainer container)
        {
            return Store(this.entitiesCompanyUser, Create(container));
        }

        public ClientAssociate Update(AssociateContainer container)
        {
            return Store(this.entitiesClientAssociate, Create(container));
        }

        public IEnumerable<ClientAssociate> Update(IEnumerable<AssociateContainer> containers)
        {
            // ToList runs the Select at once, so every associate is stored before this returns.
            // Left lazy, nothing would be stored until a caller enumerated the result, and each
            // enumeration would store again.
            return containers.Select(i => Update(i)).ToList();
        }

        public Client Update(ClientContainer container)
        {
            return Store(this.entitiesClient, Create(container));
        }

        public ClientUserDocumentTemplate Update(DocumentTemplateInfoContainer container)
        {
            return Store(this.entitiesClientUserDocumentTemplate, Create(container));
        }

        public ClientUserDictationTemplate Update(DictationTemplateInfoContainer container)
        {
            return Store(this.entitiesClientUserDictationTemplate, Create(container));
        }

        public ClientPatient Update(PatientContainer container)
        {
            return Store(this.entitiesClientPatient, Create(container));
        }

        public ClientPatientVisit Update(PatientVisitContainer container)
        {
            return Store(this.entitiesClientPatientVisit, Create(container));
        }

        public ClientPatientOrder Update(PatientOrderContainer container)
        {
            return Store(this.entitiesClientPatientOrder, Create(container));
        }

        /// <summary>
        /// Stored as given under the caller's id, replacing any earlier container. The assignment
        /// expression returns the container just stored.
        /// </summary>
        public HeaderConfigurationContainer Update(Uri id, HeaderConfigurationContainer container)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Update: HeaderConfigurationContainer {0}", id);
            try
            {
                return this.entitiesHeaderConfigurationContainer[id] = container;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public IEnumerable<Client> Update(CompanyUser companyUser, IEnumerable<ClientContainer> containers)
        {
            // Select(Create) is lazy and Relate materializes it once, so each container becomes an
            // entity exactly once. The company user's client list is replaced by these clients'
            // ids, and clients no longer listed stay in the client table.
            return Relate(this.relationship_CompanyUser_Client, companyUser.Id, this.entitiesClient, containers.Select(Create));
        }

        public Company Update(CompanyUser companyUser, CompanyContainer container)
        {
            // RelateOne relates exactly one entity, so after this the company user's company
            // relationship lists exactly one id.
            return RelateOne(this.relationship_CompanyUser_Company, companyUser.Id, this.entitiesCompany, Create(container));
        }

        public CompanyPasswordComplexitySettings Update(Company company, PasswordComplexitySettingsContainer container)
        {
            return RelateOne(this.relationship_Company_CompanyPasswordComplexitySettings, company.Id, this.entitiesCompanyPasswordComplexitySettings, Create(container));
        }

        public CompanyUserSettings Update(CompanyUser companyUser, CompanyUserSettingsContainer container)
        {
            return RelateOne(this.relationship_CompanyUser_CompanyUserSettings, companyUser.Id, this.entitiesCompanyUserSettings, Create(container));
        }

        public IEnumerable<ClientUser> Update(Client client, IEnumerable<ClientUserContainer> containers)
        {
            return Relate(this.relationship_Client_ClientUser, client.Id, this.entitiesClientUser, containers.Select(Create));
        }

        public IEnumerable<ClientLocation> Update(Client client, IEnumerable<LocationContainer> containers)
        {
            return Relate(this.relationship_Client_ClientLocation, client.Id, this.entitiesClientLocation, containers.Select(Create));
        }

        public IEnumerable<ClientDocumentType> Update(Client client, IEnumerable<DocumentTypeContainer> containers)
        {
            return Relate(this.relationship_Client_ClientDocumentType, client.Id, this.entitiesClientDocumentType, containers.Select(Create));
        }

        public IEnumerable<TranscriptionTag> Update(Client client, IEnumerable<TranscriptionTagContainer> containers)
        {
            return Relate(this.relationship_Client_TranscriptionTag, client.Id, this.entitiesTranscriptionTag, containers.Select(Create));
        }

        public IEnumerable<ClientAssociateType> Update(Client client, IEnumerable<AssociateTypeContainer> containers)
        {
            return Relate(this.relationship_Client_ClientAssociateType, client.Id, this.entitiesClientAssociateType, containers.Select(Create));
        }

        public IEnumerable<ClientDocumentTypeLocation> Update(Client client, IEnumerable<DocumentTypeLocationContainer> containers)
        {
            return Relate(this.relationship_Client_ClientDocumentTypeLocation, client.Id, this.entitiesClientDocumentTypeLocation, containers.Select(Create));
        }

        public ClientSettings Update(Client client, ClientSettingsContainer container)
        {
            return RelateOne(this.relationship_Client_ClientSettings, client.Id, this.entitiesClientSettings, Create(container));
        }

        public ClientLabels Update(Client client, ClientLabelsContainer container)
        {
            return RelateOne(this.relationship_Client_ClientLabels, client.Id, this.entitiesClientLabels, Create(container));
        }

        public CompanyClientRelationship Update(Client client, CompanyClientRelationshipContainer container)
        {
            return RelateOne(this.relationship_Client_CompanyClientRelationship, client.Id, this.entitiesCompanyClientRelationship, Create(container));
        }

        public ClientAddressConfiguration Update(Client client, ClientAddressConfigurationContainer container)
        {
            return RelateOne(this.relationship_Client_ClientAddressConfiguration, client.Id, this.entitiesClientAddressConfiguration, Create(container));
        }

        public ClientUserSettings Update(ClientUser clientUser, ClientUserSettingsContainer container)
        {
            return RelateOne(this.relationship_ClientUser_ClientUserSettings, clientUser.Id, this.entitiesClientUserSettings, Create(container));
        }

        public IEnumerable<ClientAssociate> Update(ClientUser clientUser, IEnumerable<AssociateContainer> containers)
        {
            return Relate(this.relationship_ClientUser_ClientAssociate, clientUser.Id, this.entitiesClientAssociate, containers.Select(Create));
        }

        public IEnumerable<ClientUser> Update(ClientUser clientUser, IEnumerable<ClientUserContainer> authenticators)
        {
            return Relate(this.relationship_ClientUser_ClientUser, clientUser.Id, this.entitiesClientUser, authenticators.Select(Create));
        }

        public ClientDocumentTypeSettings Update(ClientDocumentType documentType, DocumentTypeSettingsContainer container)
        {
            return RelateOne(this.relationship_ClientDocumentType_ClientDocumentTypeSettings, documentType.Id, this.entitiesClientDocumentTypeSettings, Create(container));
        }

        public IEnumerable<CompanyQAProgram> Update(Company company, IEnumerable<QAProgramContainer> containers)
        {
            return Relate(this.relationship_Company_CompanyQAProgram, company.Id, this.entitiesCompanyQAProgram, containers.Select(Create));
        }

        public IEnumerable<CompanyQACategory> Update(CompanyQAProgram program, IEnumerable<QACategoryContainer> containers)
        {
            return Relate(this.relationship_CompanyQAProgram_CompanyQACategory, program.Id, this.entitiesCompanyQACategory, containers.Select(Create));
        }

        public IEnumerable<CompanyQARating> Update(CompanyQAProgram program, IEnumerable<QARatingContainer> containers)
        {
            return Relate(this.relationship_CompanyQAProgram_CompanyQARating, program.Id, this.entitiesCompanyQARating, containers.Select(Create));
        }

        public IEnumerable<ClientProblemListCategory> Update(Client client, IEnumerable<ClientProblemListCategoryContainer> containers)
        {
            return Relate(this.relationship_Client_ClientProblemListCategory, client.Id, this.entitiesClientProblemListCategory, containers.Select(Create));
        }

        public ClientPoolSettings Update(CompanyUser companyUser, Client client, PoolSettingsContainer container)
        {
            // Uses Relate with a one-element array because RelateOne only takes a Uri key, not a
            // pair. First returns that single stored entity.
            return Relate(this.compositeRelationship_CompanyUser_Client_ClientPoolSettings, Tuple.Create(companyUser.Id, client.Id), this.entitiesClientPoolSettings, new[] { Create(container) }).First();
        }

        public IEnumerable<ClientDocumentTypeProgram> Update(CompanyUser companyUser, Client client, IEnumerable<DocumentTypeProgramContainer> containers)
        {
            // The program list is replaced as a whole for this (company user, client) pair; other
            // pairs for the same client are untouched.
            return Relate(this.compositeRelationship_CompanyUser_Client_ClientDocumentTypeProgram, Tuple.Create(companyUser.Id, client.Id), this.entitiesClientDocumentTypeProgram, containers.Select(Create));
        }

        /// <summary>
        /// A group also relates its document types and its users to itself.
        /// </summary>
        public IEnumerable<ClientDocumentTypeGroup> Update(Client client, IEnumerable<DocumentTypeGroupContainer> containers)
        {
            // Relate materializes the groups first, so the loop walks the stored list and does not
            // call Create again.
            var groups = Relate(this.relationship_Client_ClientDocumentTypeGroup, client.Id, this.entitiesClientDocumentTypeGroup, containers.Select(Create));
            foreach (var group in groups)
            {
                // A group with no DocumentTypes or Users still gets an empty list, so it has an
                // entry rather than none. These lists hold the model's ids whether or not those
                // entities are stored.
                this.relationship_ClientDocumentTypeGroup_ClientDocumentType[group.Id] = group.DocumentTypes ?? new List<Uri>();
                this.relationship_ClientDocumentTypeGroup_ClientUser[group.Id] = group.Users ?? new List<Uri>();
            }
            return groups;
        }

        /// <summary>
        /// The client's patient letters, each also related to its document type.
        /// </summary>
        public IEnumerable<ClientPatientLetter> Update(Client client, IEnumerable<PatientLetterContainer> containers)
        {
            var letters = Relate(this.relationship_Client_ClientPatientLetter, client.Id, this.entitiesClientPatientLetter, containers.Select(Create));
            // Letters are grouped by DocumentType, and letters with none are left out. For
            // example, A and B of type X plus C with no type give X → [A, B], and C is related
            // only to the client. A document type with no letter in this batch keeps whatever list
            // it had.
            foreach (var documentType in letters.GroupBy(i => i.DocumentType).Where(i => i.Key != null))
            {
                // Each type's list is replaced, not merged, by the ids of this batch's letters of
                // that type.
                this.relationship_ClientDocumentType_ClientPatientLetter[documentType.Key] = documentType.Select(i => i.Id).ToList();
            }
            return letters;
        }

        /// <summary>
        /// Stores an entity; traced as the update it is, as is the relating below.
        /// </summary>
        private T Store<T>(Dictionary<Uri, T> entities, T item) where T : IEntity
        {
            // The trace names the entity type and the Id being stored.
            traceSource.TraceEvent(TraceEventType.Start, 0, "Update: {0} {1}", typeof(T).Name, item.Id);
            try
            {
                // The indexer replaces any entity with the same Id. A null Id throws
                // ArgumentNullException from the dictionary.
                entities[item.Id] = item;
                return item;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// TKey is a Uri for plain relationships and a Tuple&lt;Uri, Uri&gt; for composite ones;
        /// both reach this one method.
        /// </summary>
        private IEnumerable<T> Relate<TKey, T>(Dictionary<TKey, IEnumerable<Uri>> relationship, TKey key, Dictionary<Uri, T> entities, IEnumerable<T> items) where T : IEntity
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Update: {0} of {1}", typeof(T).Name, key);
            try
            {
                // Materialized once, so the entities stored, the ids related and the list returned
                // are all the same objects.
                var stored = items.ToList();
                // Entities are stored before the relationship is set, so by the time the key lists
                // an id, that id is held.
                stored.ForEach(i => entities[i.Id] = i);
                // Replaces the key's whole list. An empty input relates the key to an empty list,
                // and ids no longer listed are not removed from the entity table.
                relationship[key] = stored.Select(i => i.Id).ToList();
                return stored;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private T RelateOne<T>(Dictionary<Uri, IEnumerable<Uri>> relationship, Uri key, Dictionary<Uri, T> entities, T item) where T : IEntity
        {
            // Single returns the one entity Relate stored from the one-element array.
            return Relate(relationship, key, entities, new[] { item }).Single();
        }

        #endregion

        #region Writing and Reading

        /// <summary>
        /// Attribute names on each written Item. Key holds the entity id or relationship key, and
        /// Key2 holds the second id of a composite key.
        /// </summary>
        private const string ATTRIBUTE_Key = "Key";
        private const string ATTRIBUTE_Key2 = "Key2";

        /// <summary>
        /// The tables by name: each entity table is named after its entity, each relationship after
        /// the types it joins (the field names without their prefixes).
        /// </summary>
        private IEnumerable<KeyValuePair<string, object>> GetTables(string prefix)
        {
            // Reads the non-public instance fields of DatabaseSubsystem and pairs each field's
            // name, minus the prefix, with its current value. For example,
            // relationship_Client_ClientUser under the prefix relationship_ yields
            // Client_ClientUser. The values are the live dictionaries, so writing to them changes
            // the tables.
            return typeof(DatabaseSubsystem).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(i => i.Name.StartsWith(prefix, StringComparison.Ordinal))
                .Select(i => new KeyValuePair<string, object>(i.Name.Substring(prefix.Length), i.GetValue(this)));
        }

        private async Task WriteEntitiesAsync(XmlWriter writer)
        {
            // One serializer is shared by every table and item written here.
            var serializer = new DatabaseXmlObjectSerializer();
            foreach (var table in GetTables("entities"))
            {
                writer.WriteStartElement("Entity", NS_DATABASE);
                // The table name is written as a child element; reading finds the table again by
                // this name.
                writer.WriteElementString("Name", NS_DATABASE, table.Key);
                writer.WriteStartElement("Items", NS_DATABASE);
                foreach (DictionaryEntry entry in (IDictionary)table.Value)
                {
                    writer.WriteStartElement("Item", NS_DATABASE);
                    // OriginalString keeps the URI text as given, relative or absolute, and
                    // reading rebuilds it with UriKind.RelativeOrAbsolute.
                    writer.WriteAttributeString(ATTRIBUTE_Key, ((Uri)entry.Key).OriginalString);
                    // Each item is written under its dictionary key, and reading puts it back
                    // under that Key attribute, not under the item's own Id.
                    await serializer.SerializeAsync(entry.Value, writer);
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes synchronously and returns an already completed task.
        /// </summary>
        private Task WriteRelationshipsAsync(XmlWriter writer)
        {
            foreach (var table in GetTables("relationship_"))
            {
                writer.WriteStartElement("Relationship", NS_DATABASE);
                // Relationship names go in a Name attribute, whereas entity table names are child
                // elements.
                writer.WriteAttributeString("Name", table.Key);
                foreach (var entry in (Dictionary<Uri, IEnumerable<Uri>>)table.Value)
                {
                    // A null second key makes WriteRelationshipItem leave Key2 out.
                    WriteRelationshipItem(writer, entry.Key, null, entry.Value);
                }
                writer.WriteEndElement();
            }
            return Task.CompletedTask;
        }

        private Task WriteCompositeRelationshipsAsync(XmlWriter writer)
        {
            foreach (var table in GetTables("compositeRelationship_"))
            {
                writer.WriteStartElement("CompositeRelationship", NS_DATABASE);
                writer.WriteAttributeString("Name", table.Key);
                // Each composite key is split into Key for its first id and Key2 for its second.
                foreach (var entry in (Dictionary<Tuple<Uri, Uri>, IEnumerable<Uri>>)table.Value)
                {
                    WriteRelationshipItem(writer, entry.Key.Item1, entry.Key.Item2, entry.Value);
                }
                writer.WriteEndElement();
            }
            return Task.CompletedTask;
        }

        private static void WriteRelationshipItem(XmlWriter writer, Uri key, Uri key2, IEnumerable<Uri> ids)
        {
            writer.WriteStartElement("Item", NS_DATABASE);
            // key must be non-null, as its OriginalString is read here.
            writer.WriteAttributeString(ATTRIBUTE_Key, key.OriginalString);
            if (key2 != null)
            {
                writer.WriteAttributeString(ATTRIBUTE_Key2, key2.OriginalString);
            }
            foreach (var id in ids)
            {
                // One Id element per related id, in list order, so reading restores the same
                // order.
                writer.WriteElementString("Id", NS_DATABASE, id.OriginalString);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the items of the named entity table; a name this version has no table for is
        /// passed over.
        /// </summary>
        private async Task DeserializeEntityItemsAsync(string entityName, DatabaseXmlObjectSerializer serializer, XmlReader reader)
        {
            // FirstOrDefault over KeyValuePairs returns a default pair whose Value is null when no
            // table has this name, which is how an unknown name becomes a null table.
            var table = (IDictionary)GetTables("entities").FirstOrDefault(i => i.Key == entityName).Value;
            // Both cases skip the whole element, so the reader ends past it either way.
            if (table == null || reader.IsEmptyElement)
            {
                await reader.SkipAsync();
                return;
            }

            // The table is a Dictionary<Uri, T>, so its second generic argument is the entity type
            // the serializer must build.
            var itemType = table.GetType().GetGenericArguments()[1];
            // Steps into the element's content; the loop then runs until this element's end tag.
            reader.Read();
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "Item" && reader.NamespaceURI == NS_DATABASE)
                {
                    // Rebuilt with RelativeOrAbsolute to match the OriginalString written. A
                    // missing Key attribute passes null to the Uri constructor, which throws.
                    var key = new Uri(reader.GetAttribute(ATTRIBUTE_Key), UriKind.RelativeOrAbsolute);
                    // Replaces any entity already held under that key.
                    table[key] = await serializer.DeserializeAsync(itemType, reader);
                }
                else
                {
                    // Whitespace, comments and other elements are skipped, so only Item elements
                    // in the database namespace are read.
                    await reader.SkipAsync();
                }
            }
            // Consumes this element's end tag and leaves the reader after it.
            reader.ReadEndElement();
        }

        private Task DeserializeRelationshipItemsAsync(string relationshipName, XmlReader reader)
        {
            // An unknown name gives a null table. The items are still read, so the reader moves
            // past them, and the callback drops them.
            var table = (Dictionary<Uri, IEnumerable<Uri>>)GetTables("relationship_").FirstOrDefault(i => i.Key == relationshipName).Value;
            return DeserializeRelationshipItemsAsync(reader, (key, key2, ids) => { if (table != null) table[key] = ids; });
        }

        private Task DeserializeCompositeRelationshipItemsAsync(string relationshipName, XmlReader reader)
        {
            var table = (Dictionary<Tuple<Uri, Uri>, IEnumerable<Uri>>)GetTables("compositeRelationship_").FirstOrDefault(i => i.Key == relationshipName).Value;
            // Rebuilds the Tuple from Key and Key2. An item written without Key2 would be stored
            // with a null second id.
            return DeserializeRelationshipItemsAsync(reader, (key, key2, ids) => { if (table != null) table[Tuple.Create(key, key2)] = ids; });
        }

        private static async Task DeserializeRelationshipItemsAsync(XmlReader reader, Action<Uri, Uri, List<Uri>> add)
        {
            // IsEmptyElement is read before Read because it describes the current node, and Read
            // moves off it.
            var isEmptyElement = reader.IsEmptyElement;
            // An empty element, or the end of input, leaves nothing to read; Read has already
            // moved past the empty element.
            if (!reader.Read() || isEmptyElement)
            {
                return;
            }

            while (reader.NodeType != XmlNodeType.EndElement)
            {
                // Anything other than an Item element in the database namespace is skipped.
                if (reader.NodeType != XmlNodeType.Element || reader.LocalName != "Item" || reader.NamespaceURI != NS_DATABASE)
                {
                    await reader.SkipAsync();
                    continue;
                }

                // A missing Key2 attribute reads as null, which is what plain relationships pass
                // to their callback.
                var key = ToUri(reader.GetAttribute(ATTRIBUTE_Key));
                var key2 = ToUri(reader.GetAttribute(ATTRIBUTE_Key2));
                var ids = new List<Uri>();
                var isEmptyItem = reader.IsEmptyElement;
                // Moves to the item's first child, or past the item when it is empty, in which
                // case ids stays empty.
                reader.Read();
                if (!isEmptyItem)
                {
                    while (reader.NodeType != XmlNodeType.EndElement)
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            // Any child element is taken as an id, whatever its name.
                            // ReadElementContentAsString also moves the reader past that element.
                            ids.Add(ToUri(reader.ReadElementContentAsString()));
                        }
                        else
                        {
                            await reader.SkipAsync();
                        }
                    }
                    // Consumes the Item's end tag.
                    reader.ReadEndElement();
                }
                // The list goes to the table as read, so loaded relationships keep the written
                // order.
                add(key, key2, ids);
            }
            // Consumes the end tag of the enclosing relationship element.
            reader.ReadEndElement();
        }

        private static Uri ToUri(string text)
        {
            // A null string stays null instead of reaching the Uri constructor, which would throw
            // on it.
            return text == null ? null : new Uri(text, UriKind.RelativeOrAbsolute);
        }

        #endregion
    }
}
