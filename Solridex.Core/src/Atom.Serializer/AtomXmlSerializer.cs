/*
 * Turns an Atom Document into XML and back. SerializeAsync picks the root name from the runtime
 * type, writes the shared fields through WriteDocumentAsync and nests each feed entry in its own
 * element. DeserializeAsync loads the root into an XElement tree and fills a Feed or Entry through
 * ReadDocument and ReadEntry, matching only names in the Atom namespace.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;

namespace Solridex.Atom.Serializer
{
    /// <summary>
    /// Writes and reads whole Atom documents: an entry or a feed of entries. Unlike an
    /// IXmlSerializer it writes the root element itself, because a document stands alone.
    /// </summary>
    public class AtomXmlSerializer
    {
        private const string NS = Document.NAMESPACE_Atom;

        public async Task SerializeAsync(Document document, XmlWriter xmlWriter)
        {
            var feed = document as Feed;
            // Any Document that is not a Feed, an Entry included, is written with an entry root.
            await xmlWriter.WriteStartElementAsync(null, feed != null ? "feed" : "entry", NS);
            await this.WriteDocumentAsync(document, xmlWriter);
            if (feed != null)
            {
                foreach (var entry in feed.Entries)
                {
                    await xmlWriter.WriteStartElementAsync(null, "entry", NS);
                    await this.WriteDocumentAsync(entry, xmlWriter);
                    await xmlWriter.WriteEndElementAsync();
                }
            }
            // Closes the root and flushes, so the whole document reaches the output; the writer
            // itself is left open for the caller.
            await xmlWriter.WriteEndElementAsync();
            await xmlWriter.FlushAsync();
        }

        private async Task WriteDocumentAsync(Document document, XmlWriter xmlWriter)
        {
            // A null Id writes no id element at all, whereas a null Title still writes an empty
            // title.
            if (document.Id != null) await xmlWriter.WriteElementStringAsync(null, "id", NS, document.Id.AbsoluteUri);
            await xmlWriter.WriteElementStringAsync(null, "title", NS, document.Title ?? string.Empty);
            // A missing update time is written as the time of writing, so a document with Updated
            // null reads back with a value.
            await xmlWriter.WriteElementStringAsync(null, "updated", NS, XmlConvert.ToString(document.Updated ?? DateTimeOffset.UtcNow));
            foreach (var link in document.Links)
            {
                await xmlWriter.WriteStartElementAsync(null, "link", NS);
                // Null link attributes are left out; a link written with Rel null reads back with
                // Rel "alternate".
                if (link.Rel != null) await xmlWriter.WriteAttributeStringAsync(null, "rel", null, link.Rel);
                if (link.Title != null) await xmlWriter.WriteAttributeStringAsync(null, "title", null, link.Title);
                if (link.Type != null) await xmlWriter.WriteAttributeStringAsync(null, "type", null, link.Type);
                await xmlWriter.WriteAttributeStringAsync(null, "href", null, link.Href.OriginalString);
                await xmlWriter.WriteEndElementAsync();
            }

            var content = (document as Entry)?.Content;
            if (content != null)
            {
                await xmlWriter.WriteStartElementAsync(null, "content", NS);
                if (content.Type != null) await xmlWriter.WriteAttributeStringAsync(null, "type", null, content.Type);
                // An Element is written as child markup and wins over Text, which is written as
                // escaped character data.
                if (content.Element != null) content.Element.WriteTo(xmlWriter);
                else if (content.Text != null) await xmlWriter.WriteStringAsync(content.Text);
                await xmlWriter.WriteEndElementAsync();
            }
        }

        /// <summary>
        /// Reads the entry or feed the reader is on (or the first one after the XML declaration).
        /// Elements Atom defines but this model does not hold are skipped.
        /// </summary>
        public async Task<Document> DeserializeAsync(XmlReader xmlReader)
        {
            await xmlReader.MoveToContentAsync();
            // Loads the whole root element, nested entries included, into memory; the rest of the
            // reading works on this tree.
            var root = (XElement)await XNode.ReadFromAsync(xmlReader, default(System.Threading.CancellationToken));
            if (root.Name == XName.Get("feed", NS))
            {
                var feed = new Feed();
                ReadDocument(root, feed);
                // Only direct entry children in the Atom namespace are taken, in document order;
                // other children are ignored.
                foreach (var entry in root.Elements(XName.Get("entry", NS)))
                {
                    feed.Entries.Add(ReadEntry(entry));
                }
                return feed;
            }
            if (root.Name == XName.Get("entry", NS))
            {
                return ReadEntry(root);
            }
            // Any other root, including an entry or feed outside the Atom namespace, ends in an
            // XmlException that names it.
            throw new XmlException(string.Format(CultureInfo.InvariantCulture, "Expected an Atom entry or feed, found {0}.", root.Name));
        }

        private static Entry ReadEntry(XElement element)
        {
            var entry = new Entry();
            ReadDocument(element, entry);
            var content = element.Element(XName.Get("content", NS));
            if (content != null)
            {
                // With a child element, only the first child is kept and Text is null; otherwise
                // Text takes all the text, empty for empty content.
                var child = content.Elements().FirstOrDefault();
                entry.Content = new Content()
                {
                    Type = (string)content.Attribute("type"),
                    Element = child,
                    Text = (child == null) ? content.Value : null
                };
            }
            return entry;
        }

        private static void ReadDocument(XElement element, Document document)
        {
            // The explicit string conversion gives null for a missing element, so an absent id or
            // title stays null.
            var id = (string)element.Element(XName.Get("id", NS));
            document.Id = (id != null) ? new Uri(id, UriKind.RelativeOrAbsolute) : null;
            document.Title = (string)element.Element(XName.Get("title", NS));
            var updated = (string)element.Element(XName.Get("updated", NS));
            // The update time is parsed as an XML Schema date-time; text it can not parse throws
            // FormatException.
            document.Updated = (updated != null) ? XmlConvert.ToDateTimeOffset(updated) : (DateTimeOffset?)null;
            foreach (var link in element.Elements(XName.Get("link", NS)))
            {
                document.Links.Add(new Link()
                {
                    Rel = (string)link.Attribute("rel") ?? "alternate",
                    Title = (string)link.Attribute("title"),
                    Type = (string)link.Attribute("type"),
                    Href = new Uri((string)link.Attribute("href"), UriKind.RelativeOrAbsolute)
                });
            }
        }
    }
}
