// Stand-in for the transcription web service: searches and creates over the records it holds
// (patients, appointments, associates, templates, header configurations, transcriptions, tickets,
// problem lists). A search filters the entries of a held feed by what the request sends.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Http;
using Solridex.Atom;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.Model.HeaderConfiguration.Searching;
using Solridex.ShadowSync.Model;

namespace ShadowSyncServer
{
    public static partial class StandInServer
    {
        // The data classes that a query's and a row's field data can hold.
        private static readonly Type[] dataTypes =
        {
            typeof(TextData), typeof(IntegerData), typeof(DateData), typeof(TimeData), typeof(MomentData), typeof(UriData), typeof(NameData)
        };

        // A search criterion whose name differs from the held record's member of the same meaning.
        private static readonly Dictionary<string, string> heldNames = new Dictionary<string, string>()
        {
            { "TID", "Id" }, { "Clinician", "User" }, { "AdditionalAuthenticator", "Authorizers" }
        };

        /// <summary>
        /// POST on "X/Search" answers the entries of the feed X that match the model sent.
        /// </summary>
        private static async Task SearchAsync(Store store, HttpContext context, string feedPath)
        {
            Resource feed;
            if (!store.Resources.TryGetValue(feedPath, out feed) || feed.Items == null)
            {
                context.Response.StatusCode = StatusCodes.Status404NotFound;
                return;
            }
            var held = feed.Items.Where(store.Resources.ContainsKey).ToList();
            var filter = await ReadModelAsync(context);
            var element = filter as XElement;
            var appointmentSearch = filter as AppointmentSearch;
            IEnumerable<string> found;
            if (filter == null)
            {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                return;
            }
            else if (element != null && element.Name.LocalName == "SelectionCriteria")
            {
                found = SelectHeaderConfigurations(store, element, held);
            }
            else if (element != null)
            {
                await SearchArtifactsAsync(store, context, element, held);
                return;
            }
            else if (appointmentSearch != null)
            {
                found = held.Where(p => Matches(appointmentSearch.Criteria, store.Resources[p].Content, appointmentSearch.MatchAnyCriteria == true));
            }
            else
            {
                found = held.Where(p => Matches(filter, store.Resources[p].Content, false));
            }
            await WriteFeedAsync(store, context, feedPath + "/Search", found.ToList());
        }

        /// <summary>
        /// True when the held record meets every criterion set in the filter (any one, when
        /// matchAny). Criteria the record has no member for are not held here and are passed over.
        /// </summary>
        private static bool Matches(object filter, object held, bool matchAny)
        {
            if (filter == null) return true;
            if (held == null) return false;
            var results = new List<bool>();
            foreach (var property in filter.GetType().GetProperties())
            {
                var value = property.GetValue(filter);
                string name;
                var heldProperty = held.GetType().GetProperty(heldNames.TryGetValue(property.Name, out name) ? name : property.Name);
                if (value == null || value is IList || heldProperty == null) continue;
                results.Add(MatchesValue(value, heldProperty.GetValue(held)));
            }
            return (results.Count == 0) || (matchAny ? results.Any(r => r) : results.All(r => r));
        }

        /// <summary>
        /// Text matches the start of the held text whatever its case, a date the same day, a range
        /// the moments within it, a URI the held record (or list) with that id, and a model object
        /// the held one criterion by criterion.
        /// </summary>
        private static bool MatchesValue(object value, object held)
        {
            if (held == null) return false;
            var text = value as string;
            var range = value as DateRangeConstruct;
            var uri = value as Uri;
            if (text != null) return Convert.ToString(held, CultureInfo.InvariantCulture).StartsWith(text.Trim(), StringComparison.OrdinalIgnoreCase);
            if (range != null) return held is DateTimeOffset && (range.Start == null || (DateTimeOffset)held >= range.Start) && (range.End == null || (DateTimeOffset)held <= range.End);
            if (value is DateTimeOffset) return held is DateTimeOffset && ((DateTimeOffset)value).Date == ((DateTimeOffset)held).Date;
            if (uri != null && held is IEnumerable<Uri>) return ((IEnumerable<Uri>)held).Contains(uri);
            if (uri != null && !(held is Uri)) return uri.Equals(held.GetType().GetProperty("Id")?.GetValue(held));
            if (value.GetType().Namespace == typeof(Patient).Namespace && value.GetType().IsClass) return Matches(value, held, false);
            return value.Equals(held);
        }

