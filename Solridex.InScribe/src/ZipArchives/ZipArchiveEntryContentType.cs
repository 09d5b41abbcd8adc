/*
 * Builds the "[Content_Types].xml" entry in the Open Packaging Conventions format. An archive
 * collects one name and type pair per entry with ToZipArchiveEntryContentType, then calls
 * CreateContentTypeEntry once after all those entries are written, so the manifest lists every
 * part.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Solridex.InScribe.ZipArchives
{
    [Obsolete("Remove this once package format is no longer required")]
    public class ZipArchiveEntryContentType
    {
        public string EntryName { get; set; }
        public string ContentType { get; set; }
    }

    public static class ZipArchiveEntryExtensions
    {
        [Obsolete("Remove this once package format is no longer required")]
        public static ZipArchiveEntryContentType ToZipArchiveEntryContentType(this ZipArchiveEntry entry, string contentType)
        {
            // FullName keeps any folder prefix, so an entry "AutoText/abc" is listed as
            // "/AutoText/abc".
            return new ZipArchiveEntryContentType { EntryName = entry.FullName, ContentType = contentType };
        }
    }

    public static class ZipArchiveExtensions
    {
        #region Constants
        private const string ZIPARCHIVE_CONTENTTYPES_ENTRY = "[Content_Types].xml";

        private const string ZIPARCHIVE_CONTENTTYPES_ENTRY_CONTENT_HEADER = "<?xml version=\"1.0\" encoding=\"utf-8\"?> " +
                                                                           "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"> ";
        private const string ZIPARCHIVE_CONTENTTYPES_ENTRY_CONTENT_FOOTER = "</Types>";
        /// <summary>
        /// Example: entry "Data" with type "application/xml" gives &lt;Override PartName="/Data"
        /// ContentType="application/xml" /&gt;. The slash is added because package part names start
        /// at the root.
        /// </summary>
        private const string ZIPARCHIVE_CONTENTTYPES_ENTRY_FORMAT = "<Override PartName=\"/{0}\" ContentType=\"{1}\" /> ";
        #endregion

        [Obsolete("Remove this once package format is no longer required")]
        public static ZipArchiveEntry CreateContentTypeEntry(this ZipArchive archive, List<ZipArchiveEntryContentType> entryContentTypes)
        {
            var contentTypesEntry = archive.CreateEntry(ZIPARCHIVE_CONTENTTYPES_ENTRY);
            // StreamWriter writes UTF-8 by default, matching the encoding declared in the header.
            // Disposing it also closes the entry stream.
            using (var writer = new StreamWriter(contentTypesEntry.Open()))
            {
                writer.WriteLine(ZIPARCHIVE_CONTENTTYPES_ENTRY_CONTENT_HEADER);
                foreach (ZipArchiveEntryContentType entry in entryContentTypes)
                {
                    writer.WriteLine(string.Format(ZIPARCHIVE_CONTENTTYPES_ENTRY_FORMAT, entry.EntryName, entry.ContentType));
                }
                writer.WriteLine(ZIPARCHIVE_CONTENTTYPES_ENTRY_CONTENT_FOOTER);
            }
            return contentTypesEntry;
        }
    }
}
