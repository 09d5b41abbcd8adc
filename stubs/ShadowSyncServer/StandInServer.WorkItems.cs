// Stand-in for the transcription web service: the signed-in user's own operations (checking work
// items out and in, finished transcription packages, previews and their counts, the transcription
// log, e-mail verification). Every answer is worked out from the Store and the request.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Solridex.Atom;
using Solridex.ShadowSync;
using Solridex.ShadowSync.Model;

namespace ShadowSyncServer
{
    public static partial class StandInServer
    {
        // Work items waiting to be transcribed, in the order they are handed out.
        private const string POOL_PATH = "Pool";
        private const string WORKITEMS_PATH = "WorkItems/";
        private const string ALL_CHARACTERS_COUNT_TYPE = "http://atom.solridex.com/CharacterCountType/AllCharacters";
        // The characters that make one line of a count.
        private const int CHARACTERS_PER_LINE = 65;

        private static void MapUserRoutes(WebApplication app, Store store)
        {
            app.MapGet("/" + POOL_PATH, context => ForUserAsync(store, context, GetPoolAsync));
            app.MapGet("/Users/{user}/PoolCounts", context => ForUserAsync(store, context, GetPoolCountsAsync));
            app.MapPost("/Users/{user}/QAFeedbackCounts", context => ForUserAsync(store, context, PostFeedbackCountsAsync));
            app.MapPost("/Users/{user}/CheckoutWorkItems", context => ForUserAsync(store, context, CheckoutAsync));
            app.MapPost("/Users/{user}/WorkItems", context => ForUserAsync(store, context, PostWorkItemAsync));
            app.MapDelete("/Users/{user}/WorkItems", context => ForUserAsync(store, context, CheckInAllAsync));
            app.MapGet("/Users/{user}/WorkItems/{id}", context => ForUserAsync(store, context, GetCheckedOutAsync));
            app.MapPut("/Users/{user}/WorkItems/{id}", context => ForUserAsync(store, context, PutCheckedOutAsync));
            app.MapDelete("/Users/{user}/WorkItems/{id}", context => ForUserAsync(store, context, CheckInAsync));
            app.MapPost("/Users/{user}/IncomingPackages", context => ForUserAsync(store, context, ReceivePackageAsync));
            app.MapPost("/Users/{user}/TranscriptionPreviews", context => ForUserAsync(store, context, PostPreviewAsync));
            app.MapDelete("/Users/{user}/TranscriptionPreviews/{id}", context => ForUserAsync(store, context, DeletePreviewAsync));
            app.MapPost("/Users/{user}/TranscriptionLog", context => ForUserAsync(store, context, SearchLogAsync));
            app.MapGet("/Users/{user}/EmailVerificationStatus", context => ForUserAsync(store, context, GetEmailVerificationStatusAsync));
            app.MapPost("/Users/{user}/EmailVerificationStatus", context => ForUserAsync(store, context, SendEmailVerificationAsync));
        }

        /// <summary>
        /// Runs the handler for the user the path names, who must be the session's own user.
        /// </summary>
        private static Task ForUserAsync(Store store, HttpContext context, Func<Store, HttpContext, string, Task> handler)
        {
            var login = GetSessionLogin(store, context);
            if (login == null)
            {
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                return Task.CompletedTask;
            }
            // A route without a user (the pool) is the session user's own view.
            var userLink = login.Links.First(l => l.Title == "User");
            string userPath = context.Request.RouteValues.ContainsKey("user") ? "Users/" + (string)context.Request.RouteValues["user"] : userLink.Href.OriginalString;
            if (!string.Equals(userLink.Href.OriginalString, userPath, StringComparison.OrdinalIgnoreCase))
            {
                context.Response.StatusCode = StatusCodes.Status403Forbidden;
                return Task.CompletedTask;
            }
            return handler(store, context, userPath);
        }

        #region Pool

        private static List<string> GetFreeWorkItems(Store store)
        {
            return store.GetFeedItems(POOL_PATH).Where(p => store.Resources.ContainsKey(p) && !store.Checkouts.ContainsKey(p)).ToList();
        }

        /// <summary>
        /// The pool shows the work items that nobody holds.
        /// </summary>
        private static Task GetPoolAsync(Store store, HttpContext context, string userPath)
        {
            return WriteFeedAsync(store, context, POOL_PATH, GetFreeWorkItems(store));
        }

