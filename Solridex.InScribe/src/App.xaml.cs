using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using AnalyticsService;
using Microsoft.Win32;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.Action;
using Solridex.InScribe.Subsystems.Analytics;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.AutoText;
using Solridex.InScribe.Subsystems.Backup;
using Solridex.InScribe.Subsystems.Caching;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Dictionary;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Legacy;
using Solridex.InScribe.Subsystems.Localization;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Reporting;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Shortcuts;
using Solridex.InScribe.Subsystems.Storage;
using Solridex.InScribe.Subsystems.Training;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.Windows.Main;
using Timer = Solridex.InScribe.Subsystems.Analytics.Timer;

namespace Solridex.InScribe
{
    /// <summary>
    /// The program. It switches tracing on, creates every subsystem and joins them, opens the main
    /// window, which takes them from here, and then checks the version, logs the user in and starts
    /// the session (App.Login.cs). Cancelling the login or a failed version check ends it.
    /// </summary>
    public partial class App : Application, IMainWindowSink
    {
        #region Fields

        private const string CONNECTION_SETTINGS_FILE = "ConnectionSettings.xml";
        private const string SETTINGS_FILE = "Settings.xml";
        private const string DATABASE_FILE = "Database.xml";

        /// <summary>
        /// The user's own files are kept beside the trace log (see InScribeTraceListener); what is
        /// installed with the program (the training programs, the dictionaries) beside the program.
        /// </summary>
        private static readonly string dataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Solridex", "InScribe 6");
        private static readonly string installDirectory = AppContext.BaseDirectory;

        private InScribeTraceListener traceListener;
        private TraceSource traceSource;

        #endregion

        #region IMainWindowSink

        public JobSubsystem JobSubsystem { get; private set; }
        public SettingsSubsystem SettingsSubsystem { get; private set; }
        public DatabaseSubsystem DatabaseSubsystem { get; private set; }
        public SessionSubsystem SessionSubsystem { get; private set; }
        public StorageSubsystem StorageSubsystem { get; private set; }
        public ActionSubsystem ActionSubsystem { get; private set; }
        public OperationSubsystem OperationSubsystem { get; private set; }
        public AutoTextSubsystem AutoTextSubsystem { get; private set; }
        public ReportingSubsystem ReportingSubsystem { get; private set; }
        public DictionarySubsystem DictionarySubsystem { get; private set; }
        public BackupSubsystem BackupSubsystem { get; private set; }
        public LocalizationSubsystem LocalizationSubsystem { get; private set; }
        public ShortcutSubsystem ShortcutSubsystem { get; private set; }
        public HotKeySubsystem HotKeySubsystem { get; private set; }
        public TrainingSubsystem TrainingSubsystem { get; private set; }
        public ConnectionSettingsSubsystem ConnectionSettingsSubsystem { get; private set; }
        public CachingSubsystem CachingSubsystem { get; private set; }
        public TransferSubsystem TransferSubsystem { get; private set; }
        public AnalyticsSubsystem AnalyticsSubsystem { get; private set; }
        public AudioPlayerSubsystem AudioPlayerSubsystem { get; private set; }
        public FootPedalSubsystem FootPedalSubsystem { get; private set; }

        public string ApplicationVersion { get; private set; }
        public string IEVersion { get; private set; }
        public ApplicationState ApplicationState { get; private set; }
        public Timer Uptime { get; private set; }

