// Stand-in for the transcription web service: the HTTP side. It speaks the protocol that
// Solridex.InScribe.ServiceProxy.Proxy speaks (Atom entries and feeds whose content is ShadowSync
// model XML, links by title, a session key in the Authorization header) and computes every answer
// from what the Store holds and what the request sends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Solridex.Atom;
using Solridex.Atom.Serializer;
using Solridex.ShadowSync.Model;
using Solridex.ShadowSync.Model.Serializers;

namespace ShadowSyncServer
{
    public static partial class StandInServer
    {
        public const string NAMESPACE_Session = "http://solridex.com/ShadowSync/Session";
        public const string ENTRY_MEDIA_TYPE = "application/atom+xml;type=entry";
        public const string FEED_MEDIA_TYPE = "application/atom+xml;type=feed";

        /// <summary>
        /// Builds the server on the addresses given with --urls; the seed file defaults to
        /// Data/seed.xml beside the program.
        /// </summary>
        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            var app = builder.Build();
            var store = Store.Load(Path.Combine(AppContext.BaseDirectory, "Data", "seed.xml"));
            app.Use(store.RunExclusiveAsync);

            app.MapPost("/Sessions", context => LoginAsync(store, context));
            app.MapPost("/PasswordResets", context => ResetPasswordAsync(store, context));
            app.MapGet("/Programs/{id:int}", context => GetProgramAsync(store, context));
            app.MapGet("/Programs/{id:int}/Versions/{version}", context => GetProgramVersionAsync(store, context));
            app.MapGet("/EmailVerifications/{key}", context => VerifyEmail(store, context));
            MapUserRoutes(app, store);
            MapEditorPage(app);
            app.Map("/{**path}", context => HandleResourceAsync(store, context));
            return app;
        }

        #region Login

        private static async Task LoginAsync(Store store, HttpContext context)
        {
            var form = await context.Request.ReadFormAsync();
            var login = FindLogin(store, form["companyCode"], form["userCode"]);
            if (login == null || login.Password != form["password"])
            {
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                return;
            }

            string newPassword = form["newPassword"];
            if (!string.IsNullOrEmpty(newPassword))
            {
                login.Password = newPassword;
                login.PasswordChanged = DateTime.UtcNow;
            }

            // An expired password gets no key: nothing but a login with a new password can follow.
            bool isExpired = login.PasswordDaysLeft <= 0;
            string key = null;
            if (!isExpired)
            {
                key = Guid.NewGuid().ToString("N");
                store.Sessions[key] = login;
            }

            var session = new XElement(XName.Get("Session", NAMESPACE_Session),
                (key != null) ? new XElement(XName.Get("Key", NAMESPACE_Session), key) : null,
                new XElement(XName.Get("IsPasswordExpired", NAMESPACE_Session), isExpired),
                new XElement(XName.Get("PasswordDaysLeft", NAMESPACE_Session), Math.Max(0, login.PasswordDaysLeft)),
                new XElement(XName.Get("ServerId", NAMESPACE_Session), Environment.MachineName));
            if (login.LastLogin.HasValue)
            {
                session.Add(new XElement(XName.Get("LastLogin", NAMESPACE_Session), login.LastLogin.Value));
            }
            if (!isExpired) login.LastLogin = DateTime.UtcNow;

            var entry = new Entry() { Title = "Session", Content = new Content() { Type = "application/xml", Element = session } };
            entry.Links.AddRange(login.Links);
            await WriteAtomAsync(context, entry);
        }

        /// <summary>
        /// A reset comes in two requests. The first, without a key, stands for the service mailing
        /// the user's reset key (seeded, as no mail leaves here). The second, with that key, makes
        /// the key the password and expires it, so the next login must choose a new one.
        /// </summary>
        private static async Task ResetPasswordAsync(Store store, HttpContext context)
        {
            var form = await context.Request.ReadFormAsync();
            var login = FindLogin(store, form["companyCode"], form["userCode"]);
            string resetKey = form["resetKey"];
            if (login != null && login.ResetKey != null && string.IsNullOrEmpty(resetKey))
            {
                context.Response.StatusCode = StatusCodes.Status204NoContent;
                return;
            }
            if (login == null || login.ResetKey == null || login.ResetKey != resetKey)
            {
                context.Response.StatusCode = StatusCodes.Status403Forbidden;
                return;
            }
            login.Password = login.ResetKey;
            login.PasswordChanged = DateTime.MinValue;
            context.Response.StatusCode = StatusCodes.Status204NoContent;
        }

        private static Login FindLogin(Store store, string company, string user)
        {
            return store.Logins.FirstOrDefault(l =>
                string.Equals(l.Company, company, StringComparison.OrdinalIgnoreCase)
                && string.Equals(l.User, user, StringComparison.OrdinalIgnoreCase));
        }

