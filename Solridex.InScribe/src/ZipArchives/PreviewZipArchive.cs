/*
 * Packages a job for preview. The job is stored as a ShadowSync WorkItem in a "Data" XML entry,
 * and its document in a "Content" entry. A content-types manifest records the transcription media
 * type of Content, with a UTF-8 charset. GetJobAsync reverses this: it builds a Job from the
 * WorkItem first, because the document can only be loaded into an existing job.
 */
using Solridex.Core;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.Job;
using Solridex.ShadowSync.Model;
using Solridex.ShadowSync.Model.Serializers;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.InScribe.ZipArchives
{
    public class PreviewZipArchive : ZipArchive
    {
        #region Constants

        // Element Constants
        private const string WORKITEM_ELEMENT = "WorkItem";

        // Zip Archive Constants
        private const string ZIPARCHIVE_DATA_ENTRY = "Data";
        /// <summary>
        /// Holds the document bytes written by job.SaveDocumentAsync.
        /// </summary>
        private const string ZIPARCHIVE_CONTENT_ENTRY = "Content";
                
        private const string ZIPARCHIVE_XML_FORMAT = "application/xml";
        
        #endregion

        /// <summary>
        /// Creates a new PreviewZipArchive Instance
        /// </summary>
        /// <param name="stream">The stream on which the ZipArchive is built.</param>
        public PreviewZipArchive(Stream stream) : base(stream, ZipArchiveMode.Update, true)
        {
        }

        /// <summary>
        /// Saves the job to the archive
        /// </summary>
        public async Task SaveJobAsync(Job job)
        {
            ZipArchiveEntry dataEntry = this.CreateEntry(ZIPARCHIVE_DATA_ENTRY);
            using (var dataStream = dataEntry.Open())
            {
                IXmlSerializer<WorkItem> workItemSerializer = new XmlModelObjectSerializer();
                var workItem = ModelFactory.CreateWorkItem(job);
                // CloseOutput is false, so disposing the writer leaves the entry stream to be
                // closed by its own using block.
                using (var xmlWriter = XmlWriter.Create(dataStream, new XmlWriterSettings { Async = true, CloseOutput = false}))
                {
                    // The root is written in the ShadowSync namespace; GetJobAsync checks only its
                    // name.
                    xmlWriter.WriteStartElement(WORKITEM_ELEMENT, "http://solridex.com/ShadowSync");
                    await workItemSerializer.SerializeAsync(workItem, xmlWriter);
                }
            }

            // Save the content
            string contentType = job.TranscriptionContentType.GetTranscriptionMediaType() ?? ServiceProxyContentTypesExtensions.GetDefaultTranscriptionMediaType();
            // If the media type is "text/plain", for example, the manifest records "text/plain;
            // charset=utf-8".
            MediaTypeHeaderValue contentMediaType = new MediaTypeHeaderValue(contentType);
            contentMediaType.CharSet = Encoding.UTF8.WebName;

            ZipArchiveEntry contentEntry = this.CreateEntry(ZIPARCHIVE_CONTENT_ENTRY);
            using (var contentStream = contentEntry.Open())
            {
                await job.SaveDocumentAsync(contentStream);
            }


            var contentTypesList = new List<ZipArchiveEntryContentType>()
            {
                dataEntry.ToZipArchiveEntryContentType(ZIPARCHIVE_XML_FORMAT),
                contentEntry.ToZipArchiveEntryContentType(contentMediaType.ToString())
            };
            this.CreateContentTypeEntry(contentTypesList);
        }

        public async Task<Job> GetJobAsync()
        {
            // Get the job
            var dataEntry = this.GetEntry(ZIPARCHIVE_DATA_ENTRY);

            WorkItem workItem;
            using (var dataEntryStream = dataEntry.Open())
            {
                XmlReaderSettings readerSetting = new XmlReaderSettings
                {
                    Async = true
                };

                using (XmlReader xmlReader = XmlReader.Create(dataEntryStream, readerSetting))
                {
                    // Data whose root is not named WorkItem is rejected rather than deserialized.
                    if (!xmlReader.IsStartElement(WORKITEM_ELEMENT))
                    {
                        throw new System.InvalidOperationException("Unable to read job");
                    }

                    IXmlSerializer<WorkItem> serializer = new XmlModelObjectSerializer();
                    workItem = await serializer.DeserializeAsync(xmlReader);
                }
            }

            // CreateJobFromWorkItem takes a container, so the deserialized WorkItem is wrapped as
            // its Content.
            var job = ModelFactory.CreateJobFromWorkItem(new WorkItemContainer { Content = workItem });

            // The content is read only after the job exists, because LoadDocumentAsync is called
            // on that job.
            var contentEntry = this.GetEntry(ZIPARCHIVE_CONTENT_ENTRY);
            using (Stream stream = contentEntry.Open())
            {
                await job.LoadDocumentAsync(stream);
            }

            return job;
        }
    }
}