        /// <summary>
        /// The header configurations that the document types the criteria name link to; with no
        /// document type named, all of them.
        /// </summary>
        private static IEnumerable<string> SelectHeaderConfigurations(Store store, XElement criteria, List<string> held)
        {
            var documentType = (string)criteria.Elements().FirstOrDefault(e => e.Name.LocalName == "DocumentType");
            if (string.IsNullOrEmpty(documentType)) return held;
            var id = new Uri(documentType);
            return store.Resources.Values
                .Where(r => (r.Content as DocumentType)?.Id == id)
                .SelectMany(r => r.Links.Where(l => l.Title == "HeaderConfiguration").Select(l => l.Href.OriginalString))
                .Where(held.Contains)
                .Distinct(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// An artifact search over held patients: each patient that meets the query's patient
        /// parameters and filters gives a row with the columns asked for.
        /// </summary>
        private static async Task SearchArtifactsAsync(Store store, HttpContext context, XElement element, List<string> held)
        {
            Query query;
            try
            {
                using (var reader = element.CreateReader())
                {
                    query = (Query)new DataContractSerializer(typeof(Query), dataTypes).ReadObject(reader);
                }
            }
            catch (SerializationException)
            {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                return;
            }

            var conditions = (query.Parameters ?? new List<QueryParameterFieldData>())
                .Concat((query.Filters ?? new List<FieldData>()).Select(f => new QueryParameterFieldData() { Field = f.Field, Data = f.Data }))
                .Where(c => c.Field?.Source == Sources.Patient).ToList();
            var columns = (query.Columns ?? new List<Field>()).Where(c => c.Source == Sources.Patient).ToList();
            var feed = new Feed() { Id = ToUri(context, context.Request.Path.Value.TrimStart('/')), Title = "Artifacts" };
            if (query.Sources == null || query.Sources.Contains(Sources.Patient))
            {
                foreach (var path in held)
                {
                    var patient = store.Resources[path].Content as Patient;
                    var id = ToUri(context, path);
                    if (patient == null || !conditions.All(c => MatchesParameter(c, GetPatientData(patient, c.Field.Attribute, id)))) continue;

                    var row = new Row()
                    {
                        Id = id,
                        Source = Sources.Patient,
                        Fields = columns.Select(c => new FieldData() { Field = c, Data = GetPatientData(patient, c.Attribute, id) }).ToList()
                    };
                    var document = new XDocument();
                    using (var writer = document.CreateWriter())
                    {
                        new DataContractSerializer(typeof(Row), dataTypes).WriteObject(writer, row);
                    }
                    feed.Entries.Add(ToEntry(context, path, new Resource() { Content = document.Root }));
                }
            }
            await WriteAtomAsync(context, feed);
        }

        /// <summary>
        /// A patient's value for a header configuration patient field.
        /// </summary>
        private static IData GetPatientData(Patient patient, string attribute, Uri id)
        {
            switch (attribute)
            {
                case nameof(PatientFieldProperty.Id): return new TextData() { Data = patient.Code };
                case nameof(PatientFieldProperty.FirstName): return new TextData() { Data = patient.Name?.First };
                case nameof(PatientFieldProperty.LastName): return new TextData() { Data = patient.Name?.Last };
                case nameof(PatientFieldProperty.FullName): return new TextData() { Data = patient.Name?.FullName };
                case nameof(PatientFieldProperty.Gender): return new TextData() { Data = patient.Gender };
                case nameof(PatientFieldProperty.Birthdate): return new DateData() { Data = patient.Birthdate?.Date };
                case nameof(PatientFieldProperty.AppointmentDate): return new DateData() { Data = patient.AppointmentDate?.Date };
                case nameof(PatientFieldProperty.AppointmentTime): return new TimeData() { Data = patient.AppointmentDate?.TimeOfDay };
                case nameof(PatientFieldProperty.URI): return new UriData() { Data = id };
                default: return null;
            }
        }

        /// <summary>
        /// Text matches the start of the held text whatever its case, other data the same value;
        /// Minimum and MaximumExclusive bound the held value.
        /// </summary>
        private static bool MatchesParameter(QueryParameterFieldData parameter, IData held)
        {
            if (parameter.Data == null) return true;
            if (held == null) return false;
            var text = parameter.Data as TextData;
            if (parameter.Operator == QueryParameterFieldDataOperator.Match)
            {
                return (text != null) ? ((held as TextData)?.Data ?? string.Empty).StartsWith(text.Data ?? string.Empty, StringComparison.OrdinalIgnoreCase) : parameter.Data.Equals(held);
            }
            var bound = GetValue(parameter.Data);
            var value = GetValue(held);
            if (bound == null || value == null || bound.GetType() != value.GetType()) return false;
            int comparison = value.CompareTo(bound);
            return (parameter.Operator == QueryParameterFieldDataOperator.Minimum) ? comparison >= 0 : comparison < 0;
        }

        private static IComparable GetValue(IData data)
        {
            if (data is TextData) return ((TextData)data).Data;
            if (data is IntegerData) return ((IntegerData)data).Data;
            if (data is DateData) return ((DateData)data).Data;
            if (data is TimeData) return ((TimeData)data).Data;
            if (data is MomentData) return ((MomentData)data).Data;
            return null;
        }

        /// <summary>
        /// POST on a collection makes a new entry of the model sent beneath it, with what that kind
        /// of entry carries: a patient its problem list, a ticket its attachments and its number, a
        /// problem list category or an attachment a media part to upload to.
        /// </summary>
        private static async Task CreateAsync(Store store, HttpContext context, string feedPath, object model)
        {
            if (model == null || model is XElement)
            {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                return;
            }
            var path = store.NewPath(feedPath);
            var resource = new Resource() { Content = model };
            var ticket = model as Ticket;
            if (model is Patient)
            {
                AddCollection(store, resource, "ProblemList", path + "/ProblemList");
            }
            else if (ticket != null)
            {
                ticket.Number = int.Parse(path.Substring(path.LastIndexOf('/') + 1), CultureInfo.InvariantCulture);
                ticket.DateOpened = DateTimeOffset.UtcNow;
                AddCollection(store, resource, "Attachments", path + "/Attachments");
            }
            else if (model is ProblemListCategory || model is TicketAttachment)
            {
                store.Resources[path + "/Content"] = new Resource() { Media = Array.Empty<byte>(), MediaType = "application/octet-stream" };
                resource.Links.Add(new Link() { Rel = "edit-media", Href = new Uri(path + "/Content", UriKind.Relative) });
            }
            store.Resources[path] = resource;
            store.GetFeedItems(feedPath).Add(path);
            context.Response.StatusCode = StatusCodes.Status201Created;
            context.Response.Headers.Location = ToUri(context, path).AbsoluteUri;
            await WriteAtomAsync(context, ToEntry(context, path, resource));
        }

        private static void AddCollection(Store store, Resource resource, string title, string path)
        {
            store.GetFeedItems(path);
            resource.Links.Add(new Link() { Rel = "related", Title = title, Href = new Uri(path, UriKind.Relative) });
        }
    }
}
