/*
 * Writes and restores a backup archive of auto-text and dictionary files. On save, each source
 * file is copied into an entry named with a folder prefix and a new GUID. A "BackupContent" XML
 * index then maps each entry to the file's original name, and a content-types manifest lists every
 * entry. On load, the index is read, or inferred from the entry prefixes when it is absent.
 * Dictionary items are then split by extension, and each item is extracted under its indexed name
 * into its target directory, overwriting existing files.
 */
using Solridex.Core;
using Solridex.InScribe.Subsystems.Backup;
using Solridex.InScribe.Subsystems.Backup.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.InScribe.ZipArchives
{
    /// <summary>
    /// Zip archive holding a backup of auto-text and dictionary files, with a "BackupContent" XML
    /// index and a content-types manifest. It is opened in Update mode unless another mode is
    /// given, with leaveOpen set, so disposing the archive leaves the caller's stream open.
    /// </summary>
    public class BackupZipArchive : ZipArchive
    {
        #region Constants
        // Namespace Constants
        private const string NS_BACKUP = "http://solridex.com/InScribe/6/Backup";

        // Element Constants
        private const string BACKUP_ELEMENT = "Backup";

        // Zip Archive Constants
        private const string ZIPARCHIVE_BACKUPCONTENT_ENTRY = "BackupContent";
        /// <summary>
        /// The folder prefixes mark which entries are auto-text and which are dictionary files.
        /// When an archive has no index, GetBackupContentAsync sorts entries by these prefixes
        /// alone.
        /// </summary>
        private const string ZIPARCHIVE_AUTOTEXTCONTENT_ENTRYPREFIX = "AutoText/";
        private const string ZIPARCHIVE_DICTIONARYCONTENT_ENTRYPREFIX = "Dictionary/";

        /// <summary>
        /// The manifest lists the index with this type.
        /// </summary>
        private const string ZIP_ARCHIVE_XML_FORMAT = "text/xml";
        /// <summary>
        /// The manifest lists every copied file with this type, whatever the file held.
        /// </summary>
        private const string ZIP_ARCHIVE_OCTET_FORMAT = "application/octet-stream";

        #endregion

        /// <summary>
        /// Creates a new BackupZipArchive Instance
        /// </summary>
        /// <param name="stream">The stream on which the ZipArchive is built.</param>
        public BackupZipArchive(Stream stream) : base(stream, ZipArchiveMode.Update, true)
        {
        }

        /// <summary>
        /// Opens the archive in the given mode; a restore reads in Read mode, so the user's backup
        /// file is left as it is.
        /// </summary>
        public BackupZipArchive(Stream stream, ZipArchiveMode mode) : base(stream, mode, true)
        {
        }

        #region Inner Classes

        /// <summary>
        /// Pairs each new entry with its index item, so the index and the manifest can both be
        /// built from one pass over the files.
        /// </summary>
        private class BackupFileEntryResult
        {
            public ZipArchiveEntry Entry { get; set; }
            public BackupContentItem ContentItem { get; set; }
        }

        #endregion

        /// <summary>
        /// Returns one result per path, in input order. Each result's Id is the entry name with a
        /// leading slash, and its Name is the source file name without its directory.
        /// </summary>
        private async Task<List<BackupFileEntryResult>> CreateBackupFileEntriesAsync(string uriPrefix, List<string> filePaths, CancellationToken cancellationToken)
        {
            List<BackupFileEntryResult> backupResults = new List<BackupFileEntryResult>();
            foreach (string filePath in filePaths)
            {
                // Cancellation is checked only before each file, and entries already written stay
                // in the archive when it is thrown.
                cancellationToken.ThrowIfCancellationRequested();

                // The "d" format gives the hyphenated 32-digit GUID, for example "AutoText/"
                // followed by that GUID. Two files with the same name therefore still get distinct
                // entries, and the original name is kept only in the index.
                string entryName = string.Format("{0}{1:d}", uriPrefix, System.Guid.NewGuid());
                ZipArchiveEntry backupFileEntry = this.CreateEntry(entryName);

                // Write stream to archive
                using (var backupFileEntryStream = backupFileEntry.Open())
                {
                    // A path that no longer exists throws here, after earlier files have already
                    // been added.
                    using (var filestream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        await filestream.CopyToAsync(backupFileEntryStream);
                    }
                }

                // Create content item
                var contentItem = new BackupContentItem { Id = new Uri(string.Format("/{0}", entryName), UriKind.Relative), Name = Path.GetFileName(filePath) };
                var backupResult = new BackupFileEntryResult { Entry = backupFileEntry, ContentItem = contentItem };
                backupResults.Add(backupResult);
            }

            return backupResults;
        }

        /// <summary>
        /// The file entries are written first, because the index needs their Ids. The manifest
        /// comes last, because it lists the index entry as well.
        /// </summary>
        private async Task SaveItemsToBackupAsync(List<string> autoTextFiles, List<string> dictionaryFiles, CancellationToken cancellationToken)
        {
            // Add auto text files.
            var autoTextBackupEntries = await this.CreateBackupFileEntriesAsync(
                                        ZIPARCHIVE_AUTOTEXTCONTENT_ENTRYPREFIX,
                                        autoTextFiles, cancellationToken);

            // Add dictionary files.
            var dictionaryBackupEntries = await this.CreateBackupFileEntriesAsync(
                                        ZIPARCHIVE_DICTIONARYCONTENT_ENTRYPREFIX,
                                        dictionaryFiles,
                                        cancellationToken);

            // Create backup content entry.
            BackupContent backupContent = new BackupContent
            {
                AutoTextFiles = autoTextBackupEntries.Select(i => i.ContentItem).ToList(),
                DictionaryFiles = dictionaryBackupEntries.Select(i => i.ContentItem).ToList()
            };

            // GetBackupContentAsync looks the index up by this fixed name.
            var backupContentEntry = this.CreateEntry(ZIPARCHIVE_BACKUPCONTENT_ENTRY);
            using (var partStream = backupContentEntry.Open())
            {
                // Disposing the writer closes the Backup element left open below and flushes
                // before the entry stream is disposed.
                using (var xmlWriter = XmlWriter.Create(partStream, new XmlWriterSettings() { Indent = true, Async = true }))
                {
                    IXmlSerializer<BackupContent> serializer = new BackupXmlObjectSerializer();

                    // Backup Element
                    xmlWriter.WriteStartElement(BACKUP_ELEMENT, NS_BACKUP);
                    // The serializer writes the content inside the Backup root. On load, the root
                    // name is checked before deserializing.
                    await serializer.SerializeAsync(backupContent, xmlWriter);
                }
            }

            var contentTypesList = new List<ZipArchiveEntryContentType>();
            contentTypesList.Add(backupContentEntry.ToZipArchiveEntryContentType(BackupZipArchive.ZIP_ARCHIVE_XML_FORMAT));
            autoTextBackupEntries.ForEach(i => contentTypesList.Add(i.Entry.ToZipArchiveEntryContentType(BackupZipArchive.ZIP_ARCHIVE_OCTET_FORMAT)));
            dictionaryBackupEntries.ForEach(i => contentTypesList.Add(i.Entry.ToZipArchiveEntryContentType(BackupZipArchive.ZIP_ARCHIVE_OCTET_FORMAT)));
            // Writes a single "[Content_Types].xml" entry listing the index first, then the
            // auto-text entries, then the dictionary entries.
            this.CreateContentTypeEntry(contentTypesList);
        }

        /// <summary>
        /// Only files directly in each directory are taken, not subdirectories. Extensions are
        /// compared case-sensitively, so a file ending in ".HTX" is skipped. Auto-text takes ".htx"
        /// then ".hcc", and the dictionary list takes ".clx" from the compiled directory then
        /// ".tlx" from the user directory.
        /// </summary>
        public async Task SaveToBackupAsync(string autoTextDirectory, string compiledDictionaryDirectory, string userDictionaryDirectory, CancellationToken cancellationToken)
        {
            List<string> autoTextFiles = new List<string>();
            autoTextFiles.AddRange(Directory.GetFiles(autoTextDirectory).Where(i => Path.GetExtension(i).Equals(".htx")));
            autoTextFiles.AddRange(Directory.GetFiles(autoTextDirectory).Where(i => Path.GetExtension(i).Equals(".hcc")));

            List<string> dictionaryFiles = new List<string>();
            dictionaryFiles.AddRange(Directory.GetFiles(compiledDictionaryDirectory).Where(i => Path.GetExtension(i).Equals(".clx")));
            dictionaryFiles.AddRange(Directory.GetFiles(userDictionaryDirectory).Where(i => Path.GetExtension(i).Equals(".tlx")));

            await this.SaveItemsToBackupAsync(autoTextFiles, dictionaryFiles, cancellationToken);
        }

        /// <summary>
        /// Returns the index deserialized from the BackupContent entry. Without that entry, it
        /// builds one by classing each entry by its prefix and skipping entries that match neither
        /// prefix.
        /// </summary>
        private async Task<BackupContent> GetBackupContentAsync()
        {
            var backupContentEntry = this.GetEntry(ZIPARCHIVE_BACKUPCONTENT_ENTRY);
            if (backupContentEntry == null)
            {
                List<BackupContentItem> dictionaryFiles = new List<BackupContentItem>();
                List<BackupContentItem> autoTextFiles = new List<BackupContentItem>();

                foreach (var entry in this.Entries)
                {
                    // Ids built here have no leading slash, unlike Ids written at save time;
                    // LoadItemsFromBackup accepts both forms.
                    var backupItem = new BackupContentItem { Id = new Uri(entry.FullName, UriKind.Relative), Name = entry.Name };
                    if (entry.FullName.StartsWith(ZIPARCHIVE_DICTIONARYCONTENT_ENTRYPREFIX))
                    {
                        dictionaryFiles.Add(backupItem);
                    }
                    else if(entry.FullName.StartsWith(ZIPARCHIVE_AUTOTEXTCONTENT_ENTRYPREFIX))
                    {
                        autoTextFiles.Add(backupItem);
                    }
                }

                return new BackupContent { DictionaryFiles = dictionaryFiles, AutoTextFiles = autoTextFiles };
            }

            using (var backupContentStream = backupContentEntry.Open())
            {
                XmlReaderSettings readerSetting = new XmlReaderSettings
                {
                    Async = true
                };

                using (XmlReader xmlReader = XmlReader.Create(backupContentStream, readerSetting))
                {
                    // A BackupContent entry whose root is not named Backup is rejected rather than
                    // deserialized.
                    if (!xmlReader.IsStartElement(BACKUP_ELEMENT))
                    {
                        throw new System.InvalidOperationException("Unable to read backup.");
                    }

                    IXmlSerializer<BackupContent> serializer = new BackupXmlObjectSerializer();
                    return await serializer.DeserializeAsync(xmlReader);
                }
            }
        }

        /// <summary>
        /// Extracts each item into the directory in list order. Cancellation is checked before each
        /// item, and files already extracted stay on disk.
        /// </summary>
        private void LoadItemsFromBackup(List<BackupContentItem> backupContentItems, string directory, CancellationToken cancellationToken)
        {
            foreach (var item in backupContentItems)
            {
                cancellationToken.ThrowIfCancellationRequested();

                string fileName = item.Id.ToString();
                // Zip entry names carry no leading slash, so "/AutoText/x" must become
                // "AutoText/x" before GetEntry can find it.
                if (fileName.StartsWith("/"))
                {
                    fileName = fileName.Substring(1);
                }

                var itemEntry = this.GetEntry(fileName);
                string filePath = GetExtractionPath(directory, item.Name);

                // An existing file with the same name is overwritten.
                itemEntry.ExtractToFile(filePath, true);
            }
        }

        /// <summary>
        /// Returns the full path for name inside directory, or throws if that path resolves outside
        /// it. Example: directory "C:\Data" and name "..\a.clx" give "C:\a.clx", which does not
        /// start with "C:\Data\", so it throws. A rooted name replaces the directory in
        /// Path.Combine and fails the same check.
        /// </summary>
        private static string GetExtractionPath(string directory, string name)
        {
            string basePath = Path.GetFullPath(Path.Combine(directory, "."));
            // The trailing separator makes a sibling such as "C:\DataX\a.clx" fail the prefix test
            // that "C:\Data" alone would pass.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }

            string filePath = Path.GetFullPath(Path.Combine(directory, name));
            if (!filePath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new System.InvalidOperationException("Unable to read backup.");
            }

            return filePath;
        }

        /// <summary>
        /// Restores auto-text items first, then compiled and user dictionary items. Dictionary
        /// items are chosen by the extension of their Name, ignoring case: ".clx" goes to the
        /// compiled directory and ".tlx" to the user directory, and other extensions are not
        /// restored.
        /// </summary>
        public async Task LoadFromBackupAsync(string autoTextDirectory, string compiledDictionaryDirectory, string userDictionaryDirectory, CancellationToken cancellationToken)
        {
            BackupContent backupContent = await this.GetBackupContentAsync();

            List<BackupContentItem> autoTextFiles;
            List<BackupContentItem> dictionaryFiles;
            List<BackupContentItem> userDictionaryFiles;

            if (backupContent != null)
            {
                autoTextFiles = backupContent.AutoTextFiles;
                dictionaryFiles = backupContent.DictionaryFiles.Where(i => Path.GetExtension(i.Name).Equals(".clx", System.StringComparison.InvariantCultureIgnoreCase)).ToList();
                userDictionaryFiles = backupContent.DictionaryFiles.Where(i => Path.GetExtension(i.Name).Equals(".tlx", System.StringComparison.InvariantCultureIgnoreCase)).ToList();
            }
            else
            {
                autoTextFiles = null;
                dictionaryFiles = null;
                userDictionaryFiles = null;
            }

            if (autoTextFiles != null)
            {
                this.LoadItemsFromBackup(autoTextFiles, autoTextDirectory, cancellationToken);
            }

            if(dictionaryFiles != null)
            {
                this.LoadItemsFromBackup(dictionaryFiles, compiledDictionaryDirectory, cancellationToken);
            }

            if (userDictionaryFiles != null)
            {
                this.LoadItemsFromBackup(userDictionaryFiles, userDictionaryDirectory, cancellationToken);
            }
        }
    }
}