        private static Task GetPoolCountsAsync(Store store, HttpContext context, string userPath)
        {
            var counts = new PoolCounts() { PoolCount = GetFreeWorkItems(store).Count, LastChecked = DateTimeOffset.UtcNow };
            return WriteAtomAsync(context, ToEntry(context, context.Request.Path.Value.TrimStart('/'), new Resource() { Content = counts }));
        }

        /// <summary>
        /// Counts the QA feedback the user has not seen: the held feedback counts when their newest
        /// item came after the time the client last checked, else none.
        /// </summary>
        private static async Task PostFeedbackCountsAsync(Store store, HttpContext context, string userPath)
        {
            var asked = await ReadModelAsync(context) as FeedbackCounts;
            Resource resource;
            if (asked == null || !store.Resources.TryGetValue(userPath + "/QAFeedbackCounts", out resource))
            {
                context.Response.StatusCode = asked == null ? StatusCodes.Status400BadRequest : StatusCodes.Status404NotFound;
                return;
            }
            var held = (FeedbackCounts)resource.Content;
            bool isNew = asked.LastChecked == null || held.NewestItemDate > asked.LastChecked;
            var counts = new FeedbackCounts() { FeedbackCount = isNew ? held.FeedbackCount : 0, NewestItemDate = held.NewestItemDate, LastChecked = DateTimeOffset.UtcNow };
            await WriteAtomAsync(context, ToEntry(context, userPath + "/QAFeedbackCounts", new Resource() { Content = counts }));
        }

        #endregion

        #region Work items

        /// <summary>
        /// Hands out the first work item of the pool that nobody holds and that is not among the
        /// ones the client says it already has; a correction checkout takes only the work item of
        /// the transcription it corrects. No such work item answers 204.
        /// </summary>
        private static async Task CheckoutAsync(Store store, HttpContext context, string userPath)
        {
            var checkout = await ReadModelAsync(context) as Checkout;
            if (checkout == null)
            {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                return;
            }
            var local = new HashSet<Uri>(checkout.LocalWorkItems ?? new List<Uri>());
            var next = store.GetFeedItems(POOL_PATH).FirstOrDefault(p =>
                store.Resources.ContainsKey(p) && !store.Checkouts.ContainsKey(p) && !local.Contains(ToUri(context, p))
                && (checkout.CorrectionItem == null || ((WorkItem)store.Resources[p].Content).TranscriptionID == checkout.CorrectionItem.OriginalTranscriptionID));
            if (next == null)
            {
                context.Response.StatusCode = StatusCodes.Status204NoContent;
                return;
            }
            CheckOut(store, next, userPath);
            await WriteAtomAsync(context, ToEntry(context, next, store.Resources[next]));
        }

        /// <summary>
        /// The holder's copy of a work item (its edit-media link) is where it is checked in, updated
        /// and looked for.
        /// </summary>
        private static void CheckOut(Store store, string workItemPath, string userPath)
        {
            store.Checkouts[workItemPath] = userPath;
            store.GetFeedItems(userPath + "/WorkItems").Add(workItemPath);
            var editMedia = userPath + "/" + workItemPath;
            var resource = store.Resources[workItemPath];
            resource.Links.Add(new Link() { Rel = "edit-media", Href = new Uri(editMedia, UriKind.Relative) });
            AddToHistory(store, workItemPath, resource, userPath);
        }

        /// <summary>
        /// A work item's history lists each user who has held it.
        /// </summary>
        private static void AddToHistory(Store store, string workItemPath, Resource resource, string userPath)
        {
            var history = workItemPath + "/History";
            if (!resource.Links.Any(l => l.Title == "WorkItemHistory"))
            {
                resource.Links.Add(new Link() { Rel = "related", Title = "WorkItemHistory", Href = new Uri(history, UriKind.Relative) });
            }
            var user = store.Resources[userPath].Content as CompanyUser;
            var entryPath = history + "/" + userPath.Substring(userPath.LastIndexOf('/') + 1);
            if (user == null || store.Resources.ContainsKey(entryPath)) return;
            store.Resources[entryPath] = new Resource()
            {
                Content = new WorkItemLogEntry()
                {
                    UserId = user.UserId,
                    UserName = user.UserName,
                    Name = user.Name,
                    Initials = string.Concat(new[] { user.Name?.First, user.Name?.Last }.Where(n => !string.IsNullOrEmpty(n)).Select(n => n.Substring(0, 1)))
                }
            };
            store.GetFeedItems(history).Add(entryPath);
        }