        private static Login GetSessionLogin(Store store, HttpContext context)
        {
            string authorization = context.Request.Headers.Authorization;
            const string scheme = "SolridexSession ";
            Login login;
            if (authorization != null && authorization.StartsWith(scheme, StringComparison.Ordinal)
                && store.Sessions.TryGetValue(authorization.Substring(scheme.Length), out login))
            {
                return login;
            }
            return null;
        }

        #endregion

        #region Programs

        private static Task GetProgramAsync(Store store, HttpContext context)
        {
            int id = int.Parse((string)context.Request.RouteValues["id"], CultureInfo.InvariantCulture);
            if (!store.Programs.ContainsKey(id))
            {
                context.Response.StatusCode = StatusCodes.Status404NotFound;
                return Task.CompletedTask;
            }
            return WriteAtomAsync(context, ToEntry(context, context.Request.Path.Value.TrimStart('/'), new Resource() { Content = new Solridex.ShadowSync.Model.Program() }));
        }

        /// <summary>
        /// Tells a program's version whether a newer one exists and whether it is too old to run.
        /// </summary>
        private static Task GetProgramVersionAsync(Store store, HttpContext context)
        {
            int id = int.Parse((string)context.Request.RouteValues["id"], CultureInfo.InvariantCulture);
            ProgramRelease release;
            Version version;
            if (!store.Programs.TryGetValue(id, out release) || !Version.TryParse((string)context.Request.RouteValues["version"], out version))
            {
                context.Response.StatusCode = StatusCodes.Status404NotFound;
                return Task.CompletedTask;
            }
            var programVersion = new ProgramVersion()
            {
                VersionNumber = version.ToString(),
                IsUpgradeAvailable = version < release.Latest,
                IsUpgradeRequired = version < release.Minimum,
                Info = "Latest version: " + release.Latest
            };
            return WriteAtomAsync(context, ToEntry(context, context.Request.Path.Value.TrimStart('/'), new Resource() { Content = programVersion }));
        }

        #endregion

        #region Resources

        private static async Task HandleResourceAsync(Store store, HttpContext context)
        {
            var login = GetSessionLogin(store, context);
            if (login == null)
            {
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                return;
            }

            string path = context.Request.Path.Value.TrimStart('/');
            if (HttpMethods.IsPut(context.Request.Method) && IsPasswordOf(login, path))
            {
                // The body is the new password in the encoding its content type names.
                var encoding = Encoding.GetEncoding(context.Request.GetTypedHeaders().ContentType?.Charset.Value ?? "utf-8");
                using (var reader = new StreamReader(context.Request.Body, encoding))
                {
                    login.Password = await reader.ReadToEndAsync();
                }
                login.PasswordChanged = DateTime.UtcNow;
                context.Response.StatusCode = StatusCodes.Status204NoContent;
                return;
            }

            Resource resource;
            if (HttpMethods.IsPost(context.Request.Method) && path.EndsWith("/Search", StringComparison.OrdinalIgnoreCase))
            {
                await SearchAsync(store, context, path.Substring(0, path.Length - "/Search".Length));
                return;
            }
            if (!store.Resources.TryGetValue(path, out resource))
            {
                context.Response.StatusCode = StatusCodes.Status404NotFound;
                return;
            }
            if (HttpMethods.IsPost(context.Request.Method) && resource.Items != null)
            {
                await CreateAsync(store, context, path, await ReadModelAsync(context));
                return;
            }
            if (HttpMethods.IsPut(context.Request.Method))
            {
                await ReplaceAsync(store, context, path, resource);
                return;
            }
            if (!HttpMethods.IsGet(context.Request.Method))
            {
                context.Response.StatusCode = StatusCodes.Status405MethodNotAllowed;
                return;
            }

            if (resource.Media != null)
            {
                // Media nothing was written to yet (a new attachment) has no content to give.
                if (resource.Media.Length == 0)
                {
                    context.Response.StatusCode = StatusCodes.Status204NoContent;
                    return;
                }
                context.Response.ContentType = resource.MediaType;
                context.Response.ContentLength = resource.Media.Length;
                await context.Response.Body.WriteAsync(resource.Media, 0, resource.Media.Length);
            }
            else if (resource.Items != null)
            {
                await WriteFeedAsync(store, context, path, resource.Items);
            }
            else
            {
                await WriteAtomAsync(context, ToEntry(context, path, resource));
            }
        }

        private static Task WriteFeedAsync(Store store, HttpContext context, string path, IEnumerable<string> items)
        {
            var feed = new Feed() { Id = ToUri(context, path), Title = path };
            feed.Entries.AddRange(items.Where(store.Resources.ContainsKey).Select(i => ToEntry(context, i, store.Resources[i])));
            return WriteAtomAsync(context, feed);
        }

