/*
 * Manages .pfb backup archives. It lists and deletes them in a configured folder, checks proposed
 * names, and writes or restores the contents of three data folders through BackupZipArchive.
 * Initialize must run first, because name checks, listing and CreateBackupSet build their paths
 * from the folder it stores. CreateBackupSet only produces a BackupSet entity; the file itself
 * appears when BackupAsync is called with that entity's path. One SemaphoreSlim lets only one of
 * listing, backup, restore or delete run at a time.
 */
namespace Solridex.InScribe.Subsystems.Backup
{
    using Solridex.InScribe.Subsystems.Backup.Entities;
    using Solridex.InScribe.ZipArchives;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Threading;
    using System.Threading.Tasks;

    public class BackupSubsystem
    {
        private TraceSource traceSource;

        /// <summary>
        /// Set only by Initialize and null before it runs, in which case IsValid,
        /// GetBackupSetsAsync and CreateBackupSet throw from Path.Combine or Directory.GetFiles.
        /// </summary>
        private string BackupDirectory;
        private const string BackupExtension = ".pfb";

        /// <summary>
        /// Async gate with an initial and maximum count of 1, held across awaits by listing,
        /// backup, restore and delete. A C# lock statement cannot contain an await.
        /// </summary>
        private SemaphoreSlim lockObject = new SemaphoreSlim(1, 1);

        public BackupSubsystem()
        {
            traceSource = new TraceSource(GetType().FullName);
        }

