/*
 * Holds small application-wide types and a file-based trace listener. ApplicationState follows WPF
 * activation events to keep an IsActive flag. DateRanges gives fixed date bounds. DownloadResult
 * and UploadResult carry the outcome of job transfers. InScribeTraceListener opens its log file in
 * its constructor, under the current user's roaming application data folder. Before it does, it
 * shifts earlier logs back into two backup files, and it then writes each trace event as a line
 * stamped with the time, process and thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Solridex.InScribe.Subsystems.Job;
using Solridex.Core;
using System.ComponentModel;
using System.Diagnostics;
using System.Net.Http;
using System.Security.Cryptography;
using MessageBox = System.Windows.MessageBox;

namespace Solridex.InScribe
{
    public class ApplicationState
    {
        public bool IsActive
        {
            get;
            set;
        }

        public ApplicationState(System.Windows.Application application)
        {
            application.Activated += this.application_Activated;
            application.Deactivated += this.application_Deactivated;
        }

        private void application_Deactivated(object sender, EventArgs e)
        {
            this.IsActive = false;
            // Dismisses any key tips on display when the application loses activation, so they
            // don't linger while another window has focus.
            System.Windows.Controls.KeyTipService.DismissKeyTips();
        }

        private void application_Activated(object sender, EventArgs e)
        {
            this.IsActive = true;
        }
    }

    /// <summary>
    /// Both bounds fall at midnight, so a time later on 31 December 3000 compares greater than
    /// MaximumDate.
    /// </summary>
    public static class DateRanges
    {
        public static readonly DateTime MinimumDate = new DateTime(1800, 1, 1);
        public static readonly DateTime MaximumDate = new DateTime(3000, 12, 31);
    }

    /// <summary>
    /// Pairs the jobs fetched with a status; DownloadedJobs has no initializer and stays null until
    /// it is set.
    /// </summary>
    public class DownloadResult
    {
        public List<Subsystems.Job.Job> DownloadedJobs
        {
            get; set;
        }

        public DownloadResultStatus Status
        {
            get; set;
        }
    }

    /// <summary>
    /// What an upload pass did: how many jobs went up, and whether any failed.
    /// </summary>
    public class UploadResult
    {
        public int NumberOfUploads
        {
            get; set;
        }

        public UploadResultStatus Status
        {
            get; set;
        }
    }

    public class InScribeTraceListener : TraceListener
    {
        /// <summary>
        /// Cached once because the process id can't change, and it is stamped into every TraceEvent
        /// line so entries can be told apart by process.
        /// </summary>
        private string processIdString;
        private TextWriter textWriter;
        private string currentTraceFilePath;
        private string primaryBackupTraceFilePath;
        private string secondaryBackupTraceFilePath;

        public string CurrentTraceFilePath
        {
            get { return this.currentTraceFilePath; }
        }

        public string PrimaryBackupTraceFilePath
        {
            get { return this.primaryBackupTraceFilePath; }
        }

        public string SecondaryBackupTraceFilePath
        {
            get { return this.secondaryBackupTraceFilePath; }
        }

        /// <summary>
        /// Both constructors open the log file at once, so construction throws if even the
        /// time-stamped fallback file can't be opened.
        /// </summary>
        public InScribeTraceListener() :
            base()
        {
            this.processIdString = Process.GetCurrentProcess().Id.ToString();
            this.CreateLogFile();
        }

        public InScribeTraceListener(string name) :
            base(name)
        {
            this.processIdString = Process.GetCurrentProcess().Id.ToString();
            this.CreateLogFile();
        }

        /// <summary>
        /// Create a log file and save it in pre-defined location. 
        /// </summary>
        private void CreateLogFile()
        {
            // Creat folder if not exist
            var baseDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Solridex\\InScribe 6");
            // CreateDirectory does nothing if the folder already exists, so this is safe to run on
            // every start.
            Directory.CreateDirectory(baseDirectory);

            var defaultTraceFilePath = Path.Combine(baseDirectory, "trace.log");
            this.primaryBackupTraceFilePath = Path.Combine(baseDirectory, "trace_backup.log");
            this.secondaryBackupTraceFilePath = Path.Combine(baseDirectory, "trace_backup_backup.log");
            // Named with the yyMMdd_HHmmss pattern, so it has one-second resolution and is only
            // used if trace.log can't be opened.
            var timeStampedTraceFilePath = Path.Combine(baseDirectory, "trace_" + DateTime.Now.ToString("yyMMdd_HHmmss") + ".log");

            // The oldest copy is made first: the primary backup goes to the secondary, then
            // trace.log goes to the primary. In the reverse order both backups would end up
            // holding the same trace.log. Failures are kept rather than thrown, so logging can
            // still start.
            Exception backupBackupFailed;
            try
            {
                if (File.Exists(this.primaryBackupTraceFilePath))
                {
                    File.Copy(this.primaryBackupTraceFilePath, this.secondaryBackupTraceFilePath, true);
                }
                backupBackupFailed = null;
            }
            catch (Exception ex)
            {
                backupBackupFailed = ex;
            }

            Exception backupFailed;
            try
            {
                if (File.Exists(defaultTraceFilePath))
                {
                    File.Copy(defaultTraceFilePath, this.primaryBackupTraceFilePath, true);
                }
                backupFailed = null;
            }
            catch (Exception ex)
            {
                backupFailed = ex;
            }

            Exception createFailed = null;
            try
            {
                this.currentTraceFilePath = defaultTraceFilePath;
                // StreamWriter overwrites any existing trace.log, which is why the rotation above
                // has to run first.
                this.textWriter = new StreamWriter(defaultTraceFilePath);
            }
            catch (Exception ex)
            {
                createFailed = ex;
                this.currentTraceFilePath = null;
                this.textWriter = null;
            }

            try
            {
                // A null path marks the failed open of trace.log and switches to the time-stamped
                // file.
                if (this.currentTraceFilePath == null)
                {
                    this.currentTraceFilePath = timeStampedTraceFilePath;
                    this.textWriter = new StreamWriter(timeStampedTraceFilePath);
                }

                // Rotation and creation errors are written into the new log itself, because until
                // now there was no writer to report them to.
                if (backupBackupFailed != null)
                {
                    this.TraceEvent(null, this.GetType().FullName, TraceEventType.Error, 0, "Backup Backup Failed: {0}", backupBackupFailed);
                }
                if (backupFailed != null)
                {
                    this.TraceEvent(null, this.GetType().FullName, TraceEventType.Error, 0, "Log Backup Failed: {0}", backupFailed);
                }
                if (createFailed != null)
                {
                    this.TraceEvent(null, this.GetType().FullName, TraceEventType.Error, 0, "Log Creation Failed: {0}", createFailed);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes raw text with no timestamp or source prefix; textWriter is never null once
        /// construction succeeds.
        /// </summary>
        public override void Write(string message)
        {
            this.textWriter.Write(message);
        }

        public override void WriteLine(string message)
        {
            this.textWriter.WriteLine(message);
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id)
        {
            // Each line reads time - process.thread - source - type; the event id isn't written.
            this.textWriter.WriteLine("{0:yyyy/MM/dd HH:mm:ss.fff} - {4}.{1} - {2} - {3}", DateTime.Now, Thread.CurrentThread.ManagedThreadId, source, eventType, this.processIdString);
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            this.textWriter.WriteLine("{0:yyyy/MM/dd HH:mm:ss.fff} - {5}.{1} - {2} - {3}: {4}", DateTime.Now, Thread.CurrentThread.ManagedThreadId, source, eventType, message, this.processIdString);
        }

        /// <summary>
        /// With null args the format is written verbatim and its braces aren't parsed. Otherwise
        /// string.Format fills it in, so "Failed: {0}" with one exception gives "Failed: " followed
        /// by the exception's ToString().
        /// </summary>
        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
        {
            string message;
            if (args != null)
            {
                message = string.Format(format, args);
            }
            else
            {
                message = format;
            }
            this.textWriter.WriteLine("{0:yyyy/MM/dd HH:mm:ss.fff} - {5}.{1} - {2} - {3}: {4}", DateTime.Now, Thread.CurrentThread.ManagedThreadId, source, eventType, message, this.processIdString);
        }

        /// <summary>
        /// StreamWriter buffers its output, so entries reach the file only on Flush or Close.
        /// </summary>
        public override void Close()
        {
            this.textWriter.Close();
            base.Close();
        }

        public override void Flush()
        {
            this.textWriter.Flush();
            base.Flush();
        }
    }
}