        /// <summary>
        /// A PUT replaces media with the bytes sent and an entry's model with the one sent, which
        /// must be of the same type; what it leaves empty stays what the entry held. A user's
        /// contact info is also the user's e-mail address and phones.
        /// </summary>
        private static async Task ReplaceAsync(Store store, HttpContext context, string path, Resource resource)
        {
            if (resource.Media != null)
            {
                using (var body = await ReadBodyAsync(context))
                {
                    resource.Media = body.ToArray();
                }
                resource.MediaType = context.Request.ContentType;
            }
            else
            {
                var model = await ReadModelAsync(context);
                if (resource.Content == null || model == null || model.GetType() != resource.Content.GetType())
                {
                    context.Response.StatusCode = StatusCodes.Status400BadRequest;
                    return;
                }
                KeepUnsent(model, resource.Content);
                resource.Content = model;
                var contactInfo = model as CompanyUserContactInfo;
                var user = store.Resources.Values.FirstOrDefault(r => r.Links.Any(l => l.Title == "ContactInfo" && l.Href.OriginalString == path))?.Content as CompanyUser;
                if (contactInfo != null && user != null)
                {
                    user.Email = contactInfo.Email;
                    user.Phone1 = contactInfo.Phone1;
                    user.Phone2 = contactInfo.Phone2;
                }
            }
            context.Response.StatusCode = StatusCodes.Status204NoContent;
        }

        /// <summary>
        /// The client sends back only what it may change: what it leaves empty stays what was held.
        /// </summary>
        private static void KeepUnsent(object sent, object held)
        {
            foreach (var property in sent.GetType().GetProperties().Where(p => p.CanWrite && p.GetValue(sent) == null))
            {
                property.SetValue(sent, property.GetValue(held));
            }
        }

        /// <summary>
        /// The password resource is the "Password" link of the signed-in user's own entry.
        /// </summary>
        private static bool IsPasswordOf(Login login, string path)
        {
            var user = login.Links.FirstOrDefault(l => l.Title == "User");
            return user != null && string.Equals(path, user.Href.OriginalString + "/Password", StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region Atom

        private static Entry ToEntry(HttpContext context, string path, Resource resource)
        {
            // Held XML (a header configuration) goes out as it is, text (a preview) as text.
            var element = resource.Content as XElement;
            var text = resource.Content as string;
            var entry = new Entry()
            {
                Id = ToUri(context, path),
                Title = (element != null) ? element.Name.LocalName : resource.Content.GetType().Name,
                Content = (text != null) ? new Content() { Type = "html", Text = text }
                    : new Content() { Type = "application/xml", Element = element ?? Store.WriteModel(resource.Content) }
            };
            entry.Links.AddRange(resource.Links);
            return entry;
        }

        /// <summary>
        /// Reads the model that the request's entry holds; content that is not ShadowSync model XML
        /// comes back as its element.
        /// </summary>
        private static async Task<object> ReadModelAsync(HttpContext context)
        {
            Document document;
            using (var body = await ReadBodyAsync(context))
            using (var reader = XmlReader.Create(body, new XmlReaderSettings() { Async = true }))
            {
                document = await new AtomXmlSerializer().DeserializeAsync(reader);
            }
            var element = (document as Entry)?.Content?.Element;
            if (element == null) return null;
            return (element.Name.NamespaceName == XmlModelObjectSerializer.NAMESPACE_ShadowSync) ? Store.ReadModel(element) : element;
        }

        /// <summary>
        /// The request body in memory: the readers below read synchronously, which the server's
        /// own stream does not allow.
        /// </summary>
        private static async Task<MemoryStream> ReadBodyAsync(HttpContext context)
        {
            var body = new MemoryStream();
            await context.Request.Body.CopyToAsync(body);
            body.Position = 0;
            return body;
        }

        private static Uri ToUri(HttpContext context, string path)
        {
            return new Uri(new Uri(string.Format(CultureInfo.InvariantCulture, "{0}://{1}/", context.Request.Scheme, context.Request.Host)), path);
        }

        /// <summary>
        /// Writes the document with every link made absolute against this server's address.
        /// </summary>
        private static async Task WriteAtomAsync(HttpContext context, Document document)
        {
            var documents = new List<Document>() { document };
            var feed = document as Feed;
            if (feed != null) documents.AddRange(feed.Entries);
            foreach (var item in documents)
            {
                item.Links = item.Links.Select(l => new Link() { Rel = l.Rel, Title = l.Title, Type = l.Type, Href = l.Href.IsAbsoluteUri ? l.Href : ToUri(context, l.Href.OriginalString) }).ToList();
            }

            context.Response.ContentType = (feed != null) ? FEED_MEDIA_TYPE : ENTRY_MEDIA_TYPE;
            await using (var writer = XmlWriter.Create(context.Response.Body, new XmlWriterSettings() { Async = true, CloseOutput = false }))
            {
                await new AtomXmlSerializer().SerializeAsync(document, writer);
            }
        }

        #endregion
    }
}
