/*
 * Packs a work item and a text transcription into one Open Packaging Conventions package on a
 * stream, and reads such a package back. Writing creates two parts at fixed URIs. One holds the
 * work item as XML under a namespaced root element. The other holds the content as text, and its
 * part content type is the supplied media type. Reading needs both parts: it deserializes the work
 * item, then parses the transcription part's content type and decodes the text with its charset.
 * The media type stored at write time therefore decides how the content is decoded later.
 */
namespace Solridex.ShadowSync
{
    using Solridex.Core;
    using Solridex.ShadowSync.Model;
    using Solridex.ShadowSync.Model.Serializers;
    using System;
    using System.IO;
    using System.IO.Packaging;
    using System.Net.Http.Headers;
    using System.Text;
    using System.Threading.Tasks;
    using System.Xml;

    public class TranscriptionPackage
    {
        public static readonly string MediaType = "application/vnd.solridex.transcriptionpackage";

        /// <summary>
        /// Writer and reader locate the two parts only by these URIs, so changing either one makes
        /// previously written packages unreadable.
        /// </summary>
        public static readonly Uri WorkItemUri = new Uri("/WorkItem", UriKind.Relative);
        public static readonly Uri TranscriptionUri = new Uri("/Transcription", UriKind.Relative);

        private static readonly string XmlMimeType = "application/xml";
        private static readonly string HtmlMimeType = "text/html";

        /// <summary>
        /// The charset here ends up in the stored part content type, and ReadPackageAsync refuses
        /// content whose media type has no charset.
        /// </summary>
        public static readonly MediaTypeHeaderValue HTMLMediaType = new MediaTypeHeaderValue(HtmlMimeType) { CharSet = Encoding.UTF8.WebName };
        public static readonly MediaTypeHeaderValue XMLMediaType = new MediaTypeHeaderValue(XmlMimeType) { CharSet = Encoding.UTF8.WebName };

        private static readonly IXmlSerializer<WorkItem> XmlModelObjectSerializer = new XmlModelObjectSerializer();

        private const string WorkItemRootElement = "WorkItem";
        private const string WorkItemNamespace = "http://solridex.com/ShadowSync";

        /// <summary>
        /// ReadPackageAsync uses this constructor and then fills the private setters one at a time
        /// as each part is read.
        /// </summary>
        private TranscriptionPackage()
        {
            // This constructor is private to ensure that clients must have all the pieces - work item, content and media type - 
            // when constructing the Transcription Package
        }

        public TranscriptionPackage(WorkItem workItem, string content, MediaTypeHeaderValue contentMediaType)
        {
            this.WorkItem = workItem;
            this.Content = content;
            this.ContentMediaType = contentMediaType;
        }

        public WorkItem WorkItem { get; private set; }
        public MediaTypeHeaderValue ContentMediaType { get; private set; }
        public string Content { get; private set; }

        public static async Task WritePackageAsync(Stream outputStream, TranscriptionPackage transcriptionPackage)
        {
            // FileMode.Create starts a new package on the stream, and disposing the package at the
            // end of this block writes the parts out.
            using (var package = Package.Open(outputStream, FileMode.Create))
            {
                var workItemPart = package.CreatePart(WorkItemUri, XmlMimeType, CompressionOption.Normal);

                using (var partStream = workItemPart.GetStream())
                {
                    using (var xmlWriter = XmlWriter.Create(partStream, new XmlWriterSettings { Async = true }))
                    {
                        // No end element is written explicitly, because disposing the XmlWriter
                        // closes any elements still open.
                        xmlWriter.WriteStartElement(WorkItemRootElement, WorkItemNamespace);
                        await XmlModelObjectSerializer.SerializeAsync(transcriptionPackage.WorkItem, xmlWriter);
                    }
                }

                // ToString keeps parameters, so for HTMLMediaType the part type is "text/html;
                // charset=utf-8", and that is what the reader parses back.
                var transcriptionPart = package.CreatePart(TranscriptionUri, transcriptionPackage.ContentMediaType.ToString(), CompressionOption.Normal);
                using (var partStream = transcriptionPart.GetStream())
                {
                    // StreamWriter encodes as UTF-8 by default, which matches the charset on the
                    // two predefined media types.
                    using (var streamWriter = new StreamWriter(partStream))
                    {
                        await streamWriter.WriteAsync(transcriptionPackage.Content);
                    }
                }
            }
        }

        public static async Task<TranscriptionPackage> ReadPackageAsync(Stream inputStream)
        {
            var transcriptionPackage = new TranscriptionPackage();
            using (var package = Package.Open(inputStream))
            {
                // Open Work Item Part and populate it
                if (!package.PartExists(WorkItemUri))
                {
                    throw new InvalidOperationException("Missing WorkItem part");
                }

                using (var dataStream = package.GetPart(WorkItemUri).GetStream())
                {
                    using (var xmlReader = System.Xml.XmlReader.Create(dataStream, new XmlReaderSettings { Async = true }))
                    {
                        // The work item is deserialized before the transcription part is checked,
                        // so a package missing only that part still costs a full XML read before
                        // it fails.
                        transcriptionPackage.WorkItem = await XmlModelObjectSerializer.DeserializeAsync(xmlReader);
                    }
                }

                // Open Transcription Part and populate it
                if (!package.PartExists(TranscriptionUri))
                {
                    throw new InvalidOperationException("Missing Transcription part");
                }

                var transcriptionPackagePart = package.GetPart(TranscriptionUri);
                MediaTypeHeaderValue contentMediaType;
                // A content type that doesn't parse is rejected before the stream is opened.
                if (!MediaTypeHeaderValue.TryParse(transcriptionPackagePart.ContentType, out contentMediaType))
                {
                    throw new InvalidOperationException("Invalid Content Type.");
                }

                transcriptionPackage.ContentMediaType = contentMediaType;
                using (var contentStream = transcriptionPackagePart.GetStream())
                {
                    var charsetName = contentMediaType.CharSet;
                    // For example, a part stored as plain "text/html" with no charset parameter
                    // fails here.
                    if (charsetName == null)
                    {
                        throw new InvalidOperationException("Character set was null");
                    }

                    Encoding encoding = null;
                    try
                    {
                        encoding = Encoding.GetEncoding(charsetName);
                    }
                    catch (Exception)
                    {
                        // Wrapping the lookup failure makes an unrecognized charset surface as the
                        // same exception type as the other format errors in this method.
                        throw new InvalidOperationException(string.Format("Unknown charset: {0}", charsetName));
                    }

                    // With this constructor StreamReader still checks for byte order marks, so a
                    // BOM at the start of the part takes precedence over the declared charset.
                    using (var streamReader = new StreamReader(contentStream, encoding))
                    {
                        transcriptionPackage.Content = await streamReader.ReadToEndAsync();
                    }
                }
            }

            return transcriptionPackage;
        }
    }
}
