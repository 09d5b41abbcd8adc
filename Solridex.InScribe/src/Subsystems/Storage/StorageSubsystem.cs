/*
 * Keeps each user's jobs as files under a root folder, split by company code and user name into a
 * Jobs folder for active work, an Archive folder with one subfolder per day, and a hidden crash
 * marker. A read loads a whole file into memory, decrypts it when EncryptionFactory reports it
 * encrypted, and hands the bytes to JobZipArchive. A write serializes the job into memory and
 * passes it to SaveToDiskWithVerificationAsync under the job's .enc path. Construct an instance
 * before any static method runs, since they log through the static trace source, and call
 * Initialize before any path method, since every path starts from the root it stores.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Encryption;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ZipArchives;

namespace Solridex.InScribe.Subsystems.Storage
{
    /// <summary>
    /// This subsystem provides long term storage for completed and active jobs.
    /// </summary>
    public class StorageSubsystem
    {
        #region Fields
        /// <summary>
        /// Holds the jobs whose bytes are being written right now; SaveJobForSessionAsync adds a
        /// job before writing and removes it in a finally, so a second save of the same job waits
        /// its turn instead of writing the same file at once.
        /// </summary>
        public HashSet<object> savingSet = new HashSet<object>();
        private string storageDirectoryPath;
        /// <summary>
        /// Static but assigned in the constructor, so each new instance replaces the one every
        /// instance and static method logs through.
        /// </summary>
        private static TraceSource traceSource;
        /// <summary>
        /// Names the day folders that archiving creates, while PurgeArchivedJobs and
        /// FindArchivedJobAsync parse names with the next constant; the two must stay equal, or
        /// newly archived folders no longer parse and are skipped by both.
        /// </summary>
        private const string DEFAULT_DATE_FORMAT_STRING = "yyyy-MM-dd";
        private const string ARCHIVE_DATE_FORMAT_STRING = "yyyy-MM-dd";
        /// <summary>
        /// Both arrays go to every decrypt and every verified save, together with the salt
        /// EncryptionFactory.GetSalt returns for the file path, so reads and writes must keep using
        /// the same pair.
        /// </summary>
        private static byte[] password = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        private static byte[] iv = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        #endregion Fields

        #region Constructors
        public StorageSubsystem()
        {
            // Replaces the shared trace source on every construction; until one instance exists,
            // the static methods have no source to log to.
            StorageSubsystem.traceSource = new TraceSource(this.GetType().FullName);
        }
        #endregion Constructors
        #region Methods
        #region Public Methods
        public void Initialize(string storageDirectoryPath)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Initialize: {0}", storageDirectoryPath);
            try
            {
                // Every folder path is built from this value with Path.Combine, so until
                // Initialize runs those calls throw on the null root.
                this.storageDirectoryPath = storageDirectoryPath;

                // CreateDirectory does nothing when the folder already exists, so calling
                // Initialize again with the same path is harmless.
                Directory.CreateDirectory(this.storageDirectoryPath);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private static async Task<Job.Job> GetJobForUserAsync(string jobFilePath)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetJobForUserAsync: {0}", jobFilePath);

            try
            {             
                // Both checks run on the path before the file is opened below, because the stream
                // below allows no sharing and would make any other open of the file fail.
                bool encrypted = EncryptionFactory.IsEncrypted(jobFilePath);
                byte[] salt = EncryptionFactory.GetSalt(jobFilePath);

                using (MemoryStream jobZipArchiveStream = new MemoryStream())
                {
                    // Opened with FileShare.None, so a job file held open elsewhere makes this
                    // throw; the loops that call this catch that and skip the file.
                    using (FileStream fileStream = new FileStream(jobFilePath,
                                                        FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        if (encrypted)
                            await EncryptionFactory.DecryptAsync(fileStream, jobZipArchiveStream, salt, password, iv);
                        else
                            await fileStream.CopyToAsync(jobZipArchiveStream);
                    }

                    // Decrypting or copying leaves the position at the end, and the archive would
                    // then read from there and find nothing, so the stream is rewound first.
                    jobZipArchiveStream.Seek(0, SeekOrigin.Begin);

                    using (JobZipArchive jobZipArchive = new JobZipArchive(jobZipArchiveStream))
                    {
                        return await jobZipArchive.GetJobAsync();
                    }
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public async Task<Job.Job> GetActiveJobForUserAsync(Session.Session session, Guid localId)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetActiveJobForUserAsync: {0}", localId);

            try
            {
                IEnumerable<Job.Job> jobs = await GetActiveJobsForUserAsync(session);
                // Loads and parses every active job just to pick one; gives null when no LocalId
                // matches and the earliest by the ordering of GetJobsForUserAsync when a .enc and
                // a .job file carry the same id.
                Job.Job job = jobs.Where((i) => i.LocalId == localId).FirstOrDefault();

                return job;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public async Task<Job.Job> GetTrainingJobForUserAsync(string trainingJobPath)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetTrainingJobForUserAsync: {0}", trainingJobPath);

            try
            {
                var job = await GetJobForUserAsync(trainingJobPath);
                // A fresh LocalId makes each load a new job, so saving it writes a new
                // {LocalId}.enc file rather than one shared by every load of the same training
                // file.
                job.LocalId = Guid.NewGuid();
                return job;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }


        /// <summary>
        /// Saves always use this extension; the .job extension is only read, deleted alongside it,
        /// and picked by GetExistingFilePathForActiveJob when no .enc file exists.
        /// </summary>
        const string jobExtension = ".enc";
        const string unencryptedJobExtension = ".job";


        static async Task<IEnumerable<Job.Job>> GetJobsForUserAsync(string jobsPath)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetJobsForUserAsync: {0}", jobsPath);

            try
            {
                List<Job.Job> jobs = new List<Job.Job>(); 
                // Only files directly in the folder count; subfolders and files with other
                // extensions are not loaded.
                var encryptedJobFilePaths = Directory.GetFiles(jobsPath, "*" + jobExtension, SearchOption.TopDirectoryOnly);
                string jobFilePath;


                foreach (var item in encryptedJobFilePaths)
                {
                    jobFilePath = item;
                    try
                    {
                        Job.Job job = await GetJobForUserAsync(jobFilePath);
                        jobs.Add(job);
                    }
                    catch (Exception e)
                    {
                        // A file that fails to open, decrypt or parse is logged and left out, so
                        // one bad file never hides the others.
                        traceSource.TraceEvent(TraceEventType.Error, 0, "Job {0} is corrupt: {1}", jobFilePath, e);
                    }
                }

                var unencryptedJobFilePaths = Directory.GetFiles(jobsPath, "*" + unencryptedJobExtension, SearchOption.TopDirectoryOnly);

                foreach (var item in unencryptedJobFilePaths)
                {
                    jobFilePath = item;
                    try
                    {
                        Job.Job job = await GetJobForUserAsync(jobFilePath);
                        jobs.Add(job);
                    }
                    catch (Exception e)
                    {
                        traceSource.TraceEvent(TraceEventType.Error, 0, "Job {0} is corrupt: {1}", jobFilePath, e);
                    }
                }

                // OrderBy is deferred, so the list is sorted each time the result is enumerated,
                // and a job without DateCreated is keyed by DateTime.Now at that moment, which
                // puts it after jobs dated in the past.
                return jobs.OrderBy((i) => i.DateCreated.GetValueOrDefault(DateTime.Now));
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public async Task<IEnumerable<Job.Job>> GetActiveJobsForUserAsync(Session.Session session)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetActiveJobsForUserAsync");

            try
            {
                // Resolving the folder creates it, so a user with no jobs yet gets an empty list
                // instead of a missing-directory error.
                string folderPathForJobs = GetFolderPathForActiveJobs(session);
                return await GetJobsForUserAsync(folderPathForJobs);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public async Task SaveJobForSessionAsync(Job.Job job, Session.Session session)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "SaveJobForSessionAsync: {0}", job.LocalId);

            try
            {
                // Always the .enc path, even for a job loaded from a .job file, so the saved copy
                // lands beside the old one under the .enc name.
                string jobFilePath = GetFilePathForActiveJob(job, session);
                byte[] salt = EncryptionFactory.GetSalt(jobFilePath);

                using (MemoryStream dataStream = new MemoryStream())
                {
                    using (JobZipArchive jobZipArchive = new JobZipArchive(dataStream))
                    {
                        // The job is serialized fully into memory before the wait below, so only
                        // the disk write is guarded against a concurrent save.
                        await jobZipArchive.SaveJobAsync(job);
                    }
                    // Polls every 500 ms until the other save of this job removes it; there is no
                    // time limit, so a save that never finishes would keep this loop waiting.
                    while (savingSet.Contains(job))
                    {
                        traceSource.TraceEvent(TraceEventType.Error, 0, "Job is concurrently being saved by another asynchronous Task.");
                        await Task.Delay(500);
                    }
                    savingSet.Add(job);
                    try
                    {
                        await jobFilePath.SaveToDiskWithVerificationAsync(salt, password, iv, dataStream);
                    }
                    finally
                    {
                        // Removed in a finally, so a failed write still lets the next save of this
                        // job go ahead.
                        savingSet.Remove(job);
                    }
                }
            }
            catch (Exception e)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "SaveJob {0} Failed: {1}", job.LocalId, e);
                // Rethrows after logging, so the caller still sees the failure.
                throw;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void DeleteJobForSession(Job.Job job, Session.Session session)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "DeleteJobForSession: {0}", job.LocalId);

            try
            {
                string jobFilePath = GetFilePathForActiveJob(job, session);

                // File.Delete does not throw for a missing file, and the Jobs folder was just
                // created, so deleting a job that was never saved does nothing; both the .enc and
                // .job variants are removed.
                File.Delete(jobFilePath);
                File.Delete(Path.ChangeExtension(jobFilePath, unencryptedJobExtension));
            }
            catch (Exception e)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "DeleteJobForSession {0} Failed: {1}", job.LocalId, e);
                throw;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public string GetJobFileName(Job.Job job)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetJobNameForTicket: {0}", job.LocalId);

            try
            {
                // Always returns the .enc form, such as "{guid}.enc" with braces from the "B"
                // format, even when the job is stored as a .job file.
                return GetFileName(job);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private byte[] GetContentForJob(string jobFilePath)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetContentForJob");

            try
            {
                // For a job at "{id}.enc" the copy is "{id}.enc.tmp"; that name does not end in
                // ".enc" or ".job", so the job scans do not pick it up.
                string tempPath = jobFilePath + ".tmp";

                try
                {
                    // Copy the temporary file to this location so we don't carry a
                    // file handle that would lock the directory for archiving later
                    File.Copy(jobFilePath, tempPath);
                    // If a stale .tmp file is left from an earlier run, File.Copy throws because
                    // it does not overwrite, the finally then deletes the stale copy, and the next
                    // call succeeds.
                    return File.ReadAllBytes(tempPath);
                }
                catch (Exception e)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in GetContentForJob: {0}", e);
                    throw;
                }
                finally
                {
                    // Delete the local temp file in both success and fail cases
                    if (File.Exists(tempPath))
                        File.Delete(tempPath);
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public byte[] GetContentForActiveJob(Job.Job job, Session.Session session)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetContentForActiveJob");

            try
            {
                // Reads only the .enc path; GetExistingFilePathForActiveJob is not used here, so a
                // job stored only as a .job file throws FileNotFoundException from the copy.
                string jobFilePath = GetFilePathForActiveJob(job, session);

                return GetContentForJob(jobFilePath);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Not declared async: every exception is thrown straight from the call rather than carried
        /// in the returned task, and the returned task is already complete.
        /// </summary>
        public Task ArchiveActiveJobAsync(Job.Job job, Session.Session session)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ArchiveActiveJobAsync: {0}", job.LocalId);

            try
            {
                // Returns the .job path only when there is no .enc file and a .job file exists;
                // when neither exists it gives the .enc path, which the check below then rejects.
                string jobFilePath = GetExistingFilePathForActiveJob(job, session);

                if (!File.Exists(jobFilePath))
                    throw new InvalidOperationException("Cannot archive job: local file does not exist: " + jobFilePath);

                string archiveDateFolderPath = GetFolderPathForArchive(session, DateTime.Now);
                // The archive copy keeps the active file's name and extension, so it is one
                // "{guid}.enc" or "{guid}.job" file in today's folder.
                string archiveFileName = Path.GetFileName(jobFilePath);
                string archivePath = Path.Combine(archiveDateFolderPath, archiveFileName);

                try
                {
                    // Move and verify byte for byte.
                    var content = File.ReadAllBytes(jobFilePath);
                    var writtenContentCheckSum = content.GetCheckSum();

                    // WriteAllBytes overwrites, so archiving the same job twice on one day keeps
                    // only the later copy.
                    File.WriteAllBytes(archivePath, content);

                    // Reads the written file back and compares its checksum with the one taken
                    // from the source bytes; only a match allows the active files to be deleted.
                    if (!File.ReadAllBytes(archivePath).GetCheckSum().SequenceEqual(writtenContentCheckSum))
                        throw new InvalidOperationException("Checksums do not match");

                    // Both variants are deleted so no .job copy stays behind and reappears in the
                    // active list after archiving.
                    File.Delete(jobFilePath);
                    File.Delete(Path.ChangeExtension(jobFilePath, unencryptedJobExtension));
                }
                catch
                {
                    // Delete written content if there was a failure writing or verifying
                    if (File.Exists(archivePath))
                        File.Delete(archivePath);

                    // Rethrows after removing the partial copy, so the caller still sees the
                    // failure.
                    throw;
                }

                return Task.FromResult(0);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        // Return null if the date doesn't parse.  No exceptions allowed.
        private DateTime? DateFolderStringToDateTime(string folderName, string format)
        {
            DateTime result;
            // ParseExact with the invariant culture accepts only the exact pattern, so names like
            // "Jobs" or a date in another layout give null.
            if (DateTime.TryParseExact(folderName, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Deletes the archive's date folders dated strictly between the two dates. A bound left
        /// null is open, so with neither every dated folder goes.
        /// </summary>
        public void PurgeArchivedJobs(Session.Session session, DateTime? purgeStartDate = null, DateTime? purgeEndDate = null)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "PurgeArchivedJobs");

            try
            {
                string folderPathForArchive = GetFolderPathForArchive(session);
                var dateFolderPaths = Directory.GetDirectories(folderPathForArchive);
                foreach (var dateFolderPath in dateFolderPaths)
                {
                    // Parse the folder name to get the date
                    string folderName = Path.GetFileName(dateFolderPath);
                    // Folders whose names do not parse are skipped and never deleted.
                    var folderDate = DateFolderStringToDateTime(folderName, ARCHIVE_DATE_FORMAT_STRING);
                    if (folderDate == null)
                    {
                        continue;
                    }

                    // The bounds are compared with their time of day kept while the folder date is
                    // midnight, so a start bound at noon keeps that day's folder but an end bound
                    // at noon deletes that day's folder.
                    if (folderDate.Value.Date <= purgeStartDate.GetValueOrDefault(DateTime.MinValue))
                    {
                        continue;
                    }

                    if (folderDate.Value.Date >= purgeEndDate.GetValueOrDefault(DateTime.MaxValue))
                    {
                        continue;
                    }

                    // Deletes recursively, taking every archived job file in that day's folder.
                    Directory.Delete(dateFolderPath, true);
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public async Task<Job.Job> FindArchivedJobAsync(Session.Session session, int findTranscriptionId, LoadArchiveSearchJobDelegate loadArchiveSearchJobDelegate, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "FindArchivedJob");

            try
            {
                string archiveFolderPath = GetFolderPathForArchive(session);
                var dateFolders = Directory.GetDirectories(archiveFolderPath);

                // Order date directories by date, descending, so we check most recent ones first and
                // can finish as soon as we hit the right value
                var sortedDateFolders = dateFolders.OrderByDescending((i) => DateFolderStringToDateTime(Path.GetFileName(i), ARCHIVE_DATE_FORMAT_STRING).GetValueOrDefault(DateTime.MinValue));
                foreach (var dateFolder in sortedDateFolders)
                {
                    // Need to check cancellation regularly so we don't fill up our memory with all the jobs being loaded
                    cancellationToken.ThrowIfCancellationRequested();
                    var archiveDate = DateFolderStringToDateTime(Path.GetFileName(dateFolder), ARCHIVE_DATE_FORMAT_STRING);
                    if (archiveDate == null)
                    {
                        continue;
                    }

                    // Takes every file in the folder whatever its extension, in the order
                    // Directory.GetFiles returns them.
                    var files = Directory.GetFiles(dateFolder);
                    foreach (var file in files)
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        try
                        {
                            // Each candidate is loaded and parsed in full before its
                            // TranscriptionID can be compared.
                            Job.Job foundJob = await GetJobForUserAsync(file);

                            // If the IDs match and the delegate accepts the job, we have our job
                            if (foundJob.TranscriptionID == findTranscriptionId &&
                                loadArchiveSearchJobDelegate.Invoke(foundJob, archiveDate.Value))
                            {
                                return foundJob;
                            }
                        }
                        catch (Exception e)
                        {
                            // Also catches exceptions thrown by the delegate, which are logged as
                            // a corrupt file while the search moves on.
                            traceSource.TraceEvent(TraceEventType.Error, 0, "Archived job {0} is corrupt: {1}", file, e);
                        }
                    }
                }

                // Nothing found
                return null;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void ProcessCrashFile(Session.Session session, CrashMessageDelegate action)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ProcessCrashFile");

            try
            {
                string crashFilePath = GetCrashFilePathForSession(session);

                // Reading the marker does not remove it; DeleteCrashFile must be called separately
                // once the message has been handled.
                if (File.Exists(crashFilePath))
                {
                    string crashMessage = File.ReadAllText(crashFilePath);
                    // Exceptions from the callback are not caught here and reach the caller after
                    // the trace stop event.
                    action(crashMessage);
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void DeleteCrashFile(Session.Session session)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "DeleteCrashFile");

            try
            {
                string crashFilePath = GetCrashFilePathForSession(session);
                // Deletes nothing and does not throw when the marker is absent, since File.Delete
                // ignores a missing file.
                File.Delete(crashFilePath);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void CreateCrashFile(Session.Session session, string crashMessage)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "CreateCrashFile");

            try
            {
                // Get file path, clean up if stale copy
                var filePath = GetCrashFilePathForSession(session);
                // On Windows, writing over an existing hidden file can throw
                // UnauthorizedAccessException, so any earlier marker is removed before the new
                // text is written.
                File.Delete(filePath);

                // Write file and set hidden flag
                File.WriteAllText(filePath, crashMessage);
                // Hidden only hides the marker from normal folder views; ProcessCrashFile still
                // finds it by its exact path.
                File.SetAttributes(filePath, FileAttributes.Hidden);
            }
            catch
            {
                // Unbelievable if it fails, but we can't handle it anyways
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private string GetFileName(Job.Job job)
        {
            // The "B" format wraps the GUID in braces, giving names like "{…}.enc"; only the
            // LocalId decides the name, so two jobs with the same id share a file.
            return string.Format("{0}{1}", job.LocalId.ToString("B"), jobExtension);
        }

        public string GetFolderPathForSession(Session.Session session)
        {
            // Path structure is SOURCE_ROOT_PATH + \ + COMPANY CODE + \ + USERNAME
            string folderPathForSession = Path.Combine(storageDirectoryPath, session.CompanyCode.ToUpperInvariant(), string.Format("{0}{1}", session.UserName.ToUpperInvariant(), session.IsTrainingMode ? "_TRAINING" : ""));

            // Created on every call, so each caller can rely on the folder existing; a null
            // company code or user name throws before this.
            Directory.CreateDirectory(folderPathForSession);

            return folderPathForSession;
        }

        private string GetFolderPathForActiveJobs(Session.Session session)
        {
            // Path structure is SOURCE_ROOT_PATH + \ + COMPANY CODE + \ + USERNAME + \ + JOBS
            string folderPathForJobs = Path.Combine(this.GetFolderPathForSession(session), "Jobs");

            Directory.CreateDirectory(folderPathForJobs);

            return folderPathForJobs;
        }

        private string GetFolderPathForArchive(Session.Session session)
        {
            // Path structure is SOURCE_ROOT_PATH + \ + COMPANY CODE + \ + USERNAME + \ + ARCHIVE
            string folderPathForArchive = Path.Combine(this.GetFolderPathForSession(session), "Archive");

            Directory.CreateDirectory(folderPathForArchive);

            return folderPathForArchive;
        }

        private string GetFolderPathForArchive(Session.Session session, DateTime date)
        {
            // Path structure is SOURCE_ROOT_PATH + \ + COMPANY CODE + \ + USERNAME + \ + ARCHIVE + \ + DATE
            string archiveFolder = GetFolderPathForArchive(session);
            // Formats with the current culture while readers parse with the invariant culture; the
            // digits-and-dashes pattern gives the same text unless the current culture uses
            // another calendar.
            string dateFolder = date.ToString(DEFAULT_DATE_FORMAT_STRING);
            string archiveFolderForDate = Path.Combine(archiveFolder, dateFolder);

            Directory.CreateDirectory(archiveFolderForDate);

            return archiveFolderForDate;
        }

        private string GetFilePathForActiveJob(Job.Job job, Session.Session session)
        {
            // Runs before the id check, so the Jobs folder exists even when this method throws.
            string folderPathForJobs = this.GetFolderPathForActiveJobs(session);

            // An empty id would give every unassigned job the same file name, so saving, deleting
            // or archiving one would touch the others.
            if (job.LocalId == Guid.Empty)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Attempt to get file path for a job with a empty Id");
                throw new InvalidOperationException("Cannot get job file path for invalid local id");
            }

            string fileName = GetFileName(job);

            return Path.Combine(folderPathForJobs, fileName);
        }

        private string GetExistingFilePathForActiveJob(Job.Job job, Session.Session session)
        {
            string jobFilePath = GetFilePathForActiveJob(job, session);
            string unencryptedJobFilePath = Path.ChangeExtension(jobFilePath, unencryptedJobExtension);

            // Prefers .enc: when both files exist, the .job copy is never chosen here.
            return !File.Exists(jobFilePath) && File.Exists(unencryptedJobFilePath) ? unencryptedJobFilePath : jobFilePath;
        }

        // Return the full path for the crash indicator file
        private string GetCrashFilePathForSession(Session.Session session)
        {
            // Written with a leading dot and no extension, so it matches neither "*.enc" nor
            // "*.job" even if the scans ran on the session folder.
            return Path.Combine(GetFolderPathForSession(session), ".crash");
        }
        #endregion Public Methods
        #endregion Methods



        /// <summary>
        /// Receives a job whose TranscriptionID matched and the date parsed from its archive
        /// folder; returning true ends FindArchivedJobAsync with that job.
        /// </summary>
        public delegate bool LoadArchiveSearchJobDelegate(Solridex.InScribe.Subsystems.Job.Job foundJob, DateTime archiveDate);
        /// <summary>
        /// Receives the whole text of the crash marker as read by ProcessCrashFile.
        /// </summary>
        public delegate void CrashMessageDelegate(string message);
    }
}