        private static void Release(Store store, string workItemPath)
        {
            string userPath;
            if (!store.Checkouts.Remove(workItemPath, out userPath)) return;
            store.GetFeedItems(userPath + "/WorkItems").Remove(workItemPath);
            store.Resources[workItemPath].Links.RemoveAll(l => l.Rel == "edit-media");
        }

        /// <summary>
        /// The work item the route names when this user holds it, else null with 404 set.
        /// </summary>
        private static string GetHeldWorkItem(Store store, HttpContext context, string userPath)
        {
            string workItemPath = WORKITEMS_PATH + (string)context.Request.RouteValues["id"];
            string holder;
            if (store.Checkouts.TryGetValue(workItemPath, out holder) && holder == userPath) return workItemPath;
            context.Response.StatusCode = StatusCodes.Status404NotFound;
            return null;
        }

        private static Task GetCheckedOutAsync(Store store, HttpContext context, string userPath)
        {
            var workItemPath = GetHeldWorkItem(store, context, userPath);
            return (workItemPath == null) ? Task.CompletedTask : WriteAtomAsync(context, ToEntry(context, workItemPath, store.Resources[workItemPath]));
        }

        /// <summary>
        /// Updates the held work item; one put back invalidated leaves its holder and the pool.
        /// </summary>
        private static async Task PutCheckedOutAsync(Store store, HttpContext context, string userPath)
        {
            var workItemPath = GetHeldWorkItem(store, context, userPath);
            if (workItemPath == null) return;
            await ReplaceAsync(store, context, workItemPath, store.Resources[workItemPath]);
            if (((WorkItem)store.Resources[workItemPath].Content).IsInvalidated == true)
            {
                Release(store, workItemPath);
                store.GetFeedItems(POOL_PATH).Remove(workItemPath);
            }
        }

        private static Task CheckInAsync(Store store, HttpContext context, string userPath)
        {
            var workItemPath = GetHeldWorkItem(store, context, userPath);
            if (workItemPath != null)
            {
                Release(store, workItemPath);
                context.Response.StatusCode = StatusCodes.Status204NoContent;
            }
            return Task.CompletedTask;
        }

        private static Task CheckInAllAsync(Store store, HttpContext context, string userPath)
        {
            foreach (var workItemPath in store.GetFeedItems(userPath + "/WorkItems").ToList())
            {
                Release(store, workItemPath);
            }
            context.Response.StatusCode = StatusCodes.Status204NoContent;
            return Task.CompletedTask;
        }

        /// <summary>
        /// A work item the client makes itself (no dictation) is held by that user at once, with an
        /// empty transcription to upload to.
        /// </summary>
        private static async Task PostWorkItemAsync(Store store, HttpContext context, string userPath)
        {
            var workItem = await ReadModelAsync(context) as WorkItem;
            if (workItem == null)
            {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                return;
            }
            var path = store.NewPath(WORKITEMS_PATH.TrimEnd('/'));
            var resource = new Resource() { Content = workItem };
            resource.Links.Add(new Link() { Rel = "related", Title = "Transcription", Href = new Uri(path + "/Transcription", UriKind.Relative) });
            store.Resources[path] = resource;
            store.Resources[path + "/Transcription"] = new Resource() { Media = Array.Empty<byte>(), MediaType = "text/html" };
            CheckOut(store, path, userPath);
            context.Response.StatusCode = StatusCodes.Status201Created;
            await WriteAtomAsync(context, ToEntry(context, path, resource));
        }

