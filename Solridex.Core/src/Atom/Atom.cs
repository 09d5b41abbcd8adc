using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Solridex.Atom
{
    /// <summary>
    /// What an Atom entry and an Atom feed (RFC 4287) share: the id, the title, the time of the
    /// last update and the links that lead on to related resources.
    /// </summary>
    public abstract class Document
    {
        public const string NAMESPACE_Atom = "http://www.w3.org/2005/Atom";

        public Uri Id { get; set; }
        public string Title { get; set; }
        public DateTimeOffset? Updated { get; set; }
        public List<Link> Links { get; set; } = new List<Link>();
    }

    /// <summary>
    /// One resource; its content holds the resource itself.
    /// </summary>
    public class Entry : Document
    {
        public Content Content { get; set; }
    }

    /// <summary>
    /// A collection of entries.
    /// </summary>
    public class Feed : Document
    {
        public List<Entry> Entries { get; set; } = new List<Entry>();
    }

    /// <summary>
    /// A link to another resource. Rel says how it relates ("related", "alternate", "edit-media"),
    /// and for "related" links the Title names which resource it is.
    /// </summary>
    public class Link
    {
        public string Rel { get; set; }
        public string Title { get; set; }
        public Uri Href { get; set; }
        public string Type { get; set; }
    }

    /// <summary>
    /// An entry's content: an XML element (Type "application/xml" or another XML media type), or
    /// plain text in Text for any other type.
    /// </summary>
    public class Content
    {
        public string Type { get; set; }
        public XElement Element { get; set; }
        public string Text { get; set; }
    }
}