        public void Initialize(string backupDirectory)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Initialize: {0}", backupDirectory);
            try
            {
                this.BackupDirectory = backupDirectory;
                Directory.CreateDirectory(backupDirectory);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public string GetDefaultBackupName()
        {
            // Resolves to InScribe 6\Backup.pfb under the user's personal documents folder and
            // ignores BackupDirectory. The folder is not created here; BackupAsync creates a
            // missing parent when it writes.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "InScribe 6", "Backup" + BackupExtension);
        }

        private BackupSet CreateBackupSetEntity(string name, string filename)
        {
            return new BackupSet
            {
                Name = name,
                FilePath = filename
            };
        }

        public bool IsValid(string name)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "IsValid: {0}", name);
            try
            {
                bool isValid = true;
                // Rejects a name containing any character the platform forbids in file names, so
                // "a/b" fails on the slash. Otherwise the name is rejected when name.pfb already
                // exists in BackupDirectory, so "Weekly" fails once Weekly.pfb is there. A null
                // name throws in Any.
                if (name.Any(i => Path.GetInvalidFileNameChars().Any(j => i == j)))
                {
                    isValid = false;
                }
                else if (File.Exists(Path.Combine(this.BackupDirectory, name + BackupExtension)))
                {
                    isValid = false;
                }
                return isValid;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public async Task<List<BackupSet>> GetBackupSetsAsync(CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetBackupSets");
            // The wait sits outside try, so a cancelled wait throws without reaching finally and
            // never releases a slot it did not take.
            await lockObject.WaitAsync(cancellationToken);
            try
            {
                List<BackupSet> backupSets = new List<BackupSet>();
                // Only the top level of BackupDirectory is searched, and each entity is named by
                // its file name without extension, so Weekly.pfb lists as "Weekly".
                foreach (string file in Directory.GetFiles(this.BackupDirectory, "*" + BackupExtension))
                {
                    backupSets.Add(CreateBackupSetEntity(Path.GetFileNameWithoutExtension(file), file));
                }
                return backupSets;
            }
            finally
            {
                lockObject.Release();
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public BackupSet CreateBackupSet(string name)
        {
            // Unlike IsValid, this does not check the name's characters. It only refuses an
            // existing file, and it creates nothing on disk.
            var backupFilename = Path.Combine(BackupDirectory, name + BackupExtension);
            if (File.Exists(backupFilename))
            {
                throw new InvalidOperationException("Backup allready exists.");
            }
            return CreateBackupSetEntity(name, backupFilename);
        }

        public async Task BackupAsync(string backupFilename, string autoTextDirectory, string compiledDictionaryDirectory, string userDictionaryDirectory, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "BackupAsync: {0}", backupFilename);

            // Outside try for the same reason as in GetBackupSetsAsync; this also keeps a
            // cancelled wait away from the catch that deletes backupFilename.
            await lockObject.WaitAsync(cancellationToken);
            try
            {
                // The target path can be anywhere, not only in BackupDirectory, so its parent
                // folder is created first.
                Directory.CreateDirectory(Path.GetDirectoryName(backupFilename));
                // An earlier file at this path is removed before writing, so if the new backup
                // then fails, the older one is gone as well.
                if (File.Exists(backupFilename))
                {
                    File.Delete(backupFilename);
                }

                using (var zipArchiveStream = new FileStream(backupFilename, FileMode.Create, FileAccess.ReadWrite))
                using (var zipArchive = new BackupZipArchive(zipArchiveStream))
                {
                    await zipArchive.SaveToBackupAsync(autoTextDirectory, compiledDictionaryDirectory, userDictionaryDirectory, cancellationToken);
                }
            }
            catch(Exception)
            {
                // This runs after both using blocks have disposed the stream and the archive, so
                // the file handle is closed and the partial archive can be deleted before the
                // exception is rethrown.
                if (File.Exists(backupFilename))
                {
                    File.Delete(backupFilename);
                }
                throw;
            }
            finally
            {
                lockObject.Release();
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public async Task RestoreAsync(string backupFilename, string autoTextDirectory, string compiledDictionaryDirectory, string userDictionaryDirectory, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "RestoreAsync: {0}", backupFilename);

            await lockObject.WaitAsync(cancellationToken);
            try
            {
                // Checked before anything is deleted, so a wrong path leaves the three data
                // folders untouched.
                if (!File.Exists(backupFilename))
                {
                    throw new FileNotFoundException("Backup missing.");
                }

                // Each folder is removed recursively and then recreated empty, so a restore
                // replaces the data rather than merging into it. A failure after this point cannot
                // bring back the deleted contents.
                if (Directory.Exists(autoTextDirectory))
                {
                    Directory.Delete(autoTextDirectory, true);
                }

                if (Directory.Exists(userDictionaryDirectory))
                {
                    Directory.Delete(userDictionaryDirectory, true);
                }

                if (Directory.Exists(compiledDictionaryDirectory))
                {
                    Directory.Delete(compiledDictionaryDirectory, true);
                }

                Directory.CreateDirectory(autoTextDirectory);
                Directory.CreateDirectory(userDictionaryDirectory);
                Directory.CreateDirectory(compiledDictionaryDirectory);

                using (var backupZipArchiveStream = new FileStream(backupFilename, FileMode.Open, FileAccess.Read))
                using (var backupZipArchive = new BackupZipArchive(backupZipArchiveStream, System.IO.Compression.ZipArchiveMode.Read))
                {
                    await backupZipArchive.LoadFromBackupAsync(autoTextDirectory, compiledDictionaryDirectory, userDictionaryDirectory, cancellationToken);
                }
            }
            finally
            {
                lockObject.Release();
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public async Task DeleteBackupAsync(BackupSet backupSet, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "DeleteBackup: {0}", backupSet);

            await lockObject.WaitAsync(cancellationToken);
            try
            {
                // A missing file is skipped without error, so deleting the same BackupSet twice
                // succeeds.
                if (File.Exists(backupSet.FilePath))
                {
                    File.Delete(backupSet.FilePath);
                }
            }
            finally
            {
                lockObject.Release();
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Only builds the dialog; the caller shows it and reads the chosen path. The filter uses
        /// the description|pattern form, giving "Personal Files Backup (*.pfb)|*.pfb".
        /// </summary>
        public Microsoft.Win32.SaveFileDialog CreateSaveBackupDialog()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "CreateSaveBackupDialog");
            try
            {
                return new Microsoft.Win32.SaveFileDialog
                {
                    Filter = $"Personal Files Backup (*{BackupExtension})|*{BackupExtension}"
                };
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Uses the same filter as the save dialog, so only .pfb files are offered for restore.
        /// </summary>
        public Microsoft.Win32.OpenFileDialog CreateRestoreBackupDialog()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "CreateRestoreBackupDialoge");
            try
            {
                return new Microsoft.Win32.OpenFileDialog
                {
                    Filter = $"Personal Files Backup (*{BackupExtension})|*{BackupExtension}"
                };
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