        /// <summary>
        /// Takes a transcription package for a work item the user holds (found by its transcription
        /// id): the work item takes the values sent and the transcription is replaced. A completed
        /// work item leaves the pool and its holder and goes into the transcription log.
        /// </summary>
        private static async Task ReceivePackageAsync(Store store, HttpContext context, string userPath)
        {
            TranscriptionPackage package;
            try
            {
                using (var body = await ReadBodyAsync(context))
                {
                    package = await TranscriptionPackage.ReadPackageAsync(body);
                }
            }
            catch (Exception e) when (e is InvalidOperationException || e is IOException || e is System.Xml.XmlException)
            {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                return;
            }

            var workItemPath = store.GetFeedItems(userPath + "/WorkItems").FirstOrDefault(p =>
                ((WorkItem)store.Resources[p].Content).TranscriptionID == package.WorkItem.TranscriptionID);
            if (workItemPath == null)
            {
                context.Response.StatusCode = StatusCodes.Status404NotFound;
                return;
            }

            var resource = store.Resources[workItemPath];
            // What the package leaves empty (the receipt code, the priority, ...) stays what the
            // work item had.
            KeepUnsent(package.WorkItem, resource.Content);
            resource.Content = package.WorkItem;
            var transcription = resource.Links.FirstOrDefault(l => l.Title == "Transcription");
            if (transcription != null)
            {
                store.Resources[transcription.Href.OriginalString] = new Resource()
                {
                    Media = Encoding.UTF8.GetBytes(package.Content),
                    MediaType = package.ContentMediaType.MediaType
                };
            }

            if (package.WorkItem.IsCompleted == true)
            {
                Release(store, workItemPath);
                store.GetFeedItems(POOL_PATH).Remove(workItemPath);
                store.Log.Add(ToLogRecord(store, userPath, package.WorkItem, package.Content));
                AddTranscription(store, package.WorkItem);
            }
            context.Response.StatusCode = StatusCodes.Status204NoContent;
        }

        private static LogRecord ToLogRecord(Store store, string userPath, WorkItem workItem, string content)
        {
            var name = workItem.Patient?.Name;
            return new LogRecord()
            {
                UserPath = userPath,
                ClientCode = FindName<Client>(store, workItem.Client, c => c.Id, c => c.Code),
                DateTranscribed = DateTimeOffset.UtcNow,
                Entry = new TranscriptionReportEntry()
                {
                    TranscriptionId = workItem.TranscriptionID,
                    ReceiptCode = workItem.ReceiptCode,
                    PatientId = workItem.Patient?.Code,
                    PatientName = name?.FullName ?? ((name != null) ? name.Last + ", " + name.First : null),
                    DocumentType = FindName<DocumentType>(store, workItem.DocumentType, d => d.Id, d => d.Name),
                    Location = FindName<Location>(store, workItem.Location, l => l.Id, l => l.Name),
                    Author = FindName<ClientUser>(store, workItem.Author, u => u.Id, u => u.Name?.FullName),
                    Lines = CountLines(CountCharacters(content)),
                    QTLines = 0,
                    IsStat = workItem.Priority == 1
                }
            };
        }

        /// <summary>
        /// The name of the held record of that type with that id (a client's code, an author's
        /// full name, ...), as the log shows it.
        /// </summary>
        private static string FindName<T>(Store store, Uri id, Func<T, Uri> getId, Func<T, string> getName)
        {
            return store.Resources.Values.Select(r => r.Content).OfType<T>().Where(i => id != null && getId(i) == id).Select(getName).FirstOrDefault();
        }

        /// <summary>
        /// A finished work item becomes a transcription that the transcription search finds.
        /// </summary>
        private static void AddTranscription(Store store, WorkItem workItem)
        {
            var path = "Transcriptions/" + workItem.TranscriptionID?.ToString(CultureInfo.InvariantCulture);
            store.Resources[path] = new Resource()
            {
                Content = new Transcription()
                {
                    Id = workItem.TranscriptionID,
                    ReceiptCode = workItem.ReceiptCode,
                    Patient = workItem.Patient,
                    DateDictated = workItem.DateDictated,
                    AppointmentDate = workItem.AppointmentDate,
                    Data = workItem.Data
                }
            };
            var transcriptions = store.GetFeedItems("Transcriptions");
            if (!transcriptions.Contains(path)) transcriptions.Add(path);
        }

