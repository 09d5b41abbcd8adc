/*
 * Reads a zip package opened over the caller's stream. One named entry is parsed as XML into a
 * WorkItem through the model serializer; the other is handed out either as raw bytes copied to a
 * stream or as UTF-8 text. Every accessor finds its entry through GetRequiredEntry and disposes
 * the entry stream it opens before returning.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.ShadowSync.Model;
using Solridex.ShadowSync.Model.Serializers;

namespace Solridex.InScribe.TrainingProxy
{
    /// <summary>
    /// Reads the preview package the program sends (its ZipArchives.PreviewZipArchive writes it):
    /// the entry Data holds the work item's XML, the entry Content the document.
    /// </summary>
    public class PreviewZipArchive : ZipArchive
    {
        private const string ZIPARCHIVE_DATA_ENTRY = "Data";
        private const string ZIPARCHIVE_CONTENT_ENTRY = "Content";

        /// <summary>
        /// Read mode only. Because leaveOpen is true, disposing the archive leaves the caller's
        /// stream open, so the caller still owns it and must dispose it.
        /// </summary>
        public PreviewZipArchive(Stream stream) : base(stream, ZipArchiveMode.Read, true)
        {
        }

        public async Task<WorkItem> GetDocumentWorkItem()
        {
            using (var dataStream = this.GetRequiredEntry(ZIPARCHIVE_DATA_ENTRY).Open())
            using (var xmlReader = XmlReader.Create(dataStream, new XmlReaderSettings { Async = true }))
            {
                // Moves past the XML declaration, comments and whitespace so the serializer starts
                // on the root element.
                xmlReader.MoveToContent();
                IXmlSerializer<WorkItem> serializer = new XmlModelObjectSerializer();
                return await serializer.DeserializeAsync(xmlReader);
            }
        }

        public async Task GetDocumentAsync(Stream destination)
        {
            using (var contentStream = this.GetRequiredEntry(ZIPARCHIVE_CONTENT_ENTRY).Open())
            {
                // The destination is neither rewound nor flushed here.
                await contentStream.CopyToAsync(destination);
            }
        }

        public string GetDocumentContentString()
        {
            using (var reader = new StreamReader(this.GetRequiredEntry(ZIPARCHIVE_CONTENT_ENTRY).Open(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        private ZipArchiveEntry GetRequiredEntry(string name)
        {
            var entry = this.GetEntry(name);
            // A missing entry becomes an InvalidDataException naming the entry, rather than a null
            // reference later.
            if (entry == null)
            {
                throw new InvalidDataException(string.Format("The preview has no {0} entry.", name));
            }
            return entry;
        }
    }
}
