// Stand-in for the transcription web service: the data it holds, in memory, loaded at start from
// Data/seed.xml. Nothing here is the real service's storage.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Microsoft.AspNetCore.Http;
using Solridex.Atom;
using Solridex.Core;
using Solridex.ShadowSync.Model;
using Solridex.ShadowSync.Model.Serializers;

namespace ShadowSyncServer
{
    /// <summary>
    /// One addressable resource: an entry holds a model object and its links, a feed lists the
    /// paths of its entries, a media resource holds bytes. Link hrefs are paths relative to the
    /// server's base address.
    /// </summary>
    public class Resource
    {
        public object Content { get; set; }
        public List<Link> Links { get; } = new List<Link>();
        public List<string> Items { get; set; }
        public byte[] Media { get; set; }
        public string MediaType { get; set; }
    }

    /// <summary>
    /// A finished transcription as the transcription log reports it, with what the log is
    /// searched by.
    /// </summary>
    public class LogRecord
    {
        public string UserPath { get; set; }
        public string ClientCode { get; set; }
        public DateTimeOffset DateTranscribed { get; set; }
        public TranscriptionReportEntry Entry { get; set; }
    }

    /// <summary>
    /// A user's credentials. The password expires PasswordLifetimeDays after it was last set;
    /// ResetKey is what a password reset must present.
    /// </summary>
    public class Login
    {
        public string Company { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public DateTime PasswordChanged { get; set; }
        public int PasswordLifetimeDays { get; set; }
        public string ResetKey { get; set; }
        public DateTime? LastLogin { get; set; }
        public List<Link> Links { get; } = new List<Link>();

        public int PasswordDaysLeft
        {
            get { return PasswordLifetimeDays - (int)(DateTime.UtcNow - PasswordChanged).TotalDays; }
        }
    }

    /// <summary>
    /// A program the service knows, with the newest version and the oldest one still allowed.
    /// </summary>
    public class ProgramRelease
    {
        public Version Latest { get; set; }
        public Version Minimum { get; set; }
    }

    public class Store
    {
        public const string NAMESPACE_Seed = "http://solridex.com/ShadowSync/StandIn";

        private static readonly XmlModelObjectSerializer serializer = new XmlModelObjectSerializer();

        public Dictionary<string, Resource> Resources { get; } = new Dictionary<string, Resource>(StringComparer.OrdinalIgnoreCase);
        public List<Login> Logins { get; } = new List<Login>();
        public Dictionary<int, ProgramRelease> Programs { get; } = new Dictionary<int, ProgramRelease>();
        public Dictionary<string, Login> Sessions { get; } = new Dictionary<string, Login>();