        /// <summary>
        /// The user's finished transcriptions for the client code asked for, transcribed (which is
        /// also when the stand-in delivers them) within the ranges asked for.
        /// </summary>
        private static async Task SearchLogAsync(Store store, HttpContext context, string userPath)
        {
            var search = await ReadModelAsync(context) as TranscriptionReportSearch;
            if (search == null)
            {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                return;
            }
            var path = userPath + "/TranscriptionLog";
            var feed = new Feed() { Id = ToUri(context, path), Title = path };
            feed.Entries.AddRange(store.Log
                .Where(r => r.UserPath == userPath
                    && (search.ClientCode == null || string.Equals(search.ClientCode, r.ClientCode, StringComparison.OrdinalIgnoreCase))
                    && MatchesValue(search.DateTranscribed ?? new DateRangeConstruct(), r.DateTranscribed)
                    && MatchesValue(search.DateDelivered ?? new DateRangeConstruct(), r.DateTranscribed))
                .Select(r => ToEntry(context, path + "/" + r.Entry.TranscriptionId, new Resource() { Content = r.Entry })));
            await WriteAtomAsync(context, feed);
        }

        #endregion

        #region Previews

        /// <summary>
        /// Renders a preview from the posted zip ("Data" the WorkItem, "Content" the document) and
        /// keeps it with its counts until it is deleted.
        /// </summary>
        private static async Task PostPreviewAsync(Store store, HttpContext context, string userPath)
        {
            WorkItem workItem;
            string document;
            string documentType;
            try
            {
                using (var body = await ReadBodyAsync(context))
                using (var zip = new ZipArchive(body, ZipArchiveMode.Read))
                {
                    using (var data = zip.GetEntry("Data").Open())
                    {
                        workItem = (WorkItem)Store.ReadModel(XElement.Load(data));
                    }
                    using (var reader = new StreamReader(zip.GetEntry("Content").Open(), Encoding.UTF8))
                    {
                        document = reader.ReadToEnd();
                    }
                    documentType = GetZipContentType(zip, "Content") ?? "text/html";
                }
            }
            catch (Exception e) when (e is InvalidDataException || e is NullReferenceException || e is System.Xml.XmlException || e is InvalidCastException)
            {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                return;
            }

            var path = store.NewPath(userPath + "/TranscriptionPreviews");
            var html = RenderPreview(workItem, document, documentType);
            var preview = new Resource() { Content = html };
            preview.Links.Add(new Link() { Rel = "related", Title = "TranscriptionPreview", Href = new Uri(path, UriKind.Relative) });
            preview.Links.Add(new Link() { Rel = "related", Title = "TranscriptionPreviewContent", Href = new Uri(path + "/Content", UriKind.Relative) });
            preview.Links.Add(new Link() { Rel = "related", Title = "TranscriptionPreviewCounts", Href = new Uri(path + "/Counts", UriKind.Relative) });
            store.Resources[path] = preview;
            store.Resources[path + "/Content"] = new Resource() { Media = Encoding.UTF8.GetBytes(html), MediaType = "text/html" };

            int characters = CountCharacters(document);
            store.Resources[path + "/Counts"] = new Resource()
            {
                Content = new TranscriptionCounts()
                {
                    CharacterCountType = new Uri(ALL_CHARACTERS_COUNT_TYPE),
                    CharactersPerUnit = CHARACTERS_PER_LINE,
                    TotalCharacterCount = characters,
                    StandardCharacterCount = characters,
                    QTCharacterCount = 0,
                    TotalLineCount = CountLines(characters),
                    StandardLineCount = CountLines(characters),
                    QTLineCount = 0,
                    UseAAMT = false,
                    UseQT = false
                }
            };
            context.Response.StatusCode = StatusCodes.Status201Created;
            await WriteAtomAsync(context, ToEntry(context, path, preview));
        }

        private static Task DeletePreviewAsync(Store store, HttpContext context, string userPath)
        {
            var path = userPath + "/TranscriptionPreviews/" + (string)context.Request.RouteValues["id"];
            context.Response.StatusCode = store.Resources.Remove(path) ? StatusCodes.Status204NoContent : StatusCodes.Status404NotFound;
            store.Resources.Remove(path + "/Content");
            store.Resources.Remove(path + "/Counts");
            return Task.CompletedTask;
        }

