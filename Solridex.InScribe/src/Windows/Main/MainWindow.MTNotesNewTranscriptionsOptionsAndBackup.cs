/*
 * Handles several main-window tasks: fetching and showing transcription counts after a job,
 * showing per-template notes in a single reusable window, creating a batch of new blank jobs,
 * building the options view model with its commands, and backing up or restoring the user's
 * auto-text and dictionary folders. Counts come from a server-side transcription preview that is
 * created, queried and then deleted. Whether a note appears is decided against per-template
 * entries kept in user settings, which UpdateMTNoteSettingAsync writes back and saves after the
 * note window is done. The backup and restore wrappers run the work and a progress dialog side by
 * side, and they link the caller's cancellation with the dialog's cancel request.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Threading;
using Solridex.Core;
using Solridex.FootPedals;
using Solridex.InScribe.Editor.CKEditor;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Editor.Common.Spellchecking;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Properties;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems;
using Solridex.InScribe.Subsystems.Action;
using Solridex.InScribe.Subsystems.Action.Entities;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using SpellcheckSettings = Solridex.InScribe.Editor.Common.Spellchecking.SpellcheckSettings;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.MTCounts;
using Solridex.InScribe.Windows.MTNotes;
using Solridex.InScribe.Windows.Options;
using Solridex.InScribe.Windows.Progress;
using Microsoft.Win32;
using Solridex.WpfPatterns.Commands;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow : RibbonWindow,  IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink, IEditorSink, IFootPedalSubsystemSink, IHotKeySubsystemSink, IJobSubsystemSink, IJumpSubsystemSink, IOperationSubsystemSink, ISessionSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink
    {
        #region Methods

        /// <summary>
        /// Builds counts for the current job from a temporary server preview and shows either the
        /// character-count dialog or the line-count dialog. forceShow shows the character dialog
        /// even when the user has turned it off. A missing preview ends the method quietly, while a
        /// missing local company user or missing count data throws.
        /// </summary>
        private async Task GetMTCountsAsync(Subsystems.Job.Job currentJob, bool forceShow, Subsystems.Session.Session session, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetMTCountsAsync");

            try
            {
                var proxy = GetProxy();

                // ShowCharacterCountOnComplete is still read with a true fallback below, so an
                // unset value shows the dialog.
                var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();

                CompanyUserSettings companyUserSettings;
                CompanyUser companyUserEntity;
                // Both lookups must succeed. Because of the short-circuit, the settings lookup
                // runs only when a company user was found, and either failure throws before any
                // server call.
                if (!DatabaseSubsystem.TryGetCompanyUser(session.Identity, out companyUserEntity) ||
                    !DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(companyUserEntity.Id, out companyUserSettings))
                {
                    throw new InvalidOperationException("Unable to access company user from local database");
                }

                // The preview is requested from the company user's preview URL for this job. A
                // null result counts as nothing to show, so no dialog appears.
                var transcriptionPreview = await RefreshTranscriptionPreviewAsync(companyUserEntity.TranscriptionPreviewsURL, currentJob, proxy, session, cancellationToken);
                if (transcriptionPreview == null)
                {
                    traceSource.TraceEvent(TraceEventType.Information, 0, "Transcription preview is null");
                    return;
                }

                var transcriptionCounts = await proxy.GetTranscriptionPreviewCountsAsync(transcriptionPreview.TranscriptionPreviewCountsURL, session.Token, cancellationToken);
                // The preview is deleted right after its counts are read and before the counts are
                // checked, so it is removed even when the server returned no count data.
                await proxy.DeleteTranscriptionPreviewAsync(transcriptionPreview.TranscriptionPreviewURL, session.Token, cancellationToken);
                if (transcriptionCounts == null)
                {
                    throw new InvalidOperationException("Server did not return count data.");
                }

                // The server counts are combined with the job's locally tracked auto-text and
                // template character totals.
                var transcriptionCountsVM = ViewModelFactory.CreateTranscriptionCountsViewModel(transcriptionCounts, currentJob.AutoTextCharacters, currentJob.TemplateQTVisibleCharacters, currentJob.TemplateQTNonVisibleCharacters);

                // AlwaysShow seeds the dialog checkbox with the current preference, and the same
                // view model goes to whichever dialog is shown.
                var mtCountsViewModel = new MTCountsViewModel { TranscriptionCounts = transcriptionCountsVM, AlwaysShow = userSettings.ShowCharacterCountOnComplete.GetValueOrDefault(true) };

                // Only a finished job under company settings with ShowFinalCounts exactly true
                // takes the character-count path, so null counts as off. Every other case,
                // including an unfinished job, goes to the line-count dialog, which ignores both
                // the preference and forceShow.
                if (companyUserSettings.ShowFinalCounts == true && currentJob.IsDone)
                {
                    // The counts are published to the main window even when the dialog is then
                    // skipped.
                    MainWindowViewModel.TranscriptionCounts = transcriptionCountsVM;

                    if (userSettings.ShowCharacterCountOnComplete.GetValueOrDefault(true) || forceShow)
                    {
                        await AskForMTCharacterCountAsync(mtCountsViewModel, cancellationToken);
                        // Whatever the user left in the checkbox becomes the new preference. For
                        // example, unticking it with forceShow false means later finished jobs
                        // still publish counts but show no dialog.
                        userSettings.ShowCharacterCountOnComplete = mtCountsViewModel.AlwaysShow;
                        SettingsSubsystem.UpdateInScribeUserSettings(userSettings);
                    }
                }
                else await AskForMTLineCountAsync(mtCountsViewModel, cancellationToken);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }

        }

        /// <summary>
        /// Decides whether a template's notes should appear and, if so, queues the display on the
        /// dispatcher. The returned task completes at once and does not wait for the window.
        /// overrideHidden forces the display regardless of the stored hidden flag.
        /// </summary>
        private Task ShowMTNotesAsync(MTNotesEntry mtNotesEntry, bool overrideHidden, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ShowMTNotesAsync");

            try
            {
                var templateId = mtNotesEntry.TemplateId;
                var canDismiss = mtNotesEntry.CanDismiss;
                // A missing update time becomes MinValue, so the freshness test below never finds
                // the stored time older than it.
                var lastMTNotesUpdate = mtNotesEntry.LastMTNotesUpdate.GetValueOrDefault(DateTimeOffset.MinValue);
                var notes = mtNotesEntry.MTNotes;

                var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                // The settings are looked up only to read the stored state. A fresh default entry
                // is not added to the settings here; UpdateMTNoteSettingAsync adds it later.
                var settingsForThisTemplate = userSettings.MTNotesSettings.FirstOrDefault(i => i.Id == templateId);
                if (settingsForThisTemplate == null)
                {
                    settingsForThisTemplate = new MTNoteSettings { Id = templateId, LastUpdate = DateTimeOffset.MinValue, IsHidden = false };
                }

                // The note is skipped only when all of these hold: overrideHidden is false, the
                // user hid the note, the note is dismissible, no note window is open, and the
                // stored update time is not older than the entry's. For example, with hidden and
                // canDismiss both true, no window open and a stored time equal to the entry's
                // time, every term is false and nothing shows. If the entry's time moves later,
                // the last term becomes true and the note reappears.
                var showNote =
                    overrideHidden ||
                    !(settingsForThisTemplate.IsHidden.GetValueOrDefault() && canDismiss.GetValueOrDefault() && mtNotesWindow == null) ||
                    settingsForThisTemplate.LastUpdate.GetValueOrDefault(DateTimeOffset.MinValue).LocalDateTime < lastMTNotesUpdate;
                if (showNote)
                {

                    var mtNotesViewModel = new MTNotesViewModel { Notes = notes, CanDismiss = canDismiss, IsHidden = settingsForThisTemplate.IsHidden.GetValueOrDefault(), TemplateId = templateId, LastMTNotesUpdate = lastMTNotesUpdate };

                    // The window work runs on the UI thread. The call is not awaited, so
                    // exceptions are caught inside the lambda and reported through the trace and
                    // the status bar rather than to the caller.
                    Dispatcher.InvokeAsync(async () =>
                                               {
                                                   try
                                                   {
                                                       // When a note window is already open, the settings
                                                       // of the model it is showing are saved first. Its
                                                       // model is then swapped for the new one and the
                                                       // window is restored, so only one note window exists
                                                       // at a time.
                                                       if (mtNotesWindow != null)
                                                       {
                                                           await UpdateMTNoteSettingAsync(mtNotesWindow.MTNotesViewModel);
                                                           mtNotesWindow.MTNotesViewModel = mtNotesViewModel;
                                                           mtNotesWindow.WindowState = WindowState.Normal;
                                                           mtNotesWindow.Show();
                                                           return;
                                                       }
                                                       // The field is set before the window is shown, so
                                                       // later calls take the reuse branch above. The local
                                                       // variable keeps a handle to this window even if the
                                                       // field changes.
                                                       var window = mtNotesWindow = new MTNotesWindow { MTNotesViewModel = mtNotesViewModel , Owner = this, WindowStartupLocation = WindowStartupLocation.CenterOwner, Language = Language};
                                                       try
                                                       {
                                                           // The window receives job events only while it is
                                                           // shown. The nested finally blocks undo each step in
                                                           // reverse order even when waiting fails or is
                                                           // cancelled.
                                                           JobSubsystem.AddListener(window);
                                                           try
                                                           {
                                                               window.Show();
                                                               try
                                                               {
                                                                   // This waits until the window's model reports it is
                                                                   // done or the token is cancelled, and the window is
                                                                   // closed in either case.
                                                                   await window.WhenDataContextIsDoneAsync(cancellationToken);
                                                               }
                                                               finally
                                                               {
                                                                   window.Close();
                                                               }
                                                               // Settings are saved only after a normal finish. A
                                                               // cancelled or failed wait skips this save and goes
                                                               // to the outer handler.
                                                               await UpdateMTNoteSettingAsync(mtNotesViewModel);
                                                           }
                                                           finally
                                                           {
                                                               JobSubsystem.RemoveListener(window);
                                                           }
                                                       }
                                                       finally
                                                       {
                                                           // The field is cleared last so that a later call
                                                           // creates a new window, and this runs even when an
                                                           // earlier step throws.
                                                           mtNotesWindow = null;
                                                       }
                                                   }
                                                   catch (Exception e)
                                                   {
                                                       traceSource.TraceEvent(TraceEventType.Error, 0, "Unable to View MT Notes: {0}", e);
                                                       OperationSubsystem.UpdateStatus("Unable to Display MT Notes.");
                                                   }

                                               }, DispatcherPriority.Normal, cancellationToken);
                }

                // The task completes at once, so the caller learns nothing about whether the note
                // was shown or closed.
                return Task.FromResult(0);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }

            
        }

        /// <summary>
        /// Writes the model's hidden flag and notes update time into the per-template entry in user
        /// settings, adding the entry on first use, then stores and saves the settings. A null
        /// IsHidden is saved as false.
        /// </summary>
        private async Task UpdateMTNoteSettingAsync(MTNotesViewModel mtNotesViewModel)
        {
            var templateId = mtNotesViewModel.TemplateId;
            var lastMTNotesUpdate = mtNotesViewModel.LastMTNotesUpdate;
            var isHidden = mtNotesViewModel.IsHidden.GetValueOrDefault();

            var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
            var configurations = userSettings.MTNotesSettings;
            var mtNotesSettings = configurations.FirstOrDefault(i => i.Id == templateId);
            if (mtNotesSettings == null)
            {
                mtNotesSettings = new MTNoteSettings { Id = templateId };
                // The new entry is added to the collection held by userSettings, which is passed
                // back to the settings subsystem below.
                configurations.Add(mtNotesSettings);
            }
            mtNotesSettings.IsHidden = isHidden;
            // Recording the entry's update time is what later lets ShowMTNotesAsync keep a hidden
            // note hidden until its update time moves later.
            mtNotesSettings.LastUpdate = lastMTNotesUpdate;
            SettingsSubsystem.UpdateInScribeUserSettings(userSettings);
            await SettingsSubsystem.SaveAsync();
        }

        /// <summary>
        /// Creates numberOfReports new jobs that share the same client, author, document type,
        /// location, priority, header configuration, pool settings, associates and signers. Each
        /// job is added to the job subsystem and stored for the session, and the jobs are returned
        /// in creation order. Zero or a negative count returns an empty list.
        /// </summary>
        private async Task<List<Subsystems.Job.Job>> CreateNewTranscriptionsAsync(Uri clientId, Uri authorId, Uri documentTypeId, Uri locationId, int priority, HeaderConfigurationContainer configurationContainerEntity, ClientPoolSettings poolDefaults, IEnumerable<ClientAssociate> associates, IEnumerable<ClientUser> signatures, int numberOfReports, Subsystems.Session.Session session, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "CreateNewTranscriptionsAsync");

            try
            {
                // All pool flags start as null, so a null poolDefaults yields pool settings with
                // nothing set.
                bool? qaIsOptional = null, canCorrect = null, canChooseQALevel = null, canDeliverToClient = null, canViewPrior = null, canPrint = null, markPriorAsQT = null, canInvalidate = null, alwaysLoadFirstPatientVisitArtifact = null, alwaysShowSinglePatientArtifactFromAuthorListing = null, alwaysShowSinglePatientRelatedArtifact = null, alwaysSearchForPatientRelatedArtifactsOnLoad = null, alwaysShowSinglePatientArtifact = null;
                int? qaPercent = null;
                Uri defaultWorkflowOverride = null;
                if (poolDefaults != null)
                {
                    qaIsOptional = poolDefaults.QAIsOptional;
                    qaPercent = poolDefaults.QAPercent;
                    canCorrect = poolDefaults.CanCorrect;
                    canChooseQALevel = poolDefaults.CanChooseQALevel;
                    canDeliverToClient = poolDefaults.CanDeliverToClient;
                    canViewPrior = poolDefaults.CanViewPrior;
                    canPrint = poolDefaults.CanPrint;
                    markPriorAsQT = poolDefaults.MarkPriorAsQT;
                    canInvalidate = poolDefaults.CanInvalidate;
                    defaultWorkflowOverride = poolDefaults.DefaultWorkflowOverride;
                    alwaysLoadFirstPatientVisitArtifact = poolDefaults.AlwaysLoadFirstPatientVisitArtifact;
                    alwaysShowSinglePatientArtifactFromAuthorListing = poolDefaults.AlwaysShowSinglePatientArtifactFromAuthorListing;
                    alwaysShowSinglePatientRelatedArtifact = poolDefaults.AlwaysShowSinglePatientRelatedArtifact;
                    alwaysSearchForPatientRelatedArtifactsOnLoad = poolDefaults.AlwaysSearchForPatientRelatedArtifactsOnLoad;
                    alwaysShowSinglePatientArtifact = poolDefaults.AlwaysShowSinglePatientArtifact;
                }

                // Without a header configuration container, both header fields stay null on every
                // job.
                Uri headerConfigurationId = null, headerConfigurationURL = null;
                if (configurationContainerEntity != null)
                {
                    headerConfigurationId = configurationContainerEntity.Id;
                    headerConfigurationURL = configurationContainerEntity.ConfigurationURL;
                }

                var createdJobs = new List<Subsystems.Job.Job>();
                var loop = 0;
                // Each pass builds a new PoolSettings and new associate and authenticator lists,
                // so jobs never share those instances.
                while (loop < numberOfReports)
                {
                    // DateDictated reads the local clock separately for each job, so jobs in one
                    // batch can differ slightly.
                    var job = new Subsystems.Job.Job
                    {
                        TranscriptionContentType = null,
                        DictationMediaType = null,
                        CorrectionDictationMediaType = null,
                        Client = clientId,
                        Author = authorId,
                        DocumentType = documentTypeId,
                        Location = locationId,
                        HeaderConfiguration = headerConfigurationId,
                        HeaderConfigurationURL = headerConfigurationURL,
                        DateDictated = DateTime.Now,
                        Priority = priority,
                        AutoTextCharacters = 0,
                        TemplateQTVisibleCharacters = 0,
                        TemplateQTNonVisibleCharacters = 0,
                        PoolSettings = new PoolSettings
                        {
                            QAIsOptional = qaIsOptional,
                            QAPercent = qaPercent,
                            CanCorrect = canCorrect,
                            CanChooseQALevel = canChooseQALevel,
                            CanDeliverToClient = canDeliverToClient,
                            CanViewPrior = canViewPrior,
                            CanPrint = canPrint,
                            MarkPriorAsQT = markPriorAsQT,
                            CanInvalidate = canInvalidate,
                            DefaultWorkflowOverride = defaultWorkflowOverride,
                            AlwaysLoadFirstPatientVisitArtifact = alwaysLoadFirstPatientVisitArtifact,
                            AlwaysShowSinglePatientArtifactFromAuthorListing = alwaysShowSinglePatientArtifactFromAuthorListing,
                            AlwaysShowSinglePatientRelatedArtifact = alwaysShowSinglePatientRelatedArtifact,
                            AlwaysSearchForPatientRelatedArtifactsOnLoad = alwaysSearchForPatientRelatedArtifactsOnLoad,
                            AlwaysShowSinglePatientArtifact = alwaysShowSinglePatientArtifact
                        },

                        IsModified = true,
                        Associates = associates == null ? null : associates.Select(i => ModelFactory.CreateAssociate(i, AssociateCreationType.ClinicianAttached)).ToList(),
                        Authenticators = signatures == null ? null : signatures.Select(i => ModelFactory.CreateAuthenticator(i)).ToList()
                    };

                    // The first associate in the caller's order becomes primary. A null or empty
                    // associate list leaves no primary.
                    if (job.Associates != null && job.Associates.Count > 0)
                    {
                        job.Associates.FirstOrDefault().IsPrimary = true;
                    }

                    // Each job is registered and saved before the next one is built. If either
                    // call throws, the jobs already created stay added and saved, but the list
                    // built so far is not returned.
                    await JobSubsystem.AddJobAsync(job, cancellationToken);
                    await StorageSubsystem.SaveJobForSessionAsync(job, session);
                    createdJobs.Add(job);

                    loop++;
                }

                return createdJobs;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Lets the user pick an executable for an external audio player. Cancelling or closing the
        /// dialog returns null, because ShowDialog returns a nullable bool and GetValueOrDefault
        /// maps null to false.
        /// </summary>
        private string SelectAudioPlayerPath()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "SelectAudioPlayerPath");

            try
            {
                var openFileDialog = new OpenFileDialog { Filter = "EXE Files|*.EXE" };
                if (openFileDialog.ShowDialog().GetValueOrDefault())
                {
                    return openFileDialog.FileName;
                }

                return null;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Builds the options dialog's view model from current settings and subsystems and wires
        /// each dialog command to the main window's handlers. The commands capture session, the
        /// password settings and optionActionsCancellationToken, so they use the values given here
        /// for as long as the dialog lives.
        /// </summary>
        private OptionsViewModel CreateOptionsViewModel(Subsystems.Session.Session session, User userSettings, SpellcheckSettings spellcheckSettings, bool canCheckForDictations, bool enableSpellCheckAsYouType, CompanyPasswordComplexitySettings companyPasswordSettingsEntity, List<Device> footPedals, CancellationToken optionActionsCancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "CreateOptionsViewModel");

            try
            {
                // The projection is deferred, so the foot pedal view models are created only when
                // the collection below copies them.
                var footPedalViewModels = footPedals.Select(i => ViewModelFactory.CreateFootPedalViewModel(i));

                var userSettingsVM = ViewModelFactory.CreateUserSettingsViewModel(userSettings);

                // Spellcheck as you type is taken from the main window's current state rather than
                // from the stored settings.
                userSettingsVM.SpellcheckSettings.SpellcheckAsYouType = MainWindowViewModel.EnableSpellcheckAsYouType;

                // When checking for new dictations is not possible, auto-check is shown as off
                // regardless of the stored value.
                if (!canCheckForDictations)
                {
                    userSettingsVM.AutoCheckForNewDictations = false;
                }
                // Actions are sorted by group and then by label, and the unassigned placeholder is
                // inserted at index 0 so it heads the list.
                var actionVMs = ActionSubsystem.GetAllActions().OrderBy(i => i.Group).ThenBy(i => i.Label).Select(i => new ActionViewModel { Id = i.Id, Label = i.Label, Group = i.Group, FullLabel = i.FullLabel }).ToList();
                actionVMs.Insert(0, ActionSubsystem.UnassignedAction);

                var viewModel = new OptionsViewModel
                {
                    User = userSettingsVM,
                    Actions = new ObservableCollection<ActionViewModel>(actionVMs),
                    DownloadDictationsOnLogin = ConnectionSettingsSubsystem.DownloadDictationsOnLogin,
                    HideAvailableUpgrades = ConnectionSettingsSubsystem.HideAvailableUpgrades,
                    EditorSpellcheckSettings = ViewModelFactory.CreateEditorSpellcheckSettingsViewModel(spellcheckSettings),
                    CurrentSession = SessionSubsystem.GetCurrentSession(),
                    LocalizedLanguage = ConnectionSettingsSubsystem.LocalizedLanguage,
                    LocalizedLanguages = new ObservableCollection<LanguageViewModel>(LocalizationSubsystem.GetSupportedLanguages()),
                    CanCheckForNewDictations  = canCheckForDictations,
                    FootPedals = new ObservableCollection<FootPedalViewModel>(footPedalViewModels)
                };

                // The password rules are turned into a view model each time the command runs,
                // always from the settings passed in here.
                viewModel.ChangePasswordCommand = new ActionCommand(async _ => await AskToChangePasswordAsync(session, ViewModelFactory.CreatePasswordComplexitySettingsViewModel(companyPasswordSettingsEntity), optionActionsCancellationToken));
                viewModel.ModifyAccountCommand = new ActionCommand(async _ => await AskForValidateAccountAsync(session.Identity, optionActionsCancellationToken));
                viewModel.ResetShortcutsCommand = new ActionCommand(_ => ResetFunctionKeysToDefaults(viewModel));
                viewModel.ResetSpellcheckSettingsCommand = new ActionCommand(_ => ResetSpellcheckSettingsToDefaults(viewModel));
                viewModel.CustomDictionariesCommand = new ActionCommand(async _ => await AskToManageCustomDictionariesAsync(optionActionsCancellationToken));
                viewModel.RemoveSaveFoldersCommand = new ActionCommand(_ => AskToManageDocumentSaveFolders());
                viewModel.PersonalFilesCommand = new ActionCommand(async _ => await AskToBackupOrRestoreInScribeDataAsync(optionActionsCancellationToken));
                // A cancelled file dialog leaves the current player path unchanged.
                viewModel.SelectAudioPlayerCommand = new ActionCommand(_ =>
                                                           {
                                                               var audioPlayerPath = SelectAudioPlayerPath();
                                                               if (audioPlayerPath != null)
                                                               {
                                                                   viewModel.AudioPlayerPath = audioPlayerPath;
                                                               }
                                                           });

                // Switching to InScribe's own player clears any custom player path, so a stale
                // external executable is not kept.
                viewModel.AudioPlayerTypeChangedCommand = new ActionCommand(_ =>
                                                                                {
                                                                                    if (viewModel.AudioPlayerType == AudioPlayerTypes.InScribe)
                                                                                    {
                                                                                        viewModel.AudioPlayerPath = null;
                                                                                    }
                                                                                });

                viewModel.ConfigureFootPedalCommand = new ActionCommand(async _ => await ConfigureSelectedFootPedalAsync());
                viewModel.OpenBenchmarkKBWebsiteCommand = new ActionCommand(_ => OpenBenchmarkKBWebsite());

                viewModel.BenchmarkKBCredentialsUpdatedCommand = new ActionCommand(async _ => await CheckBenchmarkKBCredentialsAsync());
                viewModel.GetRecalledJobsCommand = new ActionCommand(async _ => await GetRecalledJobsAsync());

                return viewModel;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Backs up the auto-text folder and the editor's compiled and user dictionary folders into
        /// backupFilename. The folder paths are read at call time from the auto-text subsystem and
        /// the editor control.
        /// </summary>
        private async Task BackupAsync(string backupFilename, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "BackupAsync");

            try
            {

                var autoTextDirectory = AutoTextSubsystem.GetAutoTextDirectory();
                var dictionarySettings = editorControl.GetDictionarySettings();
                var userDictionaryDirectory = dictionarySettings.UserDictionaryPath;
                var compiledDictionaryDirectory = dictionarySettings.CompiledDictionaryPath;

                await BackupSubsystem.BackupAsync(backupFilename, autoTextDirectory, compiledDictionaryDirectory, userDictionaryDirectory, cancellationToken);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Runs the backup and a cancellable progress dialog at the same time and returns once both
        /// have settled. The backup stops when either the caller's token fires or the user requests
        /// cancel in the dialog.
        /// </summary>
        private async Task BackupWithProgressAsync(string backupFileName, Window owner, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "BackupWithProgressAsync");

            try
            {
                var progressCancellationTokenSource = new CancellationTokenSource();
                var progressCancellationToken = progressCancellationTokenSource.Token;

                var processCancellationTokenSource = new CancellationTokenSource();
                // Because of the link, cancelling either the caller's token or
                // processCancellationTokenSource cancels the backup. The dialog has its own
                // separate token, so the caller's cancellation does not reach the dialog through
                // it.
                var processCancellationToken = CancellationTokenSource.CreateLinkedTokenSource(processCancellationTokenSource.Token, cancellationToken).Token;

                var progressViewModel = new ProgressViewModel { Caption = "Please Wait", Message = "Please wait while InScribe backs up your personal files.", CanCancel = true };
                var progressTask = AskForProgressAsync(progressViewModel, owner, progressCancellationToken);
                var backupTask = BackupAsync(backupFileName, processCancellationToken);

                // If the backup finishes first, the progress model is marked done and the backup
                // is awaited so that any exception from it reaches the caller.
                if (await Task.WhenAny(backupTask, progressTask) == backupTask)
                {
                    progressViewModel.IsDone = true;
                    await backupTask;
                    return;
                }

                // Otherwise the dialog ended first. Only an explicit cancel request stops the
                // backup; if the dialog closed without one, the backup runs to the end.
                if (progressViewModel.IsCancelRequested)
                {
                    processCancellationTokenSource.Cancel();
                }

                // Both tasks are awaited so that a cancellation or failure in the backup surfaces
                // here instead of going unobserved.
                await progressTask;
                await backupTask;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Restores backupFilename into the same three folders that BackupAsync uses, with their
        /// paths read at call time.
        /// </summary>
        private async Task RestoreAsync(string backupFilename, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "RestoreAsync");

            try
            {
                var autoTextDirectory = AutoTextSubsystem.GetAutoTextDirectory();
                var dictionarySettings = editorControl.GetDictionarySettings();
                var userDictionaryDirectory = dictionarySettings.UserDictionaryPath;
                var compiledDictionaryDirectory = dictionarySettings.CompiledDictionaryPath;

                await BackupSubsystem.RestoreAsync(backupFilename, autoTextDirectory, compiledDictionaryDirectory, userDictionaryDirectory, cancellationToken);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Follows the same flow as BackupWithProgressAsync with the restore as the tracked work.
        /// The restore races the dialog, and a cancel request in the dialog cancels it through the
        /// linked token.
        /// </summary>
        private async Task RestoreWithProgressAsync(string backupFileName, Window owner, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "RestoreWithProgressAsync");

            try
            {
                var progressCancellationTokenSource = new CancellationTokenSource();
                var progressCancellationToken = progressCancellationTokenSource.Token;

                var processCancellationTokenSource = new CancellationTokenSource();
                var processCancellationToken = CancellationTokenSource.CreateLinkedTokenSource(processCancellationTokenSource.Token, cancellationToken).Token;

                var progressViewModel = new ProgressViewModel { Caption = "Please Wait", Message = "Please wait while InScribe restores your personal files.", CanCancel = true };
                var progressTask = AskForProgressAsync(progressViewModel, owner, progressCancellationToken);
                var restoreTask = RestoreAsync(backupFileName, processCancellationToken);

                // A restore that finishes first marks the progress model done, then is awaited to
                // pass on its exception, if any.
                if (await Task.WhenAny(restoreTask, progressTask) == restoreTask)
                {
                    progressViewModel.IsDone = true;
                    await restoreTask;
                    return;
                }

                // If the dialog closed without a cancel request, the restore keeps running, and
                // the awaits below wait for it to finish.
                if (progressViewModel.IsCancelRequested)
                {
                    processCancellationTokenSource.Cancel();
                }

                await progressTask;
                await restoreTask;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion
    }
}
