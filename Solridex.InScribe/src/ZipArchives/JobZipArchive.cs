using Solridex.Core;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Storage;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.InScribe.ZipArchives
{
    /// <summary>
    /// Zip archive for one job. "Document" holds the document bytes, "Data" the job XML, the
    /// optional "Dictation" the audio and the optional "CorrectionDictation" the correction audio,
    /// plus a content-types manifest. The caller's stream stays
    /// open after dispose.
    /// </summary>
    public class JobZipArchive : ZipArchive
    {
        #region Constants

        // Namespace Constants
        private const string NS_JOBS = JobXmlObjectSerializer.NAMESPACE_Jobs;
        
        // Element Constants
        private const string JOB_ELEMENT = "Job";

        // Zip Archive Constants
        private const string ZIPARCHIVE_DATA_ENTRY = "Data";
        private const string ZIPARCHIVE_DOCUMENT_ENTRY = "Document";
        private const string ZIPARCHIVE_DICTATION_ENTRY = "Dictation";
        private const string ZIPARCHIVE_CORRECTION_DICTATION_ENTRY = "CorrectionDictation";

        private const string ZIPARCHIVE_XML_FORMAT = "application/xml";
        private const string ZIPARCHIVE_OCTET_FORMAT = "application/octet-stream";

        #endregion

        /// <summary>
        /// Creates a new JobZipArchive Instance
        /// </summary>
        /// <param name="stream">The stream on which the ZipArchive is built.</param>
        public JobZipArchive(Stream stream) : base(stream, ZipArchiveMode.Update, true)
        {
        }

        /// <summary>
        /// Saves the job to the archive
        /// </summary>
        public async Task SaveJobAsync(Job job)
        {
            // Save the document
            ZipArchiveEntry documentEntry = this.CreateEntry(ZIPARCHIVE_DOCUMENT_ENTRY);
            // Entries are written in the order document, data, dictation, then the manifest. The
            // manifest lists the entries, so it must be written last.
            using (var documentEntryStream = documentEntry.Open())
            {
                await job.SaveDocumentAsync(documentEntryStream);
            }

            // Save the job
            ZipArchiveEntry dataEntry = this.CreateEntry(ZIPARCHIVE_DATA_ENTRY);
            using (var dataEntryStream = dataEntry.Open())
            {
                using (var xmlWriter = XmlWriter.Create(dataEntryStream, new XmlWriterSettings() { Async = true, Indent = true }))
                {
                    IXmlSerializer<Job> serializer = new JobXmlObjectSerializer();

                    // Job Element
                    xmlWriter.WriteStartElement(JOB_ELEMENT, NS_JOBS);
                    await serializer.SerializeAsync(job, xmlWriter);
                }
            }

            // Save the dictation file to the stream
            ZipArchiveEntry dictationEntry = null;
            // GetDictationStream may return null. A using block accepts null, and in that case no
            // Dictation entry is created or listed in the manifest.
            using (var dictationStream = job.GetDictationStream())
            {
                if (dictationStream != null)
                {
                    dictationEntry = this.CreateEntry(ZIPARCHIVE_DICTATION_ENTRY);
                    using (var dictationEntryStream = dictationEntry.Open())
                    {
                        await dictationStream.CopyToAsync(dictationEntryStream);
                    }
                }
            }

            ZipArchiveEntry correctionDictationEntry = null;
            using (var correctionDictationStream = job.GetCorrectDictationStream())
            {
                if (correctionDictationStream != null)
                {
                    correctionDictationEntry = this.CreateEntry(ZIPARCHIVE_CORRECTION_DICTATION_ENTRY);
                    using (var correctionDictationEntryStream = correctionDictationEntry.Open())
                    {
                        await correctionDictationStream.CopyToAsync(correctionDictationEntryStream);
                    }
                }
            }

            var contentTypesList = new List<ZipArchiveEntryContentType>();
            contentTypesList.Add(documentEntry.ToZipArchiveEntryContentType(ZIPARCHIVE_OCTET_FORMAT));
            contentTypesList.Add(dataEntry.ToZipArchiveEntryContentType(ZIPARCHIVE_XML_FORMAT));
            if (dictationEntry != null)
            {
                contentTypesList.Add(dictationEntry.ToZipArchiveEntryContentType(ZIPARCHIVE_OCTET_FORMAT));
            }
            if (correctionDictationEntry != null)
            {
                contentTypesList.Add(correctionDictationEntry.ToZipArchiveEntryContentType(ZIPARCHIVE_OCTET_FORMAT));
            }
            this.CreateContentTypeEntry(contentTypesList);
        }

        /// <summary>
        /// "Data" and "Document" are required, and InvalidDataException is thrown if either is
        /// missing. The Data root must be a Job element, or InvalidOperationException is thrown.
        /// The document and dictations load into the job built from Data, so that job is read first.
        /// Dictation and correction dictation are optional.
        /// </summary>
        public async Task<Job> GetJobAsync()
        {
            // Get the job
            var jobEntry = this.GetEntry(ZIPARCHIVE_DATA_ENTRY);
            if (jobEntry == null)
            {
                throw new InvalidDataException("Could not find data entry in job");
            }

            Job job;
            using (var jobEntryStream = jobEntry.Open())
            {
                XmlReaderSettings readerSetting = new XmlReaderSettings
                {
                    Async = true
                };

                using (XmlReader xmlReader = XmlReader.Create(jobEntryStream, readerSetting))
                {
                    if (!xmlReader.IsStartElement(JOB_ELEMENT))
                    {
                        throw new System.InvalidOperationException("Unable to read job");
                    }

                    IXmlSerializer<Job> serializer = new JobXmlObjectSerializer();
                    job = await serializer.DeserializeAsync(xmlReader);
                }
            }

            // Get the document from the job.
            var docEntry = this.GetEntry(ZIPARCHIVE_DOCUMENT_ENTRY);
            if (docEntry == null)
            {
                throw new InvalidDataException("Could not find document entry in job");
            }

            using (Stream stream = docEntry.Open())
            {
                await job.LoadDocumentAsync(stream);
            }

            // Get the dictation file from the job.
            var dictationEntry = this.GetEntry(ZIPARCHIVE_DICTATION_ENTRY);
            if (dictationEntry != null)
            {
                using (Stream stream = dictationEntry.Open())
                {
                    await job.LoadDictationAsync(stream);
                }
            }

            var correctionDictationEntry = this.GetEntry(ZIPARCHIVE_CORRECTION_DICTATION_ENTRY);
            if (correctionDictationEntry != null)
            {
                using (Stream stream = correctionDictationEntry.Open())
                {
                    await job.LoadCorrectionDictationAsync(stream);
                }
            }

            return job;
        }
    }
}