        /// <summary>
        /// Opens a ticket for the user with the comments given, and attaches the trace logs (the
        /// current one and its two backups) so that support sees what led up to it. The ticket's
        /// number is given back.
        /// </summary>
        public async Task<int?> SubmitTicketAsync(string email, string phone, string comments, CompanyUser companyUser, Session currentSession, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SubmitTicketAsync");
            try
            {
                IProxy proxy = this.ConnectionSettingsSubsystem.GetProxy();
                var ticket = ModelFactory.CreateTicket(Programs.InScribeNETUri, companyUser.Id, email, phone, comments, null);
                var ticketContainer = await proxy.CreateCompanyUserTicketAsync(ticket, companyUser.TicketsURL, currentSession.Token, cancellationToken);

                this.traceListener.Flush();
                var traceFilePaths = new[] { this.traceListener.CurrentTraceFilePath, this.traceListener.PrimaryBackupTraceFilePath, this.traceListener.SecondaryBackupTraceFilePath };
                foreach (var traceFilePath in traceFilePaths.Where(File.Exists))
                {
                    var attachment = ModelFactory.CreateTicketAttachment(Path.GetFileName(traceFilePath));
                    var attachmentContainer = await proxy.CreateTicketAttachmentAsync(attachment, ticketContainer.AttachmentsURL, currentSession.Token, cancellationToken);
                    // The current log is still open for writing, so it is shared for reading.
                    using (var stream = new FileStream(traceFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        await proxy.UploadTicketAttachmentAsync(stream, new MediaTypeHeaderValue("text/plain"), attachmentContainer.EditMediaURL, currentSession.Token, cancellationToken);
                    }
                }

                return ticketContainer.Content.Number;
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region Start

        protected override async void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // Every class traces through a source named after it; each source is switched on as it
            // is first used and writes to the one log file, flushed at every line so that the log
            // survives a crash and can be sent with a ticket.
            this.traceListener = new InScribeTraceListener();
            Trace.AutoFlush = true;
            TraceSource.Initializing += this.TraceSource_Initializing;
            this.traceSource = new TraceSource(GetType().FullName);

            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnStartup");
            try
            {
                this.Uptime = new Timer();
                this.ApplicationState = new ApplicationState(this);
                this.ApplicationVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
                this.IEVersion = GetIEVersion();

                await this.InitializeSubsystemsAsync();

                var mainWindow = new MainWindow(this);
                this.MainWindow = mainWindow;
                mainWindow.Show();
                // The pedals plugged in already are announced only now, with the main window
                // listening, so that it gives each its saved configuration.
                this.FootPedalSubsystem.Initialize();

                if (!await this.CheckVersionAsync(CancellationToken.None) || !await this.ShowLoginAsync(CancellationToken.None))
                {
                    this.Shutdown();
                }
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnStartup: {0}", ex);
                MessageBox.Show("Unable to start InScribe.", "InScribe", MessageBoxButton.OK, MessageBoxImage.Error);
                this.Shutdown();
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// A failure that a command's own handler has reported and rethrown (from an async void
        /// handler, such as the diagnostics ticket's) reaches the dispatcher: it is traced, and the
        /// program carries on.
        /// </summary>
        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Error, 0, "Unhandled exception: {0}", e.Exception);
            e.Handled = true;
        }

        private void TraceSource_Initializing(object sender, InitializingTraceSourceEventArgs e)
        {
            e.TraceSource.Switch.Level = SourceLevels.All;
            e.TraceSource.Listeners.Add(this.traceListener);
        }

        /// <summary>
        /// Creates the subsystems, each initialized once those it is given exist. The database is
        /// opened for each session, in the session's own folder (see StartSessionAsync); the foot
        /// pedals once the main window listens.
        /// </summary>
        private async Task InitializeSubsystemsAsync()
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "InitializeSubsystemsAsync: {0}", dataDirectory);
            try
            {
                // The previous version's settings are taken over while this version has none.
                var legacySubsystem = new LegacySubsystem();
                this.ConnectionSettingsSubsystem = new ConnectionSettingsSubsystem();
                await this.ConnectionSettingsSubsystem.InitializeAsync(Path.Combine(dataDirectory, CONNECTION_SETTINGS_FILE), legacySubsystem);
                this.SettingsSubsystem = new SettingsSubsystem();
                await this.SettingsSubsystem.InitializeAsync(Path.Combine(dataDirectory, SETTINGS_FILE), legacySubsystem);

                this.StorageSubsystem = new StorageSubsystem();
                this.StorageSubsystem.Initialize(Path.Combine(dataDirectory, "Jobs"));
                this.SessionSubsystem = new SessionSubsystem();
                this.DatabaseSubsystem = new DatabaseSubsystem();
                this.CachingSubsystem = new CachingSubsystem();
                this.CachingSubsystem.Initialize(this.ConnectionSettingsSubsystem, this.SessionSubsystem, this.DatabaseSubsystem);
                this.JobSubsystem = new JobSubsystem();
                this.OperationSubsystem = new OperationSubsystem();
                this.TransferSubsystem = new TransferSubsystem();
                this.TransferSubsystem.Initialize(this.ConnectionSettingsSubsystem, this.SessionSubsystem, this.DatabaseSubsystem, this.StorageSubsystem);
                this.TrainingSubsystem = new TrainingSubsystem();
                this.TrainingSubsystem.Initialize(Path.Combine(installDirectory, "Training"), this.SessionSubsystem, this.ConnectionSettingsSubsystem);
                this.BackupSubsystem = new BackupSubsystem();
                this.BackupSubsystem.Initialize(Path.Combine(dataDirectory, "Backups"));
                this.ReportingSubsystem = new ReportingSubsystem();

                this.ActionSubsystem = new ActionSubsystem();
                this.ActionSubsystem.Initialize();
                this.ShortcutSubsystem = new ShortcutSubsystem();
                this.LocalizationSubsystem = new LocalizationSubsystem();
                this.AutoTextSubsystem = new AutoTextSubsystem();
                this.AutoTextSubsystem.Initialize(Path.Combine(dataDirectory, "AutoText"));
                this.DictionarySubsystem = new DictionarySubsystem();
                this.DictionarySubsystem.Initialize(Path.Combine(installDirectory, "Dictionaries"));
                this.HotKeySubsystem = new HotKeySubsystem();

                // Analytics go to the analytics service's stand-in (stubs/AnalyticsService).
                this.AnalyticsSubsystem = new AnalyticsSubsystem(new StandInAnalytics());
                this.AnalyticsSubsystem.Initialize(this.SessionSubsystem);
                this.AudioPlayerSubsystem = new AudioPlayerSubsystem();
                this.AudioPlayerSubsystem.Initialize(this.JobSubsystem, this.SettingsSubsystem);
                this.FootPedalSubsystem = new FootPedalSubsystem();
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The version of Internet Explorer, whose browser control shows the editor; null where
        /// none is installed.
        /// </summary>
        private static string GetIEVersion()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Internet Explorer"))
            {
                return (key?.GetValue("svcVersion") ?? key?.GetValue("Version")) as string;
            }
        }

        /// <summary>
        /// Dialogs open over the window in use: the main window, or the dialog they are asked from
        /// (the login window, the options window).
        /// </summary>
        private Window GetOwner()
        {
            return this.Windows.OfType<Window>().FirstOrDefault(i => i.IsActive) ?? this.MainWindow;
        }

        #endregion
    }
}