        /// <summary>
        /// The type that the zip's content-types part gives the entry, if any.
        /// </summary>
        private static string GetZipContentType(ZipArchive zip, string entryName)
        {
            var types = zip.GetEntry("[Content_Types].xml");
            if (types == null) return null;
            using (var stream = types.Open())
            {
                return XElement.Load(stream).Elements()
                    .Where(e => e.Name.LocalName == "Override" && (string)e.Attribute("PartName") == "/" + entryName)
                    .Select(e => ((string)e.Attribute("ContentType")).Split(';')[0].Trim())
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// A page with the patient's header above the document (HTML as it is, other text escaped).
        /// </summary>
        private static string RenderPreview(WorkItem workItem, string document, string documentType)
        {
            var patient = workItem.Patient ?? new Patient();
            var body = (documentType == "text/html") ? document : "<pre>" + WebUtility.HtmlEncode(document) + "</pre>";
            return string.Format(CultureInfo.InvariantCulture,
                "<!DOCTYPE html><html><head><meta charset=\"utf-8\" /></head><body><table>"
                + "<tr><td>Patient:</td><td>{0}</td><td>MRN:</td><td>{1}</td></tr>"
                + "<tr><td>Date of birth:</td><td>{2:d}</td><td>Date of service:</td><td>{3:d}</td></tr>"
                + "</table>{4}</body></html>",
                WebUtility.HtmlEncode(patient.Name?.FullName ?? patient.Name?.Last), WebUtility.HtmlEncode(patient.Code),
                patient.Birthdate, workItem.AppointmentDate, body);
        }

        /// <summary>
        /// The characters of the document's text: tags dropped, entities decoded, runs of white
        /// space counted as one.
        /// </summary>
        private static int CountCharacters(string document)
        {
            var text = WebUtility.HtmlDecode(Regex.Replace(document ?? string.Empty, "<[^>]*>", " "));
            return Regex.Replace(text, @"\s+", " ").Trim().Length;
        }

        private static int CountLines(int characters)
        {
            return (characters + CHARACTERS_PER_LINE - 1) / CHARACTERS_PER_LINE;
        }

        #endregion

        #region E-mail verification

        // The states the verification status reports; 3 is the one the program treats as verified.
        private const int EMAIL_NONE = 0;
        private const int EMAIL_NOT_VERIFIED = 1;
        private const int EMAIL_SENT = 2;
        private const int EMAIL_VERIFIED = 3;

        private static string GetContactEmail(Store store, string userPath)
        {
            Resource contactInfo;
            return store.Resources.TryGetValue(userPath + "/ContactInfo", out contactInfo) ? (contactInfo.Content as CompanyUserContactInfo)?.Email : null;
        }

        private static Task GetEmailVerificationStatusAsync(Store store, HttpContext context, string userPath)
        {
            var email = GetContactEmail(store, userPath);
            int status = string.IsNullOrEmpty(email) ? EMAIL_NONE
                : store.VerifiedEmails.Contains(email) ? EMAIL_VERIFIED
                : store.EmailVerificationKeys.ContainsValue(email) ? EMAIL_SENT
                : EMAIL_NOT_VERIFIED;
            context.Response.ContentType = "text/plain";
            return context.Response.WriteAsync(status.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// "Sends" the mail by writing its verification link to the console; following the link
        /// verifies the address.
        /// </summary>
        private static Task SendEmailVerificationAsync(Store store, HttpContext context, string userPath)
        {
            var email = GetContactEmail(store, userPath);
            if (string.IsNullOrEmpty(email))
            {
                context.Response.StatusCode = StatusCodes.Status409Conflict;
                return Task.CompletedTask;
            }
            var key = Guid.NewGuid().ToString("N");
            store.EmailVerificationKeys[key] = email;
            Console.WriteLine("Verification mail to {0}: {1}", email, ToUri(context, "EmailVerifications/" + key));
            context.Response.StatusCode = StatusCodes.Status204NoContent;
            return Task.CompletedTask;
        }

        private static Task VerifyEmail(Store store, HttpContext context)
        {
            string email;
            if (!store.EmailVerificationKeys.Remove((string)context.Request.RouteValues["key"], out email))
            {
                context.Response.StatusCode = StatusCodes.Status404NotFound;
                return Task.CompletedTask;
            }
            store.VerifiedEmails.Add(email);
            context.Response.ContentType = "text/plain";
            return context.Response.WriteAsync(email + " is verified.");
        }

        #endregion
    }
}
