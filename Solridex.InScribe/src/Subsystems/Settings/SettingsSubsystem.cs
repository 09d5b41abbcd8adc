/*
 * Keeps the application's settings in memory as one Entities.Settings object and moves it to and
 * from an XML file that may be encrypted. InitializeAsync reads the file, or legacy settings when
 * no file exists, rewrites old sort column ids, fills any missing collections and user defaults,
 * then notifies every registered listener. SaveAsync serializes the whole object to memory, writes
 * it to disk with retries, and notifies the listeners again. Between those calls, the getters and
 * Update methods read and change the shared object in place, so a change reaches disk only at the
 * next SaveAsync. InitializeAsync must run before SaveAsync because it records the file path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Xml;
using System.Xml.Serialization;
using Solridex.Encryption;
using Solridex.Core;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Legacy;
using Solridex.InScribe.Windows.Shortcuts;

namespace Solridex.InScribe.Subsystems.Settings
{
    /// <summary>
    /// Holds a single settings graph per instance. Every public accessor works on the same graph,
    /// and the graph is replaced as a whole only when a file or legacy settings are loaded.
    /// </summary>
    public class SettingsSubsystem
    {
        /// <summary>
        /// Fixed identity given to the one stored user. Both the default user and any user passed
        /// to UpdateInScribeUserSettings get this Id, whatever Id they carried before.
        /// </summary>
        public static readonly Uri InScribeUserUri = new Uri( "http://inscribe/Settings/InScribeUser" );

        /// <summary>
        /// Set by InitializeAsync. It is consulted only when no settings file exists on disk.
        /// </summary>
        private LegacySubsystem legacySubsystem = null;

        /// <summary>
        /// Recorded by InitializeAsync and used again by SaveAsync to get the salt and the
        /// destination. SaveAsync therefore depends on InitializeAsync having run first.
        /// </summary>
        private String settingsFilePath;

        /// <summary>
        /// Named after the runtime type's full name. Every public method brackets its work with
        /// Start and Stop events on it.
        /// </summary>
        private TraceSource traceSource = null;

        /// <summary>
        /// Raised only for the length of the disk write inside SaveAsync and lowered in a finally
        /// block. Another SaveAsync that finds it raised counts that attempt as failed and retries.
        /// </summary>
        private bool isSavingToDisk = false;

        /// <summary>
        /// Namespace given to the root Settings element that SaveAsync writes. LoadAsync checks
        /// only the element name, not this namespace.
        /// </summary>
        public const string NS_SETTINGS = "http://solridex.com/InScribe/6/Settings";

        /// <summary>
        /// The live settings graph. It is never null after construction, and UpdateSettings keeps
        /// its three collections and InScribeUser non-null whenever it is replaced.
        /// </summary>
        private Entities.Settings settings;

        /// <summary>
        /// Key bytes passed, together with the per-file salt, both to the decryption in
        /// InitializeAsync and to the verified disk write in SaveAsync. Reads and writes must use
        /// the same bytes.
        /// </summary>
        private byte[] password = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// Initialization vector passed alongside the key and salt on both the read path and the
        /// write path.
        /// </summary>
        private byte[] iv = { 0x2B, 0x4B, 0xF1, 0x07, 0xD3, 0x84, 0x13, 0xD3, 0xFA, 0x25, 0x98, 0x99, 0x6B, 0xA4, 0x3E, 0x7B };

        /// <summary>
        /// Builds an empty but usable graph so the getters work even before InitializeAsync, or
        /// when neither a file nor legacy settings exist.
        /// </summary>
        public SettingsSubsystem()
        {
            // Uses GetType() rather than a fixed name, so a derived type traces under its own full
            // name.
            traceSource = new TraceSource( this.GetType().FullName );

            // The graph must be assigned before the call below, because
            // GetInScribeUserSettingsWithDefaults reads settings.InScribeUser and would fail on a
            // null settings field.
            settings = new Entities.Settings
            {
                Users = new Dictionary<String, Entities.User>(),
                ConfiguredFootPedals = new Dictionary<String, FootPedalSettings>(),
                TranscriptionistFeedbackViews = new Dictionary<Uri, TranscriptionistFeedbackView>()
            };

            // settings.InScribeUser is still null at this point, so the call builds a completely
            // new default user, which is stored here.
            settings.InScribeUser = GetInScribeUserSettingsWithDefaults();
        }

        /// <summary>
        /// A set, so one sink can be registered only once. InitializeAsync and SaveAsync copy it
        /// with ToList before notifying.
        /// </summary>
        private HashSet<ISettingsSubsystemSink> observers = new HashSet<ISettingsSubsystemSink>();

        /// <summary>
        /// Registers a sink that is told about loads and saves. A repeated registration changes
        /// nothing and is only traced as a warning.
        /// </summary>
        public void AddListener( ISettingsSubsystemSink sink )
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "AddListener" );

            try
            {
                // HashSet.Add would ignore the duplicate anyway; the explicit check exists so the
                // duplicate can be reported in the trace.
                if ( observers.Contains( sink ) )
                {
                    traceSource.TraceEvent( TraceEventType.Warning, 0, "Cannot add listener. It is already in queue." );

                    return;
                }

                observers.Add( sink );
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }

        /// <summary>
        /// Unregisters a sink. Removing one that was never added is not an error; it only produces
        /// a warning trace.
        /// </summary>
        public void RemoveListener( ISettingsSubsystemSink sink )
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "RemoveListener" );

            try
            {
                // Remove returns false when the sink is absent, and that result alone decides
                // whether the warning is written.
                if ( !observers.Remove( sink ) )
                {
                    traceSource.TraceEvent( TraceEventType.Warning, 0, "Cannot remove listener. It does not exist in queue." );
                }
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }


        /// <summary>
        /// Swaps in a newly loaded graph and repairs it so later code can rely on non-null
        /// collections and a non-null InScribeUser. For example, legacy settings that have Users
        /// but no ConfiguredFootPedals end up with an empty foot pedal dictionary instead of null.
        /// </summary>
        private void UpdateSettings( Entities.Settings updateSettings )
        {
            // The field is assigned before the checks, because GetInScribeUserSettingsWithDefaults
            // below reads settings.InScribeUser from the field, not from the parameter.
            settings = updateSettings;

            // A null input gives a fresh graph, which the checks below then fill in completely.
            if ( settings == null )
            {
                settings = new Entities.Settings();
            }

            if ( settings.TranscriptionistFeedbackViews == null )
            {
                settings.TranscriptionistFeedbackViews = new Dictionary<Uri, TranscriptionistFeedbackView>();
            }

            if ( settings.ConfiguredFootPedals == null )
            {
                settings.ConfiguredFootPedals = new Dictionary<String, FootPedalSettings>();
            }

            if ( settings.Users == null )
            {
                settings.Users = new Dictionary<String, User>();
            }

            // Sub-settings of a user that is already present are not completed here.
            // GetInScribeUserSettingsWithDefaults fills those in place whenever it is called.
            if ( settings.InScribeUser == null )
            {
                settings.InScribeUser = GetInScribeUserSettingsWithDefaults();
            }
        }

        /// <summary>
        /// Loads settings once at startup and then notifies the listeners with the result. A file
        /// on disk takes precedence; legacy settings are used only when the file is missing. When
        /// neither source is available, the constructor's defaults stay in place. Exceptions from
        /// decryption or LoadAsync propagate, and in that case the listeners are not notified.
        /// </summary>
        public async Task InitializeAsync( String settingsFilePath, LegacySubsystem legacySubsystem )
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "InitializeAsync: {0}", settingsFilePath );

            try
            {
                // Stored before any disk access so that a later SaveAsync writes to the same path,
                // even if loading fails.
                this.settingsFilePath = settingsFilePath;
                this.legacySubsystem = legacySubsystem;

                // The encrypted state and the salt are both read from the path before the file is
                // opened below.
                var isEncrypted = EncryptionFactory.IsEncrypted( this.settingsFilePath );
                var salt = EncryptionFactory.GetSalt( this.settingsFilePath );

                // Make sure the directory exists
                Directory.CreateDirectory( Path.GetDirectoryName( settingsFilePath ) );

                // Read in any existing local settings first because we want the version from disk to take priority
                if ( File.Exists( settingsFilePath ) )
                {
                    // The file is opened with FileShare.None, so no other handle can open it while
                    // it is being read.
                    using ( var fileStream = new FileStream( settingsFilePath, FileMode.Open, FileAccess.Read, FileShare.None ) )
                    {
                        if ( isEncrypted )
                        {
                            // The whole file is decrypted into memory first, and the XML is parsed
                            // from that copy.
                            using ( var decryptedStream = new MemoryStream() )
                            {
                                await EncryptionFactory.DecryptAsync( fileStream, decryptedStream, salt, password, iv );

                                // Rewinds the buffer after decryption, which leaves the position
                                // at the end. Without the rewind, the reader would see no data and
                                // LoadAsync would throw.
                                decryptedStream.Seek( 0, SeekOrigin.Begin );

                                await LoadAsync( decryptedStream );
                            }
                        }
                        else
                        {
                            await LoadAsync( fileStream );
                        }
                    }
                }
                else if ( this.legacySubsystem != null )
                {
                    // No settings file exists yet, so fall back to the legacy settings.
                    var inScribeSettings = this.legacySubsystem.GetLegacyInScribeSettings();

                    // We got some settings so setup
                    if ( inScribeSettings != null )
                    {
                        // Legacy settings go through the same repair step as file settings, but
                        // not through the sort column migration in LoadAsync.
                        UpdateSettings( inScribeSettings );
                    }
                }

                // Notifies the listeners with the loaded graph and waits for all of them to
                // finish. The ToList copy keeps a listener that adds or removes sinks from
                // disturbing the enumeration. If any listener faults, the exception is raised here
                // after all listeners have completed.
                await Task.WhenAll( observers.ToList().Select( i => i.SettingsLoadedAsync( this, settings ) ) );
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }

        /**
        * Migrates DataGridSettings for data grids that need to support sorting by a field value normally it is used for
        * built in sortable columns.
        * */
        private void MigrateDataGridSettings( DataGridSettings dataGridSettings )
        {

            // Check if the the sortColumnId isn't null and doesn't start with the required preAppend.
            if ( dataGridSettings.SortColumnId != null && !dataGridSettings.SortColumnId.StartsWith( "FieldValues[" ) )
            {
                // Prepend it with the Brackets. Required for Sorting by a field values.
                dataGridSettings.SortColumnId = String.Format( "FieldValues[{0}]", dataGridSettings.SortColumnId );
            }
        }

        /// <summary>
        /// Applies the sort column migration to both grids of every header configuration and skips
        /// a grid that is null. The list itself must be non-null; LoadAsync checks this before
        /// calling. Because MigrateDataGridSettings leaves an id that already starts with
        /// "FieldValues[" alone, running this on every load is harmless. For example, "Author"
        /// becomes "FieldValues[Author]" once and then stays that way.
        /// </summary>
        private void MigrateHeaderConfigurationSettings( List<HeaderConfigurationSettings> headerConfigurationSettings )
        {
            foreach ( var itemHeaderConfigurationSettings in headerConfigurationSettings )
            {
                if ( itemHeaderConfigurationSettings.PatientDataGridSettings != null )
                {
                    MigrateDataGridSettings( itemHeaderConfigurationSettings.PatientDataGridSettings );
                }

                if ( itemHeaderConfigurationSettings.ArtifactDataGridSettings != null )
                {
                    MigrateDataGridSettings( itemHeaderConfigurationSettings.ArtifactDataGridSettings );
                }
            }
        }

        /// <summary>
        /// Parses one XML settings document from the stream, migrates it, and installs it as the
        /// live graph. The stream is expected to be positioned at the start of the document.
        /// </summary>
        private async Task LoadAsync( Stream stream )
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "LoadAsync" );

            try
            {
                // Async must be enabled in the reader settings because the serializer reads
                // asynchronously.
                using ( var reader = XmlReader.Create( stream, new XmlReaderSettings { Async = true } ) )
                {


                    // IsStartElement moves past the declaration and whitespace to the first
                    // content node and compares its qualified name. A root with any other name, or
                    // a prefixed root, throws before the serializer is called.
                    if ( !reader.IsStartElement( "Settings" ) )
                    {
                        throw new InvalidOperationException( "Unable to read settings." );
                    }

                    // The same serializer type is used by SaveAsync(Stream), so anything it writes
                    // can be read back here.
                    IXmlSerializer<Entities.Settings> serializer = new SettingsXmlObjectSerializer();
                    var newSettings = await serializer.DeserializeAsync( reader );

                    //Migrate to new settings.
                    var userSettings = newSettings.InScribeUser;
                    // Changes the deserialized graph in place before it becomes live, so listeners
                    // and callers see only migrated sort ids.
                    if ( userSettings != null && userSettings.HeaderConfigurationSettings != null )
                    {
                        MigrateHeaderConfigurationSettings( userSettings.HeaderConfigurationSettings );
                    }

                    // Replaces the graph and repairs any null collections or a null user.
                    UpdateSettings( newSettings );

                }
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }

        /// <summary>
        /// Moves the last-viewed feedback date stored on each legacy entry in Users into
        /// TranscriptionistFeedbackViews, keyed by that user's Id, and then saves. When Users is
        /// empty, it does nothing and does not save. Users is not cleared, so running it again
        /// rewrites the same dates from the same legacy entries.
        /// </summary>
        [Obsolete( "Per-user settings are no longer supported. This migration will be phased out in a future update.")]
        public async Task MigrateUserSettingsAsync( Uri identity )
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "MigrateUserSettings" );

            try
            {
                // The only surviving user settings are the feedback last viewed
                // date. This requires us to migrate them here, converting the
                // legacy user settings dictionary to a new dictionary with an
                // entry for each transcriptionist.
                //
                // Since there were only ever feedback settings for the running
                // user, we can only migrate those settings with confidence.
                if ( settings.Users.Count() > 0 )
                {
                    // Migrate the current QA feedback last viewed date too.
                    if ( settings.InScribeUser == null )
                    {
                        // First try to get the settings for the signed in QA.
                        if ( settings.Users.TryGetValue( identity.ToString(), out var inScribeUser ) )
                        {
                            // Users is keyed by the identity's string form, so the Uri must match
                            // the stored key exactly.
                            settings.InScribeUser = inScribeUser;
                        }
                        // Otherwise, take the first in the list.
                        else
                        {
                            // FirstOrDefault follows the dictionary's enumeration order, so the
                            // chosen user is not defined by any key ordering.
                            settings.InScribeUser = settings.Users.FirstOrDefault().Value;
                        }
                    }

                    // Every legacy user is visited, not just the one selected above, so feedback
                    // dates for all of them are carried over.
                    foreach ( var user in settings.Users.Select( i => i.Value ) )
                    {
                        // A user without feedback settings, or without a last-viewed date, is
                        // skipped and adds no view entry.
                        if ( user.QAFeedbackSettings != null )
                        {
                            // Holds the same value as last; it is used only to set the date on a
                            // newly created view.
                            DateTimeOffset? viewedAt = null;

                            // The pattern match skips a null date and unwraps a present one.
                            if ( user.QAFeedbackSettings.FeedbackLastViewed is DateTimeOffset last )
                            {
                                viewedAt = last;

                                // A view that already exists keeps its other data, and only its
                                // date is overwritten with the legacy value.
                                if ( !settings.TranscriptionistFeedbackViews.TryGetValue( user.Id, out var feedbackView ) )
                                {
                                    // A new view takes the user's Id as its transcriptionist, and
                                    // that Id is also the key under which the view is stored
                                    // below.
                                    feedbackView = new TranscriptionistFeedbackView
                                    {
                                        Transcriptionist = user.Id,
                                        FeedbackLastViewed = viewedAt
                                    };
                                }
                                else
                                {
                                    // Copies the date again from the source instead of from
                                    // viewedAt; both hold the same value at this point.
                                    feedbackView.FeedbackLastViewed = user.QAFeedbackSettings.FeedbackLastViewed;
                                }

                                // An indexer assignment rather than Add, so an existing key is
                                // overwritten instead of throwing.
                                settings.TranscriptionistFeedbackViews[feedbackView.Transcriptionist] = feedbackView;
                            }
                        }
                    }

                    // Writes the migrated graph to disk and notifies the listeners through the
                    // public SaveAsync.
                    await SaveAsync();
                }
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }

        /// <summary>
        /// Serializes the live graph as XML into the given stream. The writer wraps the
        /// serializer's output in a root Settings element in NS_SETTINGS, which is the element
        /// LoadAsync checks for.
        /// </summary>
        private async Task SaveAsync( Stream stream )
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "SaveAsync" );

            try
            {
                // Disposing the writer flushes it and closes the root element opened below. The
                // writer is created with default settings apart from Indent and Async, so the
                // caller's stream is not closed.
                using ( var writer = XmlWriter.Create( stream, new XmlWriterSettings { Indent = true, Async = true } ) )
                {
                    IXmlSerializer<Entities.Settings> serializer = new SettingsXmlObjectSerializer();

                    // The root element is written here, so the serializer writes only the content
                    // inside it.
                    writer.WriteStartElement( "Settings", NS_SETTINGS );
                    await serializer.SerializeAsync( settings, writer );
                }
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }

        /// <summary>
        /// Saves the whole graph to settingsFilePath and then notifies the listeners. Serialization
        /// errors propagate at once, while disk-write errors and a busy flag are retried. If every
        /// attempt fails, the method throws InvalidOperationException and the listeners are not
        /// notified.
        /// </summary>
        public async Task SaveAsync()
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "SaveAsync" );

            try
            {
                // The salt is read once from the existing path and reused for every attempt.
                var salt = EncryptionFactory.GetSalt( settingsFilePath );
                // Counts failed attempts. Failures at counts 0 through 4 retry, and a failure at
                // count 5 throws, so there are at most six attempts.
                var saveCounter = 0;
                bool done = false;

                while ( !done )
                {
                    // Each attempt serializes into a new buffer, so a retry writes the graph as it
                    // is at that moment.
                    using ( var dataStream = new MemoryStream() )
                    {
                        // This call is outside the inner try, so an exception from serialization
                        // is not caught by the retry handler and leaves the method immediately.
                        await SaveAsync( dataStream );

                        try
                        {
                            // If another save holds the flag, this attempt waits 500 ms and then
                            // throws into the catch below, which counts one failure and retries.
                            if ( isSavingToDisk )
                            {
                                traceSource.TraceEvent( TraceEventType.Error, 0, "Settings are concurrently being saved by another asynchronous Task." );

                                // Retry the async task after 500 ms is passed.
                                await Task.Delay( 500 );

                                // Thrown only to reach the shared retry path in the catch below.
                                throw new InvalidOperationException();
                            }

                            // The flag is raised only around the write itself and always lowered
                            // again, even when the write throws.
                            try
                            {
                                // The file path, key, IV, salt and buffer all go to the extension
                                // method that writes and verifies the file.
                                isSavingToDisk = true;
                                await settingsFilePath.SaveToDiskWithVerificationAsync( salt, password, iv, dataStream );
                            }
                            finally
                            {
                                isSavingToDisk = false;
                            }

                            done = true;
                        }
                        catch
                        {
                            // Checked before the counter increases. For example, with the counter
                            // at 5 the sixth failure throws instead of retrying.
                            if ( saveCounter >= 5 )
                                throw new InvalidOperationException( "Unable to write to settings to disk" );

                            traceSource.TraceEvent( TraceEventType.Error, 0, "Unable to create file." );
                            saveCounter++;
                            // Blocks the calling thread for 20 ms between attempts.
                            Thread.Sleep( TimeSpan.FromMilliseconds( 20 ) );
                        }
                    }
                }

                // Reached only after a successful write. The snapshot and WhenAll pattern is the
                // same as in InitializeAsync.
                await Task.WhenAll( observers.ToList().Select( i => i.SettingsSavedAsync( this, settings ) ) );
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }

        /// <summary>
        /// These addresses are built from Endpoints.Default on each call, not from the settings
        /// graph. A missing or malformed value throws from the Uri constructor.
        /// </summary>
        public Uri GetQAFeedbackAddress()
        {
            return new Uri( Endpoints.Default.FeedBackUri );
        }

        public Uri GetInScribeWebsiteAddress()
        {
            return new Uri( Endpoints.Default.InScribeWebsiteUri );
        }

        public Uri GetKnowledgebaseAddress()
        {
            return new Uri( Endpoints.Default.KnowledgeBaseUri );
        }

        public Uri GetBenchMarkKBInformationAddress()
        {
            return new Uri( Endpoints.Default.BenchmarkKBInformationUri );
        }

        public Uri GetCKEditorEndpoint()
        {
            return new Uri( Endpoints.Default.CKEditorEndpoint );
        }

        /// <summary>
        /// These values are read from Solridex.InScribe.Settings.Default, outside the graph that
        /// LoadAsync and SaveAsync handle.
        /// </summary>
        public String GetBenchmarkKBIntegratorID()
        {
            return Solridex.InScribe.Settings.Default.integratorID;
        }

        public String GetBenchmarkKBIntegratorPassword()
        {
            return Solridex.InScribe.Settings.Default.integratorPassword;
        }

        public String GetSupportPhoneNumber()
        {
            return Solridex.InScribe.Settings.Default.SupportPhoneNumber;
        }

        public bool GetEnableAboutUpdating()
        {
            return Solridex.InScribe.Settings.Default.EnableAboutUpdating;
        }

        /// <summary>
        /// Returns every configured pedal in the live graph.
        /// </summary>
        public IEnumerable<FootPedalSettings> GetConfiguredFootPedals()
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "GetConfiguredFootPedals" );

            try
            {
                // Select is lazy and runs over the live dictionary. It is enumerated only after
                // the method returns and the Stop trace has been written, so adding a pedal during
                // enumeration makes the enumeration throw.
                return settings.ConfiguredFootPedals.Select( i => i.Value );
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }

        /// <summary>
        /// Get-or-create: an unknown id gets a new FootPedalSettings with only its Id set. That
        /// entry is stored in memory right away and reaches disk at the next SaveAsync. A null id
        /// throws from the dictionary.
        /// </summary>
        public FootPedalSettings GetConfiguredFootPedal( String id )
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "GetConfiguredFootPedal: {0}", id );

            try
            {
                FootPedalSettings result;

                if ( !settings.ConfiguredFootPedals.TryGetValue( id, out result ) )
                {
                    result = new FootPedalSettings { Id = id };

                    // Storing the new entry means the caller can modify the returned object and
                    // the change is kept.
                    settings.ConfiguredFootPedals[id] = result;
                }

                return result;
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }

        /// <summary>
        /// Get-or-create for a transcriptionist's feedback view, keyed by the Uri. The returned
        /// object is the stored instance, so changing it changes the graph.
        /// </summary>
        public TranscriptionistFeedbackView GetTranscriptionistFeedbackView( Uri id )
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "GetTranscriptionistFeedbackView" );

            try
            {
                // A missing view is created with only Transcriptionist set, so FeedbackLastViewed
                // keeps the type's default until it is assigned.
                if ( !settings.TranscriptionistFeedbackViews.TryGetValue( id, out var result ) )
                {
                    result = new TranscriptionistFeedbackView
                    {
                        Transcriptionist = id
                    };

                    settings.TranscriptionistFeedbackViews[id] = result;
                }

                return result;
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }

        /// <summary>
        /// Returns the stored user after filling every null sub-setting in place with a default
        /// object. Existing sub-settings are left as they are. When no user is stored, it builds a
        /// new default user but does not store it; the constructor and UpdateSettings assign that
        /// result themselves. Because the filling mutates the stored user, a sub-setting set to
        /// null through an Update method is replaced with a fresh default on the next call.
        /// </summary>
        public User GetInScribeUserSettingsWithDefaults()
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "GetInScribeUserSettingsWithDefaults" );

            try
            {
                // The graph is read here, so the settings field must already be assigned.
                var user = settings.InScribeUser;

                if ( user == null )
                {
                    // Both automatic intervals default to one minute. Automatic checking is off by
                    // default, while auto-save is on.
                    user = new Entities.User
                    {
                        Id = InScribeUserUri,
                        ShowDocumentTypesByDescription = true,
                        AutoCheckForNewDictations = false,
                        AutoCheckForNewDictationsDuration = TimeSpan.FromMinutes( 1.0 ),
                        AutoSaveJob = true,
                        AutoSaveJobDuration = TimeSpan.FromMinutes( 1 ),
                        GetDocumentTemplateOnLocationChange = true,
                        ProcessBracketedFieldsAfterInsertingDictationTemplate = true,
                        AutomaticallyFillTemplateFields = FieldReplacementBehavior.Prompt,
                        UseGlobalFunctionKeys = false,
                        ExportPHIFromLog = false,
                        ShowCharacterCountOnComplete = true,
                        ControlLeftMovesToBeginningOfPriorWord = true,
                        ControlRightMovesToTheBeginningOfNextWord = true,
                        BenchmarkUserName = null,
                        BenchmarkPassword = null,
                        DisplayJavaScriptErrors = false,
                        ResizeListPanelsOnFocus = false,
                        HidePoolCount = false,
                        UseGlobalFootPedals = false,
                        UseToggleForFootPedalPlay = false,
                    };
                }

                //If no keyAssignment exist, create a default Assignment.
                if ( user.FunctionKeyAssignments == null )
                {
                    // Function key defaults come from ModelFactory and are created only when the
                    // whole assignment is null.
                    user.FunctionKeyAssignments = ModelFactory.CreateDefaultFunctionKeyAssignments();
                }

                // Make sure search settings exists
                if ( user.SearchSettings == null )
                {
                    user.SearchSettings = new SearchSettings
                    {
                        ShowSinglePatientRelatedArtifacts = true,
                        ShowSinglePatientForPartialMatch = true,
                        AutoLoadFirstAppointment = false,
                        ShowSinglePatientArtifactFromAuthorListing = true,
                        SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel = true,
                        SearchForPatientRelatedArtifactsOnLoadAtQALevel = true
                    };
                }

                // Make sure auto text settings exists
                if ( user.AutoTextSettings == null )
                {
                    user.AutoTextSettings = new AutoTextSettings
                    {
                        AutomaticallyExpand = true,
                        JumpToNextBracket = false,
                        SetCursorToStart = false,
                        ShowAutoTextInComments = false,
                        UseAllAutoTextAsCannedComments = true,
                        UseDoubleSpaceAfterSentence = false
                    };
                }

                // Make sure prompt settings exists
                if ( user.PromptSettings == null )
                {
                    // For example, the unfinished-playback prompt is off but keeps a 5-second
                    // threshold, so turning it on later has a usable value.
                    user.PromptSettings = new PromptSettings
                    {
                        MarkForQA = QAPromptBehavior.Always,
                        MarkForQAForCommentsOrCommentTags = false,
                        UnselectedJobRemovedFromPool = false,
                        ShowShutdownConfirmation = true,
                        HighPriorityJobRecieved = true,
                        QueueIsEmptyAndNewWorkExists = false,
                        AuthorFieldChanged = true,
                        AppointmentDateAfterDictationDate = true,
                        DictationNotFinishedPlaying = false,
                        DictationNotFinishedPlayingTimeInSeconds = 5
                    };
                }

                // Make sure playback settings exists
                if ( user.PlaybackSettings == null )
                {
                    // Rewind and fast-forward jump 5 seconds and the pause interval is 2 seconds.
                    // With AudioPlayerPath null, no external player path is set.
                    user.PlaybackSettings = new PlaybackSettings
                    {
                        ContinuePlaybackAfterRewindOrForward = true,
                        SeparatePlayAndPause = false,
                        RememberVolumeAndRateByAuthor = false,
                        RewindIntervalInSeconds = 5,
                        FastForwardIntervalInSeconds = 5,
                        PauseIntervalInSeconds = 2,
                        AudioPlayerType = AudioPlayerTypes.InScribe,
                        AudioPlayerPath = null,
                        WavePlayerType = WavePlayerTypes.Automatic,
                        AttachVoiceCursorOnPlay = true,
                        AttachVoiceCursorOnRewindAndFastForward = false,
                        AttachVoiceCursorOnJumpToIndex = true,
                        VoiceCursorColor = Colors.Gray
                    };
                }

                // Make sure shortcut settings exist
                if ( user.ShortcutSettings == null )
                {
                    // New shortcut settings start with every section expanded and every individual
                    // shortcut flag false.
                    user.ShortcutSettings = new ShortcutSettings
                    {
                        Shortcuts = ShortcutTypes.Modified,
                        FontSize = Solridex.InScribe.Windows.Shortcuts.ShortcutFactory.DEFAULT_FONT_SIZE,
                        DisableShortcutsforRepoolAndInvalidate = false,
                        ShowFavorites = false,
                        NavigationSectionExpanded = true,
                        EditingSectionExpanded = true,
                        FormattingSectionExpanded = true,
                        PlaybackSectionExpanded = true,
                        AdditionalOptionsSectionExpanded = true,
                        JumpSectionExpanded = true,
                        MoveToPreviousParagraphSelected = false,
                        MoveToNextParagraphSelected = false,
                        MoveToNextWordSelected = false,
                        MoveToPreviousWordSelected = false,
                        MoveToTopOfReportOrSectionSelected = false,
                        MoveToBottomOfReportOrSectionSelected = false,
                        ScrollToTopOfReportSelected = false,
                        ScrollToBottomOfReportSelected = false,
                        MoveToStartOfLineSelected = false,
                        MoveToEndOfLineSelected = false,
                        SelectPreviousParagraphSelected = false,
                        SelectNextParagraphSelected = false,
                        SelectNextWordSelected = false,
                        SelectPreviousWordSelected = false,
                        SelectStartOfLineSelected = false,
                        SelectEndOfLineSelected = false,
                        SaveSelected = false,
                        ExitSelected = false,
                        CompleteTranscriptionSelected = false,
                        ShowPoolSelected = false,
                        ShowOptionsSelected = false,
                        NewTranscriptionSelected = false,
                        MarkForQASelected = false,
                        MarkForReviewSelected = false,
                        DownloadNextJobSelected = false,
                        UploadJobsSelected = false,
                        SearchPatientsByIDSelected = false,
                        SearchPatientsByNameSelected = false,
                        SearchPatientsByFullNameSelected = false,
                        SearchAppointmentsByAuthorSelected = false,
                        SearchAppointmentsByPatientSelected = false,
                        SearchAppointmentsByOrderNumberSelected = false,
                        EditPatientSelected = false,
                        SelectNextJobSelected = false,
                        SelectPreviousJobSelected = false,
                        MarkDictationIndexSelected = false,
                        JumpToDictationIndexSelected = false,
                        ClearDictationIndexSelected = false,
                        InvalidateTranscriptionSelected = false,
                        RepoolTranscriptionSelected = false,
                        ResetPanelSizesSelected = false,
                        InsertAuthorSelected = false,
                        ListDocumentTypesByDescriptionChangedSelected = false,
                        PlaySelected = false,
                        PauseSelected = false,
                        StopSelected = false,
                        RewindSelected = false,
                        FastForwardSelected = false,
                        RestartDictationSelected = false,
                        SetPlaybackRateToNormalSelected = false,
                        SetPlaybackRateSelected = false,
                        SetPlaybackRateFasterSelected = false,
                        SetPlaybackRateSlowerSelected = false,
                        SetVolumeSelected = false,
                        SetVolumeSofterSelected = false,
                        SetVolumeLouderSelected = false,
                        InsertDictationIndexSelected = false,
                        CopyTranscriptionSelected = false,
                        CopyDictationSelected = false,
                        CopyDictationAndHeaderSelected = false,
                        ViewFeedbackSelected = false,
                        JumpSelected = false,
                        AddAuthenticatorSelected = false,
                        DeleteAuthenticatorSelected = false,
                        MoveAuthenticatorUpSelected = false,
                        MoveAuthenticatorDownSelected = false,
                        DeleteCommentTagSelected = false,
                        AddCommentTagSelected = false,
                        AddCCSelected = false,
                        DeleteCCSelected = false,
                        EditCCSelected = false,
                        InsertToWhomSelected = false,
                        MakeAssociatePrimarySelected = false,
                        CreatePatientAssociateSelected = false,
                        SearchAssociateByFullNameSelected = false,
                        ClearCommentsSelected = false,
                        ShowDiscreteDataSelected = false,
                        InsertCannedCommentSelected = false,
                        InsertAutoTextSelected = false,
                        EditDiscreteDataSelected = false,
                        DeleteDiscreteDataSelected = false,
                        ShowCommentsSelected = false,
                        JumpToNextFieldSelected = false,
                        ClearRemainingFieldsSelected = false,
                        AddQARatingSelected = false,
                        RemoveQARatingSelected = false,
                        GetDictationTemplatesSelected = false,
                        GetDocumentTemplatesSelected = false,
                        ViewPriorTranscriptionsSelected = false,
                        ShowAutoTextSelected = false,
                        EditProblemListSelected = false,
                        InsertProblemListSelected = false,
                        ShowTranscriptionLogSelected = false,
                        ShowMTNotesSelected = false,
                        ExplorePersonalFilesSelected = false,
                        BackupPersonalFilesSelected = false,
                        RestorePersonalFilesSelected = false,
                        SpellCheckSelected = false,
                        AppendByTIDSelected = false,
                        PreviewTranscriptionSelected = false,
                        GetCharacterCountSelected = false,
                        ShowCharacterMapSelected = false,
                        SetDefaultZoomLevelSelected = false,
                        IncreaseZoomLevelSelected = false,
                        DecreaseZoomLevelSelected = false,
                        StopDownloadsSelected = false,
                        LockTranscriptionSelected = false,
                        MaximizeEditorSelected = false,
                        BoldSelected = false,
                        ItalicSelected = false,
                        UnderlineSelected = false,
                        StrikeSelected = false,
                        SuperscriptSelected = false,
                        SubscriptSelected = false,
                        RemoveFormatSelected = false,
                        NumberedListSelected = false,
                        BulletedListSelected = false,
                        IndentSelected = false,
                        OutdentSelected = false,
                        AlignLeftSelected = false,
                        AlignCenterSelected = false,
                        AlignRightSelected = false,
                        AlignJustifySelected = false,
                        ShowGlyphsSelected = false,
                        SetFontFamilySelected = false,
                        SetFontSizeSelected = false,
                        SetStyleSelected = false,
                        SetTextColorSelected = false,
                        SetBackgroundColorSelected = false,
                        SetZoomLevelSelected = false,
                        InsertPageBreakSelected = false,
                        InsertHorizontalRuleSelected = false,
                        EditWithWordSelected = false,
                        InsertTableSelected = false,
                        ShowTablePropertiesSelected = false,
                        DeleteTableSelected = false,
                        ShowCellPropertiesSelected = false,
                        DeleteRowSelected = false,
                        InsertRowBeforeSelected = false,
                        InsertRowAfterSelected = false,
                        DeleteColumnSelected = false,
                        InsertColumnBeforeSelected = false,
                        InsertColumnAfterSelected = false,
                        DeleteCellSelected = false,
                        MergeCellSelected = false,
                        MergeCellRightSelected = false,
                        MergeCellDownSelected = false,
                        SplitCellVerticallySelected = false,
                        SplitCellHorizontallySelected = false,
                        InsertCellBeforeSelected = false,
                        InsertCellAfterSelected = false,
                        ToggleScaytSelected = false,
                        SpellCheckOptionsSelected = false,
                        ToggleCaseSelected = false,
                        DeletePreviousWordSelected = false,
                        DeleteNextWordSelected = false,
                        FindSelected = false,
                        ReplaceSelected = false,
                        SelectAllSelected = false,
                        UndoSelected = false,
                        RedoSelected = false,
                        CutSelected = false,
                        CopySelected = false,
                        PasteSelected = false,
                        ShowShortcutKeyListSelected = false,
                        AddSectionSelected = false,
                        AddSubsectionSelected = false,
                        MoveSectionUpSelected = false,
                        MoveSectionContentUpSelected = false,
                        MoveSectionDownSelected = false,
                        MoveSectionContentDownSelected = false,
                        RemoveSectionSelected = false,
                        RemoveSectionContentsSelected = false,
                        SectionPropertiesSelected = false,
                        PromoteSectionSelected = false,
                        DemoteSectionSelected = false,
                        AttachVoiceCursorToEditCursorSelected = false,
                        MoveVoiceToEditCursorSelected = false,
                        SplitTranscriptionSelected = false,
                        ToggleCorrectionPlaybackSelected = false,
                        RemoveContentAfterCursorSelected = false,
                        JumpToEditorSelected = false,
                        JumpToPatientIDSelected = false,
                        JumpToPatientNameSelected = false,
                        JumpToGenderSelected = false,
                        JumpToBirthDateSelected = false,
                        JumpToAppointmentDateSelected = false,
                        JumpToOrderNumberSelected = false,
                        JumpToAuthorSelected = false,
                        JumpToDocumentTypeSelected = false,
                        JumpToLocationSelected = false,
                        JumpToPatientLetterSelected = false,
                        JumpToUserField1Selected = false,
                        JumpToUserField2Selected = false,
                        JumpToUserField3Selected = false,
                        JumpToUserField4Selected = false,
                        JumpToUserField5Selected = false,
                        JumpToAssociatesSelected = false,
                        JumpToSignaturesSelected = false,
                        JumpToCommentTagsSelected = false,
                        JumpToCommentsSelected = false,
                        JumpToRatingsSelected = false,
                        FixEditorLagSelected = false,
                        GoToStartSelected = false,
                        GoToEndSelected = false,
                        ShowDictationDetailsSelected = false,
                    };
                }

                // Avoid having Font Size 0.
                if ( user.ShortcutSettings.FontSize == null )
                {
                    // FontSize is nullable. A stored ShortcutSettings with no size, not only a
                    // newly created one, gets the same DEFAULT_FONT_SIZE.
                    user.ShortcutSettings.FontSize = Solridex.InScribe.Windows.Shortcuts.ShortcutFactory.DEFAULT_FONT_SIZE;
                }

                // ShowFavorites is null, by default is set to false.
                if ( user.ShortcutSettings.ShowFavorites == null )
                {
                    // Checked outside the creation block, so this also covers ShortcutSettings
                    // that were loaded with ShowFavorites null.
                    user.ShortcutSettings.ShowFavorites = false;
                }

                // Problem list settings
                if ( user.ProblemListSettings == null )
                {
                    user.ProblemListSettings = new ProblemListSettings
                    {
                        AutomaticallyInvalidate = false,
                        AutomaticallySpellCheck = true
                    };
                }

                // Make sure MT notes settings exists
                if ( user.MTNotesSettings == null )
                {
                    // An empty list rather than null lets callers add notes without a null check.
                    user.MTNotesSettings = new List<MTNoteSettings>();
                }

                //Make sure SpellCheck settings exists
                if ( user.SpellcheckSettings == null )
                {
                    user.SpellcheckSettings = new SpellcheckSettings
                    {
                        CapitalizeFirstLetterOfSentence = true,
                        SpellcheckAsYouType = true
                    };
                }

                // Make sure ToolBarConfiguration settings exists
                if ( user.ToolBarConfiguration == null )
                {
                    user.ToolBarConfiguration = new ToolBarConfiguration
                    {
                        ShowEditor = true,
                        ShowDemographics = true,
                        ShowRatings = true,
                        ShowLists = true,
                        ShowStatusBar = true
                    };
                }

                // Make sure Playback settings for Author settings exists
                if ( user.PlaybackSettingsForAuthors == null )
                {
                    // An empty list lets per-author playback entries be added without a null
                    // check.
                    user.PlaybackSettingsForAuthors = new List<AuthorPlaybackSettings>();
                }

                // Make sure FeedbackSettings settings exists
                if ( user.QAFeedbackSettings == null )
                {
                    // A new instance with default field values, so it has no last-viewed date.
                    user.QAFeedbackSettings = new QAFeedbackSettings();
                }

                // Make sure Associate settings exists
                if ( user.AssociateSettings == null )
                {
                    user.AssociateSettings = new Entities.AssociateSettings
                    {
                        AutoSearchOnNewCopy = true,
                        PunctuateGreeting = true
                    };
                }

                // Setup the associate search settings
                if ( user.AssociateSearchSettings == null )
                {
                    // Make sure Associate Search settings exists
                    user.AssociateSearchSettings = new AssociateSearchSettings
                    {
                        IsMaximized = false,
                        Height = null,
                        Width = null,
                        Top = null,
                        Left = null
                    };
                }

                // Setup artifact search settings
                if ( user.ArtifactSearchSettings == null )
                {
                    // The window defaults are not maximized and have null size and position, which
                    // leaves the dimensions unset.
                    user.ArtifactSearchSettings = new ArtifactSearchSettings
                    {
                        IsMaximized = false,
                        Height = null,
                        Width = null,
                        Top = null,
                        Left = null
                    };
                }

                // Setup patient details settings
                if ( user.PatientDetailsSettings == null )
                {
                    user.PatientDetailsSettings = new PatientDetailsSettings
                    {
                        IsMaximized = false,
                        Height = null,
                        Width = null,
                        Top = null,
                        Left = null
                    };
                }

                // Setup associate details settings
                if ( user.AssociateDetailsSettings == null )
                {
                    user.AssociateDetailsSettings = new AssociateDetailsSettings
                    {
                        IsMaximized = false,
                        Height = null,
                        Width = null,
                        Top = null,
                        Left = null
                    };
                }

                // Setup prior transcription settings
                if ( user.PriorTranscriptionsSettings == null )
                {
                    // Make sure prior transcriptions settings exists
                    user.PriorTranscriptionsSettings = new PriorTranscriptionsSettings
                    {
                        ByPatient = false,
                        ByAuthor = false,
                        ByDocumentType = false,
                        ViewWithTemplate = false,
                        IsMaximized = false,
                        Height = null,
                        Width = null,
                        Top = null,
                        Left = null,
                        ViewInNewWindow = null
                    };
                }

                // Setup preview transcription settings
                if ( user.PreviewTranscriptionSettings == null )
                {
                    // The same window defaults as the other dialog settings: not maximized, with
                    // null size and position.
                    user.PreviewTranscriptionSettings = new PreviewTranscriptionSettings
                    {
                        IsMaximized = false,
                        Height = null,
                        Width = null,
                        Top = null,
                        Left = null
                    };
                }

                // Setup header configuration settings
                if ( user.HeaderConfigurationSettings == null )
                {
                    // An empty list here is also what LoadAsync's migration expects; a null list
                    // there skips the migration.
                    user.HeaderConfigurationSettings = new List<HeaderConfigurationSettings>();
                }

                // The same instance as settings.InScribeUser when one was stored, so callers share
                // the live object.
                return user;
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }

        /// <summary>
        /// Replaces the stored user with the caller's object and keeps that reference. A null
        /// argument throws NullReferenceException when its Id is set.
        /// </summary>
        public void UpdateInScribeUserSettings( User updatedSettings )
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "UpdateInScribeUserSettings" );

            try
            {
                // Overwrites whatever Id the caller set, so the stored user always carries
                // InScribeUserUri.
                updatedSettings.Id = InScribeUserUri;
                settings.InScribeUser = updatedSettings;
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }

        /// <summary>
        /// Replaces the stored user's associate search settings. It has the same effect as
        /// Update(AssociateSearchSettings).
        /// </summary>
        public void UpdateSearchDialogSettings( Entities.AssociateSearchSettings associateDialogSettings )
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "UpdateAssociateSettings" );

            try
            {
                // Throws when no user is stored instead of creating one. The constructor and
                // UpdateSettings keep a user present, so this applies only when the user has been
                // set to null.
                if ( settings.InScribeUser == null )
                {
                    throw new InvalidOperationException( "Cannot save associate settings without a current user" );
                }

                settings.InScribeUser.AssociateSearchSettings = associateDialogSettings;
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }

        /// <summary>
        /// Replaces the stored user's associate settings with the caller's object, which is stored
        /// by reference.
        /// </summary>
        public void UpdateAssociateSettings( Entities.AssociateSettings associateSettings )
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "UpdateAssociateSettings" );

            try
            {
                if ( settings.InScribeUser == null )
                {
                    throw new InvalidOperationException( "Cannot save associate settings without a current user" );
                }

                settings.InScribeUser.AssociateSettings = associateSettings;
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }

        /// <summary>
        /// Merges into the stored pedal for item.Id, creating it if needed, and copies only Play,
        /// Rewind and FastForward. Other fields on item are ignored. The stored instance is
        /// returned, not item, so later changes should be made to the return value.
        /// </summary>
        public FootPedalSettings Update( FootPedalSettings item )
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "Update FootPedalSettings: {0}", item.Id );

            try
            {
                FootPedalSettings result = GetConfiguredFootPedal( item.Id );

                result.Play = item.Play;
                result.Rewind = item.Rewind;
                result.FastForward = item.FastForward;

                return result;
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }

        /// <summary>
        /// Copies only FeedbackLastViewed into the stored view for item.Transcriptionist, creating
        /// that view first if it is missing, and returns the stored view.
        /// </summary>
        public TranscriptionistFeedbackView Update( TranscriptionistFeedbackView item )
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "Update TranscriptionistFeedbackViews: {0}", item.Transcriptionist );

            try
            {
                var result = GetTranscriptionistFeedbackView( item.Transcriptionist );

                result.FeedbackLastViewed = item.FeedbackLastViewed;

                return result;
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }

        /// <summary>
        /// Each of the following Update overloads replaces one window or feedback setting on the
        /// stored user with the caller's object. Each throws when no user is stored. A null item is
        /// accepted and later replaced with a default by GetInScribeUserSettingsWithDefaults.
        /// </summary>
        public void Update( Entities.PriorTranscriptionsSettings item )
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "Update PriorTranscriptionsSettings:" );

            try
            {
                if ( settings.InScribeUser == null )
                {
                    throw new InvalidOperationException( "Cannot save prior transcriptions settings without a current user" );
                }

                settings.InScribeUser.PriorTranscriptionsSettings = item;
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }

        /// <summary>
        /// Replaces the stored user's preview settings with the caller's object, which is stored by
        /// reference.
        /// </summary>
        public void Update( Entities.PreviewTranscriptionSettings item )
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "Update PreviewTranscriptionSettings" );

            try
            {
                if ( settings.InScribeUser == null )
                {
                    throw new InvalidOperationException( "Cannot save preview transcription settings without a user." );
                }

                settings.InScribeUser.PreviewTranscriptionSettings = item;
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }

        /// <summary>
        /// Replaces the stored user's artifact search window settings with the caller's object.
        /// </summary>
        public void Update( Entities.ArtifactSearchSettings item )
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "Update ArtifactSearchSettings" );

            try
            {
                if ( settings.InScribeUser == null )
                {
                    throw new InvalidOperationException( "Cannot save artifact search window settings without a user." );
                }

                settings.InScribeUser.ArtifactSearchSettings = item;
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }

        /// <summary>
        /// Replaces the stored user's patient details window settings with the caller's object.
        /// </summary>
        public void Update( Entities.PatientDetailsSettings item )
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "Update PatientDetailsSettings" );

            try
            {
                if ( settings.InScribeUser == null )
                {
                    throw new InvalidOperationException( "Cannot save patient details search window settings without a user." );
                }

                settings.InScribeUser.PatientDetailsSettings = item;
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }

        /// <summary>
        /// Has the same effect as UpdateSearchDialogSettings; both assign AssociateSearchSettings.
        /// </summary>
        public void Update( Entities.AssociateSearchSettings item )
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "Update AssociateSearchSettings" );

            try
            {
                if ( settings.InScribeUser == null )
                {
                    throw new InvalidOperationException( "Cannot save assoicate search window settings without a user." );
                }

                settings.InScribeUser.AssociateSearchSettings = item;
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }

        /// <summary>
        /// Replaces the stored user's associate details window settings with the caller's object.
        /// </summary>
        public void Update( Entities.AssociateDetailsSettings item )
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "Update AssociateDetailsSettings" );

            try
            {
                if ( settings.InScribeUser == null )
                {
                    throw new InvalidOperationException( "Cannot save assoicate details window settings without a user." );
                }

                settings.InScribeUser.AssociateDetailsSettings = item;
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }

        /// <summary>
        /// Replaces the stored user's feedback settings. This is also where the last-viewed date
        /// lives that MigrateUserSettingsAsync reads from legacy users.
        /// </summary>
        public void Update( Entities.QAFeedbackSettings item )
        {
            traceSource.TraceEvent( TraceEventType.Start, 0, "Update QAFeedbackSettings:" );

            try
            {
                if ( settings.InScribeUser == null )
                {
                    throw new InvalidOperationException( "Cannot save prior transcriptions settings without a current user" );
                }

                settings.InScribeUser.QAFeedbackSettings = item;
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0 );
            }
        }
    }
}
