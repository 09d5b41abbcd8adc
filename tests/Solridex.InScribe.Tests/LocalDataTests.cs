/*
 * Each test works under its own folder in the temp directory, named by a new GUID so runs do not
 * collide. Dispose deletes that folder with everything under it. NewSession builds a Session for a
 * user name, and storage places that user's folders from it. The tests cover job storage from the
 * encrypted write through reading, archiving and purging by date, connection settings with
 * encrypted fields, backup and restore of personal files, one active session at a time, and the
 * CSV transcription log.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe.Subsystems.Backup;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.ConnectionSettings.Entities;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Reporting.CSVReports;
using Solridex.InScribe.Subsystems.Reporting.Entities;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Storage;
using Solridex.InScribe.ZipArchives;
using Xunit;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// The program's local data: jobs, connection settings, personal file backups, the session
    /// and the CSV log. The user settings hold WPF types and are not run here.
    /// </summary>
    public class LocalDataTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes or braces.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "LocalDataTests", Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(this.root))
            {
                // Recursive, so everything the tests wrote underneath goes too.
                Directory.Delete(this.root, true);
            }
        }

        private static Session NewSession(string userName)
        {
            // The lower-case "c1" and the user name come back upper-cased as folder names in the
            // storage test, as C1 and MT01.
            return new Session(null, new Uri("http://service.test/users/" + userName), "c1", userName, "secret", 1, false, "ws");
        }

        /// <summary>
        /// Disposes the stream it is given, so the job's dictation streams are closed after their
        /// bytes are copied into memory for comparison.
        /// </summary>
        private static byte[] ReadAll(Stream stream)
        {
            using (stream)
            {
                var copy = new MemoryStream();
                stream.CopyTo(copy);
                return copy.ToArray();
            }
        }

        [Fact]
        public async Task JobIsStoredEncryptedReadBackThenArchivedAndPurgedByAge()
        {
            var storage = new StorageSubsystem();
            storage.Initialize(this.root);
            var session = NewSession("mt01");

            // DateDictated carries 123 milliseconds and AppointmentTime is today at 9:30, so the
            // exact equality checks after reading show the round trip keeps them to the tick.
            var job = new Job
            {
                TranscriptionID = 42,
                Comments = "call back",
                AppointmentDate = new DateTime(2020, 1, 31),
                AppointmentTime = DateTime.Today.AddHours(9.5),
                DateDictated = new DateTime(2020, 1, 30, 8, 15, 30, 123),
                DictationLength = TimeSpan.FromSeconds(95),
            };
            job.Patient.FirstName = "Ann";
            job.Patient.LastName = "Lee";
            job.Patient.Birthdate = new DateTime(1970, 5, 6);
            // The first associate carries flags, a delivery type and a type list; the second sets
            // only IsPrimary, to show each associate's fields come back on the right entry.
            job.Associates = new List<Associate>
            {
                new Associate { Code = "DR1", AutoFax = true, DeliveryType = 2, AssociateTypes = new List<Uri> { new Uri("http://service.test/types/cc") } },
                new Associate { Code = "DR2", IsPrimary = true },
            };
            // Document, dictation and correction dictation are all loaded, so the stored job must
            // hold all three.
            await job.LoadDocumentAsync(new MemoryStream(Encoding.UTF8.GetBytes("<p>Ann Lee was seen.</p>")));
            await job.LoadDictationAsync(new MemoryStream(new byte[] { 1, 2, 3, 4 }));
            await job.LoadCorrectionDictationAsync(new MemoryStream(new byte[] { 9, 8, 7 }));

            await storage.SaveJobForSessionAsync(job, session);

            // The session's company and user become upper-cased folders under the storage root.
            string jobsFolder = Path.Combine(this.root, "C1", "MT01", "Jobs");
            // Single also asserts the folder holds exactly this one job file.
            string jobFile = Directory.GetFiles(jobsFolder).Single();
            Assert.Equal(".enc", Path.GetExtension(jobFile));
            byte[] stored = File.ReadAllBytes(jobFile);
            // A plain zip starts with "PK"; the stored file is the cipher of one.
            Assert.False(stored[0] == (byte)'P' && stored[1] == (byte)'K');

            // A file that does not decrypt is passed over; the other jobs still load.
            File.WriteAllBytes(Path.Combine(jobsFolder, Guid.NewGuid().ToString("B") + ".enc"), new byte[] { 1, 2, 3 });
            Job read = (await storage.GetActiveJobsForUserAsync(session)).Single();
            // LocalId survives the round trip, and the same id names the stored file.
            Assert.Equal(job.LocalId, read.LocalId);
            Assert.Equal(42, read.TranscriptionID);
            Assert.Equal("call back", read.Comments);
            Assert.Equal(job.AppointmentDate, read.AppointmentDate);
            Assert.Equal(job.AppointmentTime, read.AppointmentTime);
            Assert.Equal(job.DateDictated, read.DateDictated);
            // DateCreated is set by the job itself, not by the test, yet it still comes back
            // unchanged.
            Assert.Equal(job.DateCreated, read.DateCreated);
            Assert.Equal(TimeSpan.FromSeconds(95), read.DictationLength);
            Assert.Equal("Ann", read.Patient.FirstName);
            Assert.Equal(new DateTime(1970, 5, 6), read.Patient.Birthdate);
            Assert.Equal(new[] { "DR1", "DR2" }, read.Associates.Select(i => i.Code));
            Assert.True(read.Associates[0].AutoFax);
            Assert.Equal(2, read.Associates[0].DeliveryType);
            Assert.Equal(new Uri("http://service.test/types/cc"), read.Associates[0].AssociateTypes.Single());
            Assert.True(read.Associates[1].IsPrimary);
            var document = new MemoryStream();
            await read.SaveDocumentAsync(document);
            Assert.Equal("<p>Ann Lee was seen.</p>", Encoding.UTF8.GetString(document.ToArray()));
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, ReadAll(read.GetDictationStream()));
            Assert.True(read.HasCorrectionDictation);
            Assert.Equal(new byte[] { 9, 8, 7 }, ReadAll(read.GetCorrectDictationStream()));

            // Archiving moves the job file out of Jobs into a folder for the current date under
            // Archive, where the copy below finds it.
            await storage.ArchiveActiveJobAsync(job, session);
            Assert.Empty(await storage.GetActiveJobsForUserAsync(session));

            // Jobs an earlier build stored unencrypted (.job) are archived from that file, and a
            // deleted one does not come back.
            var plainJobs = new[] { new Job { TranscriptionID = 43 }, new Job { TranscriptionID = 44 } };
            foreach (var plainJob in plainJobs)
            {
                // Named by LocalId in braced "B" form with the .job extension, next to the
                // encrypted files in the same Jobs folder.
                using (var file = File.Create(Path.Combine(jobsFolder, plainJob.LocalId.ToString("B") + ".job")))
                using (var plainArchive = new JobZipArchive(file))
                {
                    await plainArchive.SaveJobAsync(plainJob);
                }
            }
            await storage.ArchiveActiveJobAsync(plainJobs[0], session);
            // One plain job is archived and the other deleted; both must leave the active set.
            storage.DeleteJobForSession(plainJobs[1], session);
            Assert.Empty(await storage.GetActiveJobsForUserAsync(session));
            string archive = Path.Combine(this.root, "C1", "MT01", "Archive");
            // Archive folders are named by date as yyyy-MM-dd; today's holds the jobs just
            // archived.
            string today = Path.Combine(archive, DateTime.Now.ToString("yyyy-MM-dd"));
            // A folder dated 30 days back, past the 14-day cutoff below, filled by copying today's
            // encrypted file into it.
            string old = Path.Combine(archive, DateTime.Today.AddDays(-30).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            Directory.CreateDirectory(old);
            File.Copy(Path.Combine(today, Path.GetFileName(jobFile)), Path.Combine(old, Path.GetFileName(jobFile)));

            // Session start keeps the last two weeks.
            storage.PurgeArchivedJobs(session, DateTime.MinValue, DateTime.Today.AddDays(-14));
            // With bounds DateTime.MinValue and today minus 14 days, the folder dated 30 days back
            // falls inside the range and is removed, while today's lies after the range and stays.
            Assert.False(Directory.Exists(old));
            Assert.True(Directory.Exists(today));

            // The options window's "remove all".
            storage.PurgeArchivedJobs(session);
            // With no bounds given, every dated folder goes.
            Assert.Empty(Directory.GetDirectories(archive));
        }

        [Fact]
        public async Task ConnectionSettingsKeepASavedLoginWithItsFieldsEncrypted()
        {
            string path = Path.Combine(this.root, "ConnectionSettings.xml");
            var settings = new ConnectionSettingsSubsystem();
            // The file does not exist yet, so the subsystem starts with no saved logins.
            await settings.InitializeAsync(path, null);
            // DateTimeOffset equality compares the UTC instant, so the check below needs this
            // instant back, with the +2 hour offset included.
            var lastLogin = new DateTimeOffset(2020, 1, 31, 8, 15, 0, TimeSpan.FromHours(2));
            settings.Update(new LoginCredentials { Id = "login-7", CompanyCode = "ACMECO", UserName = "transcriber01", ServerId = "server-3", LastLogin = lastLogin });
            await settings.SaveAsync();

            string text = File.ReadAllText(path);
            // None of the four string fields may appear as plain text anywhere in the saved XML.
            foreach (string plain in new[] { "login-7", "ACMECO", "transcriber01", "server-3" })
            {
                Assert.DoesNotContain(plain, text);
            }

            // A second subsystem reads the same file, so the values come back only by decrypting
            // what was saved.
            var reloaded = new ConnectionSettingsSubsystem();
            await reloaded.InitializeAsync(path, null);
            LoginCredentials login = reloaded.GetLoginCredentials().Single();
            Assert.Equal("login-7", login.Id);
            Assert.Equal("ACMECO", login.CompanyCode);
            Assert.Equal("transcriber01", login.UserName);
            Assert.Equal("server-3", login.ServerId);
            Assert.Equal(lastLogin, login.LastLogin);
        }

        [Fact]
        public async Task PersonalFilesAreBackedUpAndRestoredLeavingTheBackupAsItWas()
        {
            string autoText = Path.Combine(this.root, "AutoText");
            string compiled = Path.Combine(this.root, "Compiled");
            // BackupAsync and RestoreAsync both take the three folders in this same order.
            string user = Path.Combine(this.root, "User");
            var files = new Dictionary<string, string>
            {
                [Path.Combine(autoText, "normal.htx")] = "normal exam",
                [Path.Combine(autoText, "notes.hcc")] = "canned comment",
                [Path.Combine(compiled, "medical.clx")] = "compiled words",
                [Path.Combine(user, "mine.tlx")] = "my words",
            };
            foreach (var file in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file.Key));
                File.WriteAllText(file.Key, file.Value);
            }
            // A file with another extension in the same folder; it is not brought back and is gone
            // after the restore.
            File.WriteAllText(Path.Combine(autoText, "skip.txt"), "not a personal file");

            var backup = new BackupSubsystem();
            backup.Initialize(Path.Combine(this.root, "Backups"));
            // The backup set's name is the file name without its .pfb extension: "Monday".
            string backupFile = Path.Combine(this.root, "Backups", "Monday.pfb");
            await backup.BackupAsync(backupFile, autoText, compiled, user, CancellationToken.None);
            Assert.Equal("Monday", (await backup.GetBackupSetsAsync(CancellationToken.None)).Single().Name);

            // Changed after the backup, so the restore must bring back the backed-up text.
            File.WriteAllText(Path.Combine(autoText, "normal.htx"), "changed since");
            // The bytes and the write time are kept to show the restore only reads the backup
            // file.
            byte[] before = File.ReadAllBytes(backupFile);
            DateTime writtenBefore = File.GetLastWriteTimeUtc(backupFile);

            await backup.RestoreAsync(backupFile, autoText, compiled, user, CancellationToken.None);

            foreach (var file in files)
            {
                Assert.Equal(file.Value, File.ReadAllText(file.Key));
            }
            Assert.False(File.Exists(Path.Combine(autoText, "skip.txt")));
            Assert.Equal(before, File.ReadAllBytes(backupFile));
            Assert.Equal(writtenBefore, File.GetLastWriteTimeUtc(backupFile));
        }

        [Fact]
        public async Task ASecondSessionIsRefusedWhileOneIsActive()
        {
            var sessions = new SessionSubsystem();
            Session first = NewSession("mt01");
            Session second = NewSession("mt02");

            Assert.True(await sessions.SetSessionAsync(first));
            // Refused while the first is active, and the current session stays the first.
            Assert.False(await sessions.SetSessionAsync(second));
            Assert.Same(first, sessions.CurrentSession);
            Assert.False(sessions.ActiveSessionCancellationToken.IsCancellationRequested);

            // Taken before clearing; ClearSessionAsync cancels it, so work tied to the old session
            // sees the cancellation.
            CancellationToken firstToken = sessions.ActiveSessionCancellationToken;
            Assert.True(await sessions.ClearSessionAsync());
            Assert.True(firstToken.IsCancellationRequested);
            // Once the first session is cleared, the second is accepted.
            Assert.True(await sessions.SetSessionAsync(second));
            Assert.Same(second, sessions.CurrentSession);
        }

        [Fact]
        public async Task TranscriptionLogIsWrittenAsCsv()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // Fixes the current culture while the report is built; the original is restored in
            // finally.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var entries = new[]
                {
                    new TranscriptionLogEntity { TranscriptionID = 7, PatientID = "P1", PatientFullName = "Lee, Ann", Author = "Dr \"Bo\" Cy", DocumentType = "Consult", Location = "East", Lines = 40, ShadowScribeLines = 3, QTLines = 1, DocumentPrice = 12.5m, IsStat = true, ReceiptCode = "R1" },
                    new TranscriptionLogEntity { TranscriptionID = 8, Author = "Dr Di", IsStat = false },
                };
                // These labels replace five column headers (MRN, Patient, Author, Work Type,
                // Site); the other headers, such as "STD Lines", do not come from the labels.
                var labels = new ReportingLabelsEntity { PatientId = "MRN", PatientName = "Patient", Dictator = "Author", DocumentType = "Work Type", Location = "Site" };
                var report = new TranscriptionLogReport(entries, labels, "Log", true, true);

                Stream stream = await report.GetReport();
                // Rewound before reading, since the stream may be left at the end of what was
                // written.
                stream.Position = 0;
                // Splitting on Environment.NewLine with empty entries removed means a trailing
                // newline adds no line.
                string[] lines = new StreamReader(stream).ReadToEnd().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

                // Every cell is quoted and inner quotes are doubled, as in Dr ""Bo"" Cy. The comma
                // in "Lee, Ann" stays inside one quoted cell. A price of 12.5 prints as "$12.50".
                // In entry 8, unset text and numbers print as empty cells while IsStat false
                // prints "False".
                Assert.Equal(new[]
                {
                    "\"Transcription ID\",\"MRN\",\"Patient\",\"Author\",\"Work Type\",\"Site\",\"STD Lines\",\"ASR Lines\",\"QT Lines\",\"Document Price\",\"STAT\",\"Receipt Code\"",
                    "\"7\",\"P1\",\"Lee, Ann\",\"Dr \"\"Bo\"\" Cy\",\"Consult\",\"East\",\"40\",\"3\",\"1\",\"$12.50\",\"True\",\"R1\"",
                    "\"8\",\"\",\"\",\"Dr Di\",\"\",\"\",\"\",\"\",\"\",\"\",\"False\",\"\"",
                }, lines);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