        /// <summary>
        /// The work items checked out: work item path to the path of the user who holds it.
        /// </summary>
        public Dictionary<string, string> Checkouts { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public List<LogRecord> Log { get; } = new List<LogRecord>();

        /// <summary>
        /// Addresses whose owners followed the link of a verification mail, and the key each sent
        /// mail carries (key to address).
        /// </summary>
        public HashSet<string> VerifiedEmails { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, string> EmailVerificationKeys { get; } = new Dictionary<string, string>();

        private int lastId = 100;

        // The program's transfers and timers send requests side by side, and even a read changes
        // the store (a feed is made on first use): one request at a time has it.
        private readonly SemaphoreSlim gate = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Runs the rest of the request's handling with the store to itself.
        /// </summary>
        public async Task RunExclusiveAsync(HttpContext context, RequestDelegate next)
        {
            await this.gate.WaitAsync(context.RequestAborted);
            try
            {
                await next(context);
            }
            finally
            {
                this.gate.Release();
            }
        }

        /// <summary>
        /// A new path beneath a collection, numbered past everything seeded.
        /// </summary>
        public string NewPath(string collectionPath)
        {
            return collectionPath + "/" + (++this.lastId).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The feed at the path, made empty when it does not exist yet.
        /// </summary>
        public List<string> GetFeedItems(string path)
        {
            Resource feed;
            if (!this.Resources.TryGetValue(path, out feed) || feed.Items == null)
            {
                feed = new Resource() { Items = new List<string>() };
                this.Resources[path] = feed;
            }
            return feed.Items;
        }

        public static Store Load(string seedPath)
        {
            var store = new Store();
            var folder = Path.GetDirectoryName(seedPath);
            var root = XDocument.Load(seedPath).Root;
            XNamespace ns = NAMESPACE_Seed;

            foreach (var element in root.Elements(ns + "Login"))
            {
                var login = new Login()
                {
                    Company = (string)element.Attribute("Company"),
                    User = (string)element.Attribute("User"),
                    Password = (string)element.Attribute("Password"),
                    PasswordChanged = DateTime.UtcNow.AddDays(-(int)element.Attribute("PasswordAgeDays")),
                    PasswordLifetimeDays = (int)element.Attribute("PasswordLifetimeDays"),
                    ResetKey = (string)element.Attribute("ResetKey")
                };
                var verifiedEmail = (string)element.Attribute("VerifiedEmail");
                if (verifiedEmail != null) store.VerifiedEmails.Add(verifiedEmail);
                login.Links.AddRange(ReadLinks(element));
                store.Logins.Add(login);
            }
            foreach (var element in root.Elements(ns + "Program"))
            {
                store.Programs[(int)element.Attribute("Id")] = new ProgramRelease()
                {
                    Latest = Version.Parse((string)element.Attribute("Latest")),
                    Minimum = Version.Parse((string)element.Attribute("Minimum"))
                };
            }
            foreach (var element in root.Elements(ns + "Entry"))
            {
                // Content that is not ShadowSync model XML (a header configuration) is held as it is.
                var content = element.Elements().Single(e => e.Name.Namespace != ns);
                var resource = new Resource() { Content = (content.Name.NamespaceName == XmlModelObjectSerializer.NAMESPACE_ShadowSync) ? ReadModel(content) : content };
                resource.Links.AddRange(ReadLinks(element));
                store.Resources[(string)element.Attribute("Path")] = resource;
            }
            foreach (var element in root.Elements(ns + "Feed"))
            {
                store.Resources[(string)element.Attribute("Path")] = new Resource()
                {
                    Items = element.Elements(ns + "Item").Select(i => (string)i.Attribute("Href")).ToList()
                };
            }
            foreach (var element in root.Elements(ns + "Media"))
            {
                store.Resources[(string)element.Attribute("Path")] = new Resource()
                {
                    MediaType = (string)element.Attribute("Type"),
                    Media = File.ReadAllBytes(Path.Combine(folder, (string)element.Attribute("File")))
                };
            }
            return store;
        }

        private static IEnumerable<Link> ReadLinks(XElement element)
        {
            return element.Elements(XName.Get("Link", NAMESPACE_Seed)).Select(l => new Link()
            {
                Rel = (string)l.Attribute("Rel") ?? "related",
                Title = (string)l.Attribute("Title"),
                Href = new Uri((string)l.Attribute("Href"), UriKind.Relative)
            });
        }

        /// <summary>
        /// Reads a ShadowSync model element into the model type of the same name.
        /// </summary>
        public static object ReadModel(XElement element)
        {
            var serializerType = GetSerializerType(element.Name.LocalName);
            // The serializers skip unknown elements asynchronously, which a reader over the tree itself
            // does not support, so the element is read back from its text.
            using (var reader = XmlReader.Create(new StringReader(element.ToString()), new XmlReaderSettings() { Async = true }))
            {
                reader.MoveToContent();
                var task = (Task)serializerType.GetMethod("DeserializeAsync").Invoke(serializer, new object[] { reader });
                task.GetAwaiter().GetResult();
                return task.GetType().GetProperty("Result").GetValue(task);
            }
        }

        /// <summary>
        /// Writes a model object as the ShadowSync element named after its type.
        /// </summary>
        public static XElement WriteModel(object model)
        {
            var name = model.GetType().Name;
            var document = new XDocument();
            using (var writer = document.CreateWriter())
            {
                writer.WriteStartElement(name, XmlModelObjectSerializer.NAMESPACE_ShadowSync);
                var task = (Task)GetSerializerType(name).GetMethod("SerializeAsync").Invoke(serializer, new object[] { model, writer });
                task.GetAwaiter().GetResult();
            }
            return document.Root;
        }

        private static Type GetSerializerType(string modelName)
        {
            var modelType = typeof(XmlModelObjectSerializer).Assembly.GetType("Solridex.ShadowSync.Model." + modelName, true);
            return typeof(IXmlSerializer<>).MakeGenericType(modelType);
        }
    }
}
