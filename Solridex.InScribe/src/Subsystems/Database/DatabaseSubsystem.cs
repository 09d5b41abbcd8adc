/*
 * Keeps a per-session XML database in memory and moves it to and from a file on disk, with the
 * file optionally encrypted. Entities, relationships and composite relationships each live in
 * Uri-keyed dictionaries. InitializeAsync must run first: it builds the session folder, stores the
 * file path and, if the file exists, decrypts it when needed and passes the XML to LoadAsync.
 * DeserializeDatabaseAsync then hands each section to its own reader. SaveAsync writes the three
 * sections into memory and gives the bytes, salt, password and IV to
 * FileExtensions.SaveToDiskWithVerificationAsync. Create separately turns IFX physician entries
 * into ClientAssociate objects.
 */
namespace Solridex.InScribe.Subsystems.Database
{
    using Solridex.InScribe.Extensions;
    using Solridex.InScribe.Subsystems.Database.Entities;
    using Solridex.InScribe.Subsystems.Session;
    using IFX.KB.Services.Contracts;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Xml;
    using Solridex.Encryption;
    using Solridex.InScribe.ServiceProxy.Containers;
    using System.Diagnostics;

    public partial class DatabaseSubsystem
    {
        /// <summary>
        /// Set only by InitializeAsync. SaveAsync reads it, so SaveAsync needs InitializeAsync to
        /// have run first on this instance.
        /// </summary>
        private string databaseFilePath;


        /// <summary>
        /// The source name is the runtime type's full name, so listeners and switch levels can be
        /// configured under that name. Each public and load or save method writes a Start event on
        /// entry and a Stop event in a finally block.
        /// </summary>
        private TraceSource traceSource;

        /// <summary>
        /// Used as the namespace of the root and of every section element that is written.
        /// LoadAsync compares the root's namespace case-insensitively. The switch statements in the
        /// deserializers match child namespaces exactly, so an element whose namespace differs only
        /// in case is skipped there.
        /// </summary>
        public const string NS_DATABASE = "http://solridex.com/InScribe/6/Database";

        /// <summary>
        /// Only the trace source is created here. The file path stays null until InitializeAsync
        /// runs.
        /// </summary>
        public DatabaseSubsystem()
        {
            traceSource = new TraceSource(this.GetType().FullName);
        }

