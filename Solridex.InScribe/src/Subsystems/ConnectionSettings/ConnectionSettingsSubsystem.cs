/*
 * Holds the connection settings in memory, loads and saves them as an XML file, and notifies
 * registered sinks when the proxy changes. InitializeAsync picks the source: the settings file
 * when it exists, else settings from LegacySubsystem, else the constructor's defaults. Nothing is
 * written until SaveAsync is called. Credentials and servers live in two dictionaries keyed by id,
 * and their getters create and store an entry for an unknown id, so lookups and Update calls
 * change what the next SaveAsync writes.
 */
namespace Solridex.InScribe.Subsystems.ConnectionSettings
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Threading.Tasks;
    using System.Xml;

    using Solridex.Core;
    using Solridex.InScribe.ServiceProxy;
    using Solridex.InScribe.Subsystems.ConnectionSettings.Entities;
    using Solridex.InScribe.Subsystems.Legacy;
    using Solridex.InScribe.Extensions;


    public class ConnectionSettingsSubsystem
    {
        private LegacySubsystem legacySubsystem;
        private string settingsFilePath;
        private TraceSource traceSource;

        /// <summary>
        /// The HashSet keeps each sink only once; the order in which SetProxy visits sinks is not
        /// defined.
        /// </summary>
        private readonly HashSet<IConnectionSettingsSubsystemSink> observers = new HashSet<IConnectionSettingsSubsystemSink>();
        private const string NS_CONNECTIONSETTINGS = "http://solridex.com/InScribe/6/ConnectionSettings";
        /// <summary>
        /// After construction or UpdateSettings, its Credentials and Servers dictionaries are never
        /// null.
        /// </summary>
        private Entities.ConnectionSettings connectionSettings;

        public ConnectionSettingsSubsystem()
        {
            traceSource = new TraceSource(GetType().FullName);
            connectionSettings = new Entities.ConnectionSettings
            {
                IsTrainingMode = true,
                HideAvailableUpgrades = false,
                DownloadDictationsOnLogin = true,
                Servers = new Dictionary<string, Server>(),
                Credentials = new Dictionary<string, LoginCredentials>()
            };
        }

        /// <summary>
        /// Takes over the given object rather than copying it, then repairs it. Null becomes
        /// defaults matching the constructor's, and a missing Credentials or Servers dictionary
        /// becomes an empty one, which the lookups below rely on.
        /// </summary>
        private void UpdateSettings(Entities.ConnectionSettings updateSettings)
        {
            connectionSettings = updateSettings;
            if (connectionSettings == null)
            {
                connectionSettings = new Entities.ConnectionSettings
                {
                    IsTrainingMode = true,
                    HideAvailableUpgrades = false,
                    DownloadDictationsOnLogin = true,
                };
            }

            if (connectionSettings.Credentials == null)
            {
                connectionSettings.Credentials = new Dictionary<string, LoginCredentials>();
            }

            if (connectionSettings.Servers == null)
            {
                connectionSettings.Servers = new Dictionary<string, Server>();
            }
        }

        public async Task InitializeAsync(string settingsFilePath, LegacySubsystem legacySubsystem)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "InitializeAsync: {0}", settingsFilePath);
            try
            {
                this.settingsFilePath = settingsFilePath;
                this.legacySubsystem = legacySubsystem;

                // Creates the settings file's folder so a later SaveAsync can write there; the
                // file itself is not created here.
                Directory.CreateDirectory(Path.GetDirectoryName(settingsFilePath));

                if (File.Exists(this.settingsFilePath))
                {
                    await this.LoadAsync();
                }
                else if(this.legacySubsystem != null)
                {
                    // Legacy settings are used only when no settings file exists yet and the
                    // legacy source returns something. They stay in memory until SaveAsync.
                    var legacyConnectionSettings = this.legacySubsystem.GetLegacyInScribeConnectionSettings();
                    if (legacyConnectionSettings != null)
                    {
                        UpdateSettings(legacyConnectionSettings);
                    }
                }

            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private async Task LoadAsync()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "LoadAsync");
            try
            {
                using (var loadStream = new FileStream(this.settingsFilePath, FileMode.Open, FileAccess.Read, FileShare.None))
                using (var xmlReader = XmlReader.Create(loadStream, new XmlReaderSettings { Async = true }))
                {
                    // IsStartElement first skips the XML declaration and whitespace, then checks
                    // that the root element is named Settings. SaveAsync writes that element
                    // without a prefix, so its own output passes this check.
                    if (!xmlReader.IsStartElement("Settings"))
                    {
                        throw new InvalidOperationException("Unable to read settings.");
                    }

                    IXmlSerializer<Entities.ConnectionSettings> serializer = new ConnectionSettingsXmlObjectSerializer();
                    // The result passes through UpdateSettings, so a null or partial result still
                    // leaves usable dictionaries.
                    var loadSettings = await serializer.DeserializeAsync(xmlReader);
                    this.UpdateSettings(loadSettings);
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public async Task SaveAsync()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "SaveAsync");
            try
            {
                // The XML is built in memory and handed to SaveToDiskWithVerificationAsync only
                // once complete.
                using (var dataStream = new MemoryStream())
                {
                    using (var xmlWriter = XmlWriter.Create(dataStream, new XmlWriterSettings { Indent = true, Async = true }))
                    {
                        IXmlSerializer<Entities.ConnectionSettings> serializer = new ConnectionSettingsXmlObjectSerializer();
                        // The root element is written here, with NS_CONNECTIONSETTINGS, not by the
                        // serializer; LoadAsync requires it.
                        xmlWriter.WriteStartElement("Settings", NS_CONNECTIONSETTINGS);
                        await serializer.SerializeAsync(this.connectionSettings, xmlWriter);
                    }
                    // This runs after the writer's using block has ended, because disposing the
                    // writer emits the closing Settings tag and flushes into dataStream.
                    // CloseOutput keeps its default of false, so dataStream is still open here.
                    await settingsFilePath.SaveToDiskWithVerificationAsync(null, null, null, dataStream);
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void AddListener(IConnectionSettingsSubsystemSink sink)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AddListener");
            try
            {
                // HashSet.Add would ignore the duplicate anyway; this check exists only to trace
                // the warning.
                if (this.observers.Contains(sink))
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Cannot add listener. It is already in queue.");
                    return;
                }

                this.observers.Add(sink);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void RemoveListener(IConnectionSettingsSubsystemSink sink)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "RemoveListener");
            try
            {
                // Remove returns false for a sink that was never added or was already removed;
                // that case is traced and otherwise ignored.
                if (!this.observers.Remove(sink))
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Cannot remove listener. It does not exist in queue.");
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// A null value reads as true, matching the constructor. IsTrainingMode also defaults to
        /// true, and HideAvailableUpgrades to false.
        /// </summary>
        public bool DownloadDictationsOnLogin
        {
            get { return connectionSettings.DownloadDictationsOnLogin.GetValueOrDefault(true); }
            set { connectionSettings.DownloadDictationsOnLogin = value; }
        }

        public bool IsTrainingMode
        {
            get { return connectionSettings.IsTrainingMode.GetValueOrDefault(true); }
            set { connectionSettings.IsTrainingMode = value; }
        }

        public bool HideAvailableUpgrades
        {
            get { return connectionSettings.HideAvailableUpgrades.GetValueOrDefault(false); }
            set { connectionSettings.HideAvailableUpgrades = value; }
        }

        public string LocalizedLanguage
        {
            get { return connectionSettings.LocalizedLanguage; }
            set { connectionSettings.LocalizedLanguage = value; }
        }

        public string InstallationTrackingIdentifier
        {
            get
            {
                return connectionSettings.InstallationTrackingIdentifier;
            }
            set
            {
                connectionSettings.InstallationTrackingIdentifier = value;
            }
        }

        public string WorkstationName
        {
            get
            {
                return connectionSettings.WorkstationName;
            }
            set
            {
                connectionSettings.WorkstationName = value;
            }
        }

        /// <summary>
        /// Fixed at 15 days; no setting changes it.
        /// </summary>
        public int GetPasswordExpireDaysPrompt()
        {
            return 15;
        }

        public IEnumerable<LoginCredentials> GetLoginCredentials()
        {
            // Returns a lazy projection, not a copy. It reflects later additions, and enumerating
            // it while GetLoginCredential adds an id makes the dictionary enumerator throw.
            return connectionSettings.Credentials.Select(i => i.Value);
        }

        public LoginCredentials GetLoginCredential(string id)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetLoginCredential: {0}", id);
            try
            {
                LoginCredentials credentials;
                // An unknown id gets a new LoginCredentials holding only that Id, and it is stored
                // at once, so merely asking for an id adds it to the saved settings. A null id
                // throws in TryGetValue.
                if (!connectionSettings.Credentials.TryGetValue(id, out credentials))
                {
                    credentials = new LoginCredentials { Id = id };
                    connectionSettings.Credentials[id] = credentials;
                }

                return credentials;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Uses the same get-or-create rule as GetLoginCredential, applied to Server entries.
        /// </summary>
        public Server GetServer(string id)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetServer: {0}", id);
            try
            {
                Server server;
                if (!connectionSettings.Servers.TryGetValue(id, out server))
                {
                    server = new Server { Id = id };
                    connectionSettings.Servers[id] = server;
                }

                return server;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public IEnumerable<Server> GetServers()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetServers");
            try
            {
                // Adds the default service endpoint when it is missing, with its Uri string as Id
                // and its host minus .solridex.com as Name. For example, host alpha.solridex.com
                // gives Name alpha.
                if (!connectionSettings.Servers.TryGetValue(Endpoints.Default.ServiceBaseUri, out Server server))
                {
                    var defaultEndpoint = new Uri(Endpoints.Default.ServiceBaseUri);
                    var id = defaultEndpoint.Host.Replace(".solridex.com", "");
                    var newServer = new Server
                    {
                        Id = defaultEndpoint.ToString(),
                        Address = defaultEndpoint,
                        Name = id
                    };
                    connectionSettings.Servers.Add(newServer.Id, newServer);
                }

                // ToList returns a snapshot, so callers can enumerate it safely while the
                // dictionary later changes.
                return connectionSettings.Servers.Select(i => i.Value).ToList();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private IProxy __privateProxy;
        public IProxy GetProxy()
        {
            return __privateProxy;
        }

        public void SetProxy(IProxy proxy)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "SetProxy");
            try
            {
                // The proxy is stored before any sink is told, so a sink calling GetProxy inside
                // ProxyChanged already sees the new proxy.
                __privateProxy = proxy;
                foreach (var observer in observers)
                {
                    // Each sink's exception is caught and traced so the remaining sinks are still
                    // notified. Sinks must not add or remove listeners inside ProxyChanged,
                    // because changing the set mid-loop throws from the enumerator, outside this
                    // catch.
                    try
                    {
                        observer.ProxyChanged(proxy);
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception via ProxyChanged callback: {0}", ex);
                    }
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public LoginCredentials Update(LoginCredentials item)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Update LoginCredentials: {0}", item.Id);
            try
            {
                // Copies onto the stored entry for item.Id, creating it if needed, and returns
                // that stored entry rather than item. Id is the key and is not copied.
                var credentials = GetLoginCredential(item.Id);
                credentials.CompanyCode = item.CompanyCode;
                credentials.UserName = item.UserName;
                credentials.LastLogin = item.LastLogin;
                credentials.ServerId = item.ServerId;
                return credentials;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public Server Update(Server item)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Update Server: {0}", item.Id);
            try
            {
                // Follows the same pattern for servers: Address, Name and LastConnection are
                // copied onto the stored entry for item.Id.
                var server = GetServer(item.Id);
                server.Address = item.Address;
                server.Name = item.Name;
                server.LastConnection = item.LastConnection;
                return server;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