        /// <summary>
        /// This creates the client associate object from an IFX Physician entry.  On creation we need to prepend
        /// a special letter to the beginning of the code to be sure it does not overlap with a local code.  For the time
        /// being we are going to prepend the IFX associates with a "KB"
        /// </summary>
        /// <param name="item">The item being created from the IFX entry.</param>
        /// <returns>The client associate.</returns>
        public ClientAssociate Create(PhysicianEntry item)
        {
            // The "KB" prefix is put in front of the IFX id, so an Id of 1234 gives the code
            // "KB1234". A null Id formats as an empty string, which gives just "KB". A null item
            // throws a NullReferenceException here.
            var associateCode = string.Format("KB{0}", item.Id);
            // Only contact, name and address fields come from the entry: Company becomes
            // BusinessName and Credentials becomes Suffix. Every flag is false, and the fields the
            // entry has no value for are null.
            return new ClientAssociate()
            {
                Code = associateCode,
                BusinessName = item.Company,
                DeliveryType = null,
                AutoFax = false,
                Email = null,
                Fax = item.FaxNumber,
                Phone = item.PhoneNumber,
                Specialty = item.Specialty,
                AddAssociate = false,
                IsPCPForPatient = false,
                IsInformal = false,
                FirstName = item.FirstName,
                LastName = item.LastName,
                MiddleName = null,
                Prefix = null,
                Suffix = item.Credentials,
                Address1 = item.Address,
                Address2 = null,
                Address3 = null,
                City = item.City,
                State = item.State,
                ZipCode = item.ZipCode
            };
        }
        /// <summary>
        /// This creates an enumerable list of Client associates from an IFX Physician entry list.
        /// </summary>
        public IEnumerable<ClientAssociate> Create(IEnumerable<PhysicianEntry> items)
        {
            // Marks the start of a trace activity. The finally block below always closes it with a
            // Stop event, even when an item throws.
            traceSource.TraceEvent(TraceEventType.Start, 0, "Crate IFX Client Associate List");

            try
            {
                // The result is built eagerly, so the input is enumerated once, inside the trace
                // bracket. An empty input gives an empty list, and a null input throws at the
                // foreach.
                List<ClientAssociate> returnEntries = new List<ClientAssociate>();

                foreach (var physician in items)
                {
                    // Each entry goes through the single-item overload, so every associate gets
                    // the same "KB" code prefix.
                    returnEntries.Add(Create(physician));
                }

                return returnEntries;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// A static password for encrypting the database file. 
        /// </summary>
        private byte[] password = new byte[] { (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00 };

        /// <summary>
        /// A static IV for encrypting the database file.
        /// </summary>
        private byte[] iv = new byte[] { (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00 };

        /// <summary>
        /// Each entity dictionary holds objects of one type, keyed by their Uri. Because Dictionary
        /// keys are unique, a given Uri can appear at most once per type.
        /// </summary>
        private Dictionary<Uri, Client> entitiesClient = new Dictionary<Uri, Client>();
        private Dictionary<Uri, ClientUser> entitiesClientUser = new Dictionary<Uri, ClientUser>();
        private Dictionary<Uri, ClientLocation> entitiesClientLocation = new Dictionary<Uri, ClientLocation>();
        private Dictionary<Uri, ClientDocumentType> entitiesClientDocumentType = new Dictionary<Uri, ClientDocumentType>();
        private Dictionary<Uri, ClientAssociate> entitiesClientAssociate = new Dictionary<Uri, ClientAssociate>();
        private Dictionary<Uri, Company> entitiesCompany = new Dictionary<Uri, Company>();
        private Dictionary<Uri, CompanyUser> entitiesCompanyUser = new Dictionary<Uri, CompanyUser>();
        private Dictionary<Uri, CompanyUserSettings> entitiesCompanyUserSettings = new Dictionary<Uri, CompanyUserSettings>();
        private Dictionary<Uri, ClientLabels> entitiesClientLabels = new Dictionary<Uri, ClientLabels>();
        private Dictionary<Uri, TranscriptionTag> entitiesTranscriptionTag = new Dictionary<Uri, TranscriptionTag>();
        private Dictionary<Uri, CompanyPasswordComplexitySettings> entitiesCompanyPasswordComplexitySettings = new Dictionary<Uri, CompanyPasswordComplexitySettings>();
        private Dictionary<Uri, ClientAssociateType> entitiesClientAssociateType = new Dictionary<Uri, ClientAssociateType>();
        private Dictionary<Uri, CompanyClientRelationship> entitiesCompanyClientRelationship = new Dictionary<Uri, CompanyClientRelationship>();
        private Dictionary<Uri, ClientPoolSettings> entitiesClientPoolSettings = new Dictionary<Uri, ClientPoolSettings>();
        private Dictionary<Uri, ClientUserDictationTemplate> entitiesClientUserDictationTemplate = new Dictionary<Uri, ClientUserDictationTemplate>();
        private Dictionary<Uri, ClientUserDocumentTemplate> entitiesClientUserDocumentTemplate = new Dictionary<Uri, ClientUserDocumentTemplate>();
        private Dictionary<Uri, CompanyQAProgram> entitiesCompanyQAProgram = new Dictionary<Uri, CompanyQAProgram>();
        private Dictionary<Uri, CompanyQACategory> entitiesCompanyQACategory = new Dictionary<Uri, CompanyQACategory>();
        private Dictionary<Uri, CompanyQARating> entitiesCompanyQARating = new Dictionary<Uri, CompanyQARating>();
        private Dictionary<Uri, ClientSettings> entitiesClientSettings = new Dictionary<Uri, ClientSettings>();
        private Dictionary<Uri, ClientUserSettings> entitiesClientUserSettings = new Dictionary<Uri, ClientUserSettings>();
        private Dictionary<Uri, ClientDocumentTypeSettings> entitiesClientDocumentTypeSettings = new Dictionary<Uri, ClientDocumentTypeSettings>();
        private Dictionary<Uri, ClientDocumentTypeLocation> entitiesClientDocumentTypeLocation = new Dictionary<Uri, ClientDocumentTypeLocation>();
        private Dictionary<Uri, ClientDocumentTypeProgram> entitiesClientDocumentTypeProgram = new Dictionary<Uri, ClientDocumentTypeProgram>();
        private Dictionary<Uri, ClientProblemListCategory> entitiesClientProblemListCategory = new Dictionary<Uri, ClientProblemListCategory>();
        private Dictionary<Uri, ClientPatientLetter> entitiesClientPatientLetter = new Dictionary<Uri, ClientPatientLetter>();
        private Dictionary<Uri, ClientDocumentTypeGroup> entitiesClientDocumentTypeGroup = new Dictionary<Uri, ClientDocumentTypeGroup>();
        private Dictionary<Uri, CompanySupportInformation> entitiesCompanySupportInformation = new Dictionary<Uri, CompanySupportInformation>();
        private Dictionary<Uri, HeaderConfigurationContainer> entitiesHeaderConfigurationContainer = new Dictionary<Uri, HeaderConfigurationContainer>();
        private Dictionary<Uri, ClientAddressConfiguration> entitiesClientAddressConfiguration = new Dictionary<Uri, ClientAddressConfiguration>();
        private Dictionary<Uri, ClientPatient> entitiesClientPatient = new Dictionary<Uri, ClientPatient>();
        private Dictionary<Uri, ClientPatientVisit> entitiesClientPatientVisit = new Dictionary<Uri, ClientPatientVisit>();
        private Dictionary<Uri, ClientPatientOrder> entitiesClientPatientOrder = new Dictionary<Uri, ClientPatientOrder>();

        /// <summary>
        /// Each relationship map links one Uri to a sequence of related Uris. There is one map per
        /// pair of types, as the field name shows.
        /// </summary>
        private Dictionary<Uri, IEnumerable<Uri>> relationship_CompanyUser_Client = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_ClientUser = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_ClientDocumentType = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_ClientLocation = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_TranscriptionTag = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_ClientLabels = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_ClientAssociateType = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_HeaderConfigurationContainer = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_ClientDocumentTypeLocation = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_ClientProblemListCategory = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_ClientPatientLetter = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_ClientSettings = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_ClientDocumentTypeGroup = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_CompanyClientRelationship = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_ClientAddressConfiguration = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_ClientUser_ClientUser = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_ClientUser_ClientAssociate = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_ClientUser_ClientUserSettings = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Company_Client = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Company_CompanyPasswordComplexitySettings = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Company_CompanyQAProgram = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Company_CompanySupportInformation = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_CompanyUser_CompanyUserSettings = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_CompanyUser_Company = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_CompanyQAProgram_CompanyQACategory = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_CompanyQAProgram_CompanyQARating = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_ClientDocumentType_ClientDocumentTypeSettings = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_ClientDocumentType_ClientPatientLetter = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_ClientDocumentTypeGroup_ClientDocumentType = new Dictionary<Uri, IEnumerable<Uri>>();
        private Dictionary<Uri, IEnumerable<Uri>> relationship_ClientDocumentTypeGroup_ClientUser = new Dictionary<Uri, IEnumerable<Uri>>();

        /// <summary>
        /// Composite maps are keyed by a pair of Uris. Tuple equality compares both parts, so a
        /// lookup needs both Uris to match.
        /// </summary>
        private Dictionary<Tuple<Uri, Uri>, IEnumerable<Uri>> compositeRelationship_CompanyUser_Client_ClientDocumentTypeProgram = new Dictionary<Tuple<Uri, Uri>, IEnumerable<Uri>>();
        private Dictionary<Tuple<Uri, Uri>, IEnumerable<Uri>> compositeRelationship_CompanyUser_Client_ClientPoolSettings = new Dictionary<Tuple<Uri, Uri>, IEnumerable<Uri>>();


        /// <summary>
        /// Builds a relative path of the form company/user, with "_TRAINING" added to the user part
        /// in training mode. For example, company "abc" and user "user1" in training mode give
        /// "ABC" combined with "USER1_TRAINING". Upper-casing means codes that differ only in case
        /// share a folder. A null CompanyCode or UserName throws.
        /// </summary>
        private string GetFolderPathForSession(Session session)
        {
            return Path.Combine(
                session.CompanyCode.ToUpperInvariant(),
                string.Format("{0}{1}", session.UserName.ToUpperInvariant(), session.IsTrainingMode ? "_TRAINING" : ""));
        }

        /// <summary>
        /// Prepares the file location and loads an existing file if there is one. A missing file
        /// leaves the dictionaries as they are. A failed load is traced and swallowed, so the
        /// caller cannot tell it apart from a missing file except through the trace output.
        /// </summary>
        public async Task InitializeAsync(string databaseFolderPath, string databaseFileName, Session session)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "InitializeAsync: {0}, {1}", databaseFolderPath, databaseFileName);
            try
            {
                // The session subfolder sits under the given root, so each company, user and
                // training mode combination has its own database file.
                var useFolderPath = Path.Combine(databaseFolderPath, GetFolderPathForSession(session));
                // CreateDirectory does nothing if the folder already exists. It also creates any
                // missing parent folders.
                Directory.CreateDirectory(useFolderPath);

                // Stored before any load attempt, so a later SaveAsync writes to this path even if
                // loading fails or no file exists yet.
                databaseFilePath = Path.Combine(useFolderPath, databaseFileName);

                // The encryption flag and salt are read from the path before checking whether the
                // file exists.
                bool encrypted = EncryptionFactory.IsEncrypted(databaseFilePath);
                byte[] salt = EncryptionFactory.GetSalt(databaseFilePath);

                if (File.Exists(databaseFilePath))
                {
                    try
                    {
                        // FileShare.None stops any other handle from opening the file while it is
                        // being read.
                        using (var stream = new FileStream(databaseFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, FileShare.None))
                        {
                            if (encrypted)
                            {
                                // The whole file is decrypted into memory first, so the XML reader
                                // works on plain bytes.
                                using (var tempStream = new MemoryStream())
                                {
                                    await EncryptionFactory.DecryptAsync(stream, tempStream, salt, password, iv);
                                    // DecryptAsync leaves the memory stream positioned at its end.
                                    // It must be rewound, or the XML reader would see an empty
                                    // stream.
                                    tempStream.Seek(0, SeekOrigin.Begin);
                                    await LoadAsync(tempStream);
                                }
                            }
                            else
                            {
                                // An unencrypted file is parsed straight from the file stream.
                                await LoadAsync(stream);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        // Catches everything thrown while opening, decrypting or parsing,
                        // including the InvalidOperationException from a wrong root element. The
                        // exception is traced in full and then dropped.
                        traceSource.TraceEvent(TraceEventType.Error, 0, "Unable to load database: {0}", exc);
                    }
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }


        /// <summary>
        /// Saves the current in-memory state to the path chosen by InitializeAsync, using the salt
        /// taken from that path together with the password and IV.
        /// </summary>
        public async Task SaveAsync()
        {

            traceSource.TraceEvent(TraceEventType.Start, 0, "SaveAsync");
            try
            {
                // The salt comes from the same path on every save, matching the salt used when the
                // file is loaded.
                var salt = EncryptionFactory.GetSalt(databaseFilePath);

                using (var dataStream = new MemoryStream())
                {
                    // The XML is built fully in memory first, so an exception during serialization
                    // happens before the disk write is called.
                    await SaveAsync(dataStream);
                    // The in-memory XML is handed over together with the salt, password and IV
                    // used for loading. All disk writing happens inside this call.
                    await FileExtensions.SaveToDiskWithVerificationAsync(databaseFilePath, salt, password, iv, dataStream);
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }


        /// <summary>
        /// Writes the XML document to the given stream without closing it, because
        /// XmlWriterSettings.CloseOutput defaults to false. This lets the caller still read the
        /// MemoryStream afterwards.
        /// </summary>
        private async Task SaveAsync(Stream stream)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "SaveAsync");

            try
            {
                // Disposing the writer flushes its buffer and closes any elements still open,
                // which is how the root Database element gets its end tag. Async is set so the
                // writer allows asynchronous calls.
                using (var xmlWriter = XmlWriter.Create(stream, new XmlWriterSettings
                {
                    Indent = true,
                    Async = true
                }))
                {
                    // write database element
                    xmlWriter.WriteStartElement("Database", NS_DATABASE);

                        // set base namespace for document
                        xmlWriter.WriteAttributeString(@"xmlns", "Database", null, NS_DATABASE);
                
                        // write database/entities element
                        xmlWriter.WriteStartElement("Entities", NS_DATABASE);
                        // The Entities element wraps whatever WriteEntitiesAsync writes for the
                        // entity dictionaries.
                        await WriteEntitiesAsync(xmlWriter);
                        // Closes Entities, so the next section becomes a sibling under Database.
                        xmlWriter.WriteEndElement();

                        // write database/relationships element
                        xmlWriter.WriteStartElement("Relationships", NS_DATABASE);
                        // The Relationships element wraps the output of WriteRelationshipsAsync.
                        await WriteRelationshipsAsync(xmlWriter);
                        xmlWriter.WriteEndElement();

                        // write database/compositeRelationships element
                        xmlWriter.WriteStartElement("CompositeRelationships", NS_DATABASE);
                        // The CompositeRelationships section is written last. The reader does not
                        // depend on this order, because DeserializeDatabaseAsync dispatches on
                        // element names.
                        await WriteCompositeRelationshipsAsync(xmlWriter);
                        // Only the section element is closed here. The root is closed when the
                        // writer is disposed.
                        xmlWriter.WriteEndElement();
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        

        /// <summary>
        /// Checks the root element and its namespace, then gives the reader to
        /// DeserializeDatabaseAsync. A wrong root name throws, while a wrong namespace is only
        /// traced and returns without loading anything.
        /// </summary>
        private async Task LoadAsync(Stream stream)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "LoadAsync");

            try
            {
                // Async must be true, or the SkipAsync calls in the deserializers throw
                // InvalidOperationException.
                using (var xmlReader = XmlReader.Create(stream, new XmlReaderSettings
                {
                    Async = true
                }))
                {
                    // IsStartElement first moves past the declaration, whitespace and comments to
                    // the first content node. It then requires a start tag whose qualified name is
                    // "Database".
                    if (!xmlReader.IsStartElement("Database"))
                    {
                        throw new InvalidOperationException("Unable to read settings.");
                    }

                    // A root named Database in another namespace is treated as a file that does
                    // not belong here. It is traced, and the method returns without reading it.
                    if (!string.Equals(xmlReader.NamespaceURI, NS_DATABASE, StringComparison.InvariantCultureIgnoreCase))
                    {
                        traceSource.TraceEvent(TraceEventType.Error, 0, "Invalid database namespace: {0}", xmlReader.NamespaceURI);
                        return;
                    }

                    await DeserializeDatabaseAsync(xmlReader);
                }

            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        
        /// <summary>
        /// Reads the children of the root element. The same pattern is used by every section
        /// reader: it needs a start tag, consumes its own element up to and including the end tag,
        /// and leaves the reader on the node after it.
        /// </summary>
        private async Task DeserializeDatabaseAsync(XmlReader xmlReader)
        {
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            // IsEmptyElement must be read before Read, because after Read it describes the next
            // node instead. For an empty tag such as "<Database/>", Read already moves past the
            // element, so returning right away leaves nothing unread.
            var isEmptyElement = xmlReader.IsEmptyElement;

            if (!xmlReader.Read() || isEmptyElement)
            {
                return;
            }
            
            // Each branch must move the reader forward. Every handler called here consumes its
            // whole element, or the loop would see the same node again.
            while (true)
            {
                // Elements are routed by namespace and then by local name. Text, whitespace and
                // comments reach the default branch, where SkipAsync just moves to the next node.
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI)
                        {
                            case NS_DATABASE:
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "Entities":
                                        // Section handlers are chosen by name, so sections can
                                        // appear in any order, and a repeated section is read
                                        // again into the same state.
                                        await DeserializeEntitiesAsync(xmlReader);
                                        break;
                                    case "Relationships":
                                        await DeserializeRelationshipsAsync(xmlReader);
                                        break;
                                    case "CompositeRelationships":
                                        await DeserializeCompositeRelationshipsAsync(xmlReader);
                                        break;
                            
                                    default:
                                        // Unknown elements in the database namespace are skipped
                                        // along with their whole subtree, which lets newer files
                                        // with extra sections still load.
                                        await xmlReader.SkipAsync();
                                        break;
                        
                                }
                                break;
                            }
                    
                            default:
                                // Elements from other namespaces are skipped entirely.
                                await xmlReader.SkipAsync();
                                break;
                        }
                        break;
                            
                    case XmlNodeType.EndElement:
                        // Reaching the parent's end tag ends the loop. ReadEndElement consumes it
                        // so the caller resumes after this element.
                        xmlReader.ReadEndElement();
                        return;
                    
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
        
        /// <summary>
        /// Reads every Entity child of the Entities element, skipping anything else. It follows the
        /// same read-and-dispatch pattern as DeserializeDatabaseAsync.
        /// </summary>
        private async Task DeserializeEntitiesAsync(XmlReader xmlReader)
        {
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            var isEmptyElement = xmlReader.IsEmptyElement;

            if (!xmlReader.Read() || isEmptyElement)
            {
                return;
            }
            
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI)
                        {
                            case NS_DATABASE:
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "Entity":
                                        // DeserializeEntityAsync consumes the whole Entity
                                        // element, including its end tag, before the loop
                                        // continues.
                                        await DeserializeEntityAsync(xmlReader);
                                        break;
                            
                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                        
                                }
                                break;
                            }
                    
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                        break;
                            
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return;
                    
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
        
        /// <summary>
        /// Reads one Entity element, which needs a Name child before its Items child. For example,
        /// "&lt;Entity&gt;&lt;Name&gt;X&lt;/Name&gt;&lt;Items&gt;…&lt;/Items&gt;&lt;/Entity&gt;"
        /// passes "X" together with the Items reader to DeserializeEntityItemsAsync.
        /// </summary>
        private async Task DeserializeEntityAsync(XmlReader xmlReader)
        {
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            // Stays null until a Name element is read. It is reset for each Entity, because every
            // call has its own local variable.
            string entityName = null;

            var isEmptyElement = xmlReader.IsEmptyElement;

            if (!xmlReader.Read() || isEmptyElement)
            {
                return;
            }
            
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI)
                        {
                            case NS_DATABASE:
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "Name":
                                        // ReadElementContentAsString reads the text and moves past
                                        // the Name end tag. If a later Name appears, it replaces
                                        // this value for any Items that follow it.
                                        entityName = xmlReader.ReadElementContentAsString();
                                        break;
                                        
                                    case "Items":
                                        // Items before any Name cannot be linked to an entity
                                        // type. The resulting exception stops the load and is
                                        // caught and traced in InitializeAsync.
                                        if (entityName == null)
                                        {
                                            throw new InvalidOperationException("Expected Entity name before reading items");
                                        }
                                        
                                        // A new serializer is created for each Items element. The
                                        // items reader must consume the whole Items element.
                                        await DeserializeEntityItemsAsync(entityName, new DatabaseXmlObjectSerializer(), xmlReader);
                                        break;
                            
                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                        
                                }
                                break;
                            }
                    
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                        break;
                            
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return;
                    
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
        
        /// <summary>
        /// Reads every Relationship child and passes its Name attribute, together with the reader,
        /// to DeserializeRelationshipItemsAsync.
        /// </summary>
        private async Task DeserializeRelationshipsAsync(XmlReader xmlReader)
        {
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            var isEmptyElement = xmlReader.IsEmptyElement;

            if (!xmlReader.Read() || isEmptyElement)
            {
                return;
            }
            
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI)
                        {
                            case NS_DATABASE:
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "Relationship":
                                        // GetAttribute does not move the reader. A missing Name
                                        // attribute gives null, which is passed on unchanged.
                                        var relationshipName = xmlReader.GetAttribute("Name");
                                        await DeserializeRelationshipItemsAsync(relationshipName, xmlReader);
                                        break;
                            
                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                        
                                }
                                break;
                            }
                    
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                        break;
                            
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return;
                    
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
        
        /// <summary>
        /// Reads every CompositeRelationship child the same way as DeserializeRelationshipsAsync,
        /// but hands each one to DeserializeCompositeRelationshipItemsAsync.
        /// </summary>
        private async Task DeserializeCompositeRelationshipsAsync(XmlReader xmlReader)
        {
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            var isEmptyElement = xmlReader.IsEmptyElement;

            if (!xmlReader.Read() || isEmptyElement)
            {
                return;
            }
            
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI)
                        {
                            case NS_DATABASE:
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "CompositeRelationship":
                                        // The attribute is read while the reader is still on the
                                        // start tag, before the items reader moves past it. A
                                        // missing attribute gives null.
                                        var relationshipName = xmlReader.GetAttribute("Name");
                                        await DeserializeCompositeRelationshipItemsAsync(relationshipName, xmlReader);
                                        break;
                            
                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                        
                                }
                                break;
                            }
                    
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                        break;
                            
                    case XmlNodeType.EndElement:
                        // Consumes the end tag of CompositeRelationships, so
                        // DeserializeDatabaseAsync continues with the next section or reaches the
                        // end tag of Database.
                        xmlReader.ReadEndElement();
                        return;
                    
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
    }
}
