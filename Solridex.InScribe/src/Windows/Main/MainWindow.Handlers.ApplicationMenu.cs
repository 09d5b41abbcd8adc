/*
 * Handles the application menu's commands. Backup, restore, options and training take an Operation
 * and record its outcome with UpdateOperationStatus. They rethrow cancellation without a status
 * and rethrow other exceptions after recording a failure status. Exit asks for confirmation,
 * settles an unfinished current job through the incomplete-transcription dialog, and only then
 * closes the window. Options builds its view model from company, password and spell-check settings
 * and shows it; on acceptance, SaveOptionsAsync writes the user settings through
 * CopyOptionsToUserSettings and then applies them to the editor, the key bindings, the hot keys,
 * the document type display and the timers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Solridex.FootPedals;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.IncompleteTranscription;
using Solridex.InScribe.Windows.Options;
using Solridex.InScribe.Windows.QAFeedback;
using Session = Solridex.InScribe.Subsystems.Session.Session;
using SpellcheckSettings = Solridex.InScribe.Editor.Common.Spellchecking.SpellcheckSettings;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The application menu's commands (MainWindow.CommandBindings): exit, the personal files and their backup,
    /// the options and what they change, the shortcut key list, the panel sizes, stopping the
    /// downloads, the training lessons and the QA feedback.
    /// </summary>
    public partial class MainWindow
    {
        #region Exit

        /// <summary>
        /// Asks first when the user wants shutdowns confirmed, then what becomes of the current
        /// job when it is not finished; the window's closing does the rest (save, upload, session).
        /// </summary>
        private async Task OnExitAsync()
        {
            // PromptSettings may still be null here, and the == true test treats a missing setting
            // as "do not confirm".
            User userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
            // The message box is owned by this window, and any answer other than Yes returns
            // without closing.
            if (userSettings.PromptSettings?.ShowShutdownConfirmation == true
                && MessageBox.Show(this, "Are you sure you want to exit InScribe?", "Exit", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                return;
            }

            // Reached only after confirmation or when none is asked for. False leaves the window
            // open.
            if (!await SettleIncompleteJobBeforeExitAsync())
            {
                return;
            }

            // Close is called only on this path; every cancelled path above returns before
            // reaching it.
            Close();
        }

        /// <summary>
        /// An unfinished current job is completed, checked back in (with the other unfinished
        /// jobs, when the user asks for all), or kept for the next session; keeping is offered
        /// while the company lets the user hold that many unfinished jobs. False when the user
        /// cancels or the completion is refused: the window stays open.
        /// </summary>
        private async Task<bool> SettleIncompleteJobBeforeExitAsync()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(SettleIncompleteJobBeforeExitAsync));
            try
            {
                Session session = SessionSubsystem.GetCurrentSession();
                Job currentJob = JobSubsystem.GetCurrentJob();
                // With no session, no current job, or a job already done, there is nothing to
                // settle and exit goes ahead.
                if (session == null || currentJob == null || currentJob.IsDone)
                {
                    return true;
                }

                // Every awaited step below uses this one token.
                CancellationToken cancellationToken = GetSessionCancellationToken();
                // ToList takes the unfinished jobs before the dialog opens. The limit check and
                // CheckInAll both work from this same snapshot.
                List<Job> incompleteJobs = JobSubsystem.GetIncompleteJobs().ToList();
                int? maximumIncompleteJobs = null;
                // Without company settings the limit stays null, which means no limit.
                if (DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(session.Identity, out CompanyUserSettings companyUserSettings))
                {
                    maximumIncompleteJobs = companyUserSettings.MaximumIncompleteLocalWorkItemCount;
                }

                // Keeping is allowed when there is no limit or the count does not exceed it. For
                // example, with a limit of 3, three unfinished jobs still allow keeping but four
                // do not, because the test is <=.
                var viewModel = new IncompleteTranscriptionViewModel
                {
                    Title = "Exit InScribe",
                    CanKeepTranscription = maximumIncompleteJobs == null || incompleteJobs.Count <= maximumIncompleteJobs.Value
                };
                switch (await AskForIncompleteTranscriptionActionAsync(viewModel, cancellationToken))
                {
                    case IncompleteTranscriptionAction.Complete:
                        // The job is saved to disk before completion. Whatever CompleteJobAsync
                        // returns decides whether exit continues.
                        await SaveJobToDiskAsync(currentJob);
                        return await JobSubsystem.CompleteJobAsync(currentJob, cancellationToken);
                    case IncompleteTranscriptionAction.Remove:
                        // Only the current job is checked in; the other unfinished jobs are left
                        // as they are.
                        await CheckInJobAsync(currentJob, session, cancellationToken);
                        return true;
                    case IncompleteTranscriptionAction.CheckInAll:
                        // Jobs are checked in one at a time in list order. An exception from one
                        // check-in skips the rest and propagates out of OnExitAsync.
                        foreach (Job job in incompleteJobs)
                        {
                            await CheckInJobAsync(job, session, cancellationToken);
                        }
                        return true;
                    case IncompleteTranscriptionAction.Keep:
                        return true;
                    default:
                        // Any other action value keeps the window open.
                        return false;
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region Personal Files

        private async Task OnExplorePersonalFilesAsync(Session session)
        {
            // Opens the backup-or-restore prompt with the session's token. The session argument is
            // not read.
            await AskToBackupOrRestoreInScribeDataAsync(GetSessionCancellationToken());
        }

        /// <summary>
        /// The auto-texts and dictionaries are backed up into the file the user names.
        /// </summary>
        private async Task OnBackupPersonalFilesAsync(Session session, Operation operation)
        {
            // Localized texts for the completed and failed statuses; the cancelled status is a
            // literal.
            var strings = LocalizationSubsystem.Current.MainWindow.CommandBindings;
            try
            {
                var dialog = BackupSubsystem.CreateSaveBackupDialog();
                // ShowDialog returns a bool?, and only an explicit true goes on. False or null is
                // reported as a cancelled backup.
                if (dialog.ShowDialog(this) != true)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, "Backup Cancelled.");
                    return;
                }

                // Progress is shown over this window; any failure reaches the catch blocks below.
                await BackupWithProgressAsync(dialog.FileName, this, GetSessionCancellationToken());
                OperationSubsystem.UpdateOperationStatus(operation, strings.PersonalFilesCompleted);
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                // Cancellation was rethrown above with no status set. Any other failure records
                // the failed status and is rethrown for the command's caller.
                OperationSubsystem.UpdateOperationStatus(operation, strings.PersonalFilesFailed);
                throw;
            }
        }

        /// <summary>
        /// The auto-texts and dictionaries come back from the backup the user picks; the lists
        /// and the editor's dictionaries are read again.
        /// </summary>
        private async Task OnRestorePersonalFilesAsync(Session session, Operation operation)
        {
            var strings = LocalizationSubsystem.Current.MainWindow.CommandBindings;
            try
            {
                var dialog = BackupSubsystem.CreateRestoreBackupDialog();
                if (dialog.ShowDialog(this) != true)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, "Restore Cancelled.");
                    return;
                }

                // Goes through RestorePersonalFilesAsync, so the lists and dictionaries are
                // refreshed the same way as in the personal files window.
                await RestorePersonalFilesAsync(dialog.FileName, this, GetSessionCancellationToken());
                OperationSubsystem.UpdateOperationStatus(operation, strings.PersonalFilesCompleted);
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, strings.PersonalFilesFailed);
                throw;
            }
        }

        /// <summary>
        /// A restore from the menu or the personal files window: the auto-text lists and the
        /// editor's dictionaries are read again from what came back.
        /// </summary>
        private async Task RestorePersonalFilesAsync(string backupFileName, Window owner, CancellationToken cancellationToken)
        {
            // Each step is awaited in turn, so the refreshes run only after the restore has
            // finished. A restore failure skips both refreshes.
            await RestoreWithProgressAsync(backupFileName, owner, cancellationToken);
            await RefreshAutoTextListsAsync(cancellationToken);
            await UpdateEditorDictionarySettingsAsync(cancellationToken);
        }

        #endregion

        #region Options

        /// <summary>
        /// The options window over the user's settings, the connection settings and the editor's
        /// spell checking; what the user keeps is saved and takes effect at once.
        /// </summary>
        private async Task OnShowOptionsAsync(Session session, Operation operation)
        {
            CancellationToken cancellationToken = GetSessionCancellationToken();
            try
            {
                // Defaults used when the company lookups fail: checking for new dictations is off,
                // and the password complexity settings are default-constructed.
                bool canCheckForDictations = false;
                var passwordSettings = new CompanyPasswordComplexitySettings();
                // companyUserSettings is passed on to SaveOptionsAsync whatever this lookup
                // returns. That method skips the download timer when it is null.
                if (DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(session.Identity, out CompanyUserSettings companyUserSettings))
                {
                    canCheckForDictations = companyUserSettings.CanCheckForNewDictations.GetValueOrDefault();
                }
                // The password rules need two lookups, first the user's company and then its
                // settings; if either fails, the defaults are kept.
                if (DatabaseSubsystem.TryGetCompanyForCompanyUser(session.Identity, out Company company)
                    && DatabaseSubsystem.TryGetCompanyPasswordComplexitySettingsForCompany(company.Id, out CompanyPasswordComplexitySettings companyPasswordSettings))
                {
                    passwordSettings = companyPasswordSettings;
                }

                User userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                // Spell-check settings are read from the editor itself, not from the stored user
                // settings.
                SpellcheckSettings spellcheckSettings = editorControl.GetSpellcheckingSettings();
                List<Device> footPedals = FootPedalSubsystem.GetConnectedFootPedals();
                OptionsViewModel viewModel = CreateOptionsViewModel(session, userSettings, spellcheckSettings, canCheckForDictations,
                    MainWindowViewModel.EnableSpellcheckAsYouType, passwordSettings, footPedals, cancellationToken);

                // When the dialog is not accepted, nothing is saved and only the cancelled status
                // is set.
                if (!await AskForOptionsAsync(viewModel, cancellationToken))
                {
                    OperationSubsystem.UpdateOperationStatus(operation, "Options Cancelled.");
                    return;
                }

                await SaveOptionsAsync(viewModel, companyUserSettings);
                OperationSubsystem.UpdateOperationStatus(operation, "Options Updated.");
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, "Unable to Update Options.");
                throw;
            }
        }

        /// <summary>
        /// What changed in the options: the user's settings, the connection settings, the editor's
        /// spell checking, the function and shortcut keys (with the global hot keys while any
        /// function key holds an action), the document types' titles and the session's timers.
        /// </summary>
        private async Task SaveOptionsAsync(OptionsViewModel viewModel, CompanyUserSettings companyUserSettings)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(SaveOptionsAsync));
            try
            {
                User userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                // Settings are read fresh, edited in place, stored and saved before anything below
                // applies them.
                CopyOptionsToUserSettings(viewModel.User, userSettings);
                SettingsSubsystem.UpdateInScribeUserSettings(userSettings);
                await SettingsSubsystem.SaveAsync();

                // A null value keeps the stored download-on-login choice; only a chosen value
                // replaces it.
                if (viewModel.DownloadDictationsOnLogin.HasValue)
                {
                    ConnectionSettingsSubsystem.DownloadDictationsOnLogin = viewModel.DownloadDictationsOnLogin.Value;
                }
                ConnectionSettingsSubsystem.HideAvailableUpgrades = viewModel.HideAvailableUpgrades;
                ConnectionSettingsSubsystem.LocalizedLanguage = viewModel.LocalizedLanguage;
                await ConnectionSettingsSubsystem.SaveAsync();

                editorControl.SetSpellcheckingSettings(ModelFactory.CreateEditorSpellcheckSettings(viewModel.EditorSpellcheckSettings));
                // Spell-as-you-type follows the settings just saved, and missing spell-check
                // settings turn it off.
                MainWindowViewModel.EnableSpellcheckAsYouType = userSettings.SpellcheckSettings?.SpellcheckAsYouType ?? false;

                // The function and shortcut keys are rebuilt from the saved settings before the
                // input bindings and the shortcut list window are refreshed from them.
                MainWindowViewModel.FunctionKeys = ViewModelFactory.CreateFunctionKeysViewModel(userSettings.FunctionKeyAssignments, ActionSubsystem);
                MainWindowViewModel.ShortcutKeys = ViewModelFactory.CreateShortcutKeysViewModel(ShortcutSubsystem.GetShortcutKeys(userSettings.ShortcutSettings));
                UpdateInputBindings();
                UpdateShortcutKeyListWindow(MainWindowViewModel.ShortcutKeys);
                var hotKeys = ModelFactory.CreateHotKeys(MainWindowViewModel.FunctionKeys);
                // Hot keys are registered only when the option is on and at least one hot key was
                // made from the function keys. Otherwise all are unregistered, so turning the
                // option off or clearing the keys removes them.
                if (userSettings.UseGlobalFunctionKeys == true && hotKeys.Count > 0)
                {
                    HotKeySubsystem.RegisterHotKeys(this, hotKeys);
                }
                else
                {
                    HotKeySubsystem.UnregisterHotKeys();
                }

                bool showDocumentTypesByDescription = userSettings.ShowDocumentTypesByDescription ?? false;
                // The document type display is refreshed only when this setting actually changed.
                if (MainWindowViewModel.ShowDocumentTypesByDescription != showDocumentTypesByDescription)
                {
                    MainWindowViewModel.ShowDocumentTypesByDescription = showDocumentTypesByDescription;
                    await UpdateDocumentTypesDisplayAsync();
                }

                // The save timer always restarts with the new settings. The download timer also
                // needs the company settings and is left alone without them.
                ResetSaveJobTimer(userSettings);
                if (companyUserSettings != null)
                {
                    ResetDownloadJobsTimer(userSettings, companyUserSettings);
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The settings the options window edits go back into the user's settings; the sections it
        /// does not show (window places, MT notes, previews) are left as they are.
        /// </summary>
        private static void CopyOptionsToUserSettings(UserSettingsViewModel options, User userSettings)
        {
            // Plain values are copied unconditionally, including unset ones.
            userSettings.AutoCheckForNewDictations = options.AutoCheckForNewDictations;
            userSettings.AutoCheckForNewDictationsDuration = options.AutoCheckForNewDictationsDuration;
            userSettings.AutoSaveJob = options.AutoSaveJob;
            userSettings.AutoSaveJobDuration = options.AutoSaveJobDuration;
            userSettings.AutomaticallyFillTemplateFields = options.AutomaticallyFillTemplateFields;
            userSettings.BenchmarkUserName = options.BenchmarkUserName;
            userSettings.BenchmarkPassword = options.BenchmarkPassword;
            userSettings.ControlLeftMovesToBeginningOfPriorWord = options.ControlLeftMovesToBeginningOfPriorWord;
            userSettings.ControlRightMovesToTheBeginningOfNextWord = options.ControlRightMovesToTheBeginningOfNextWord;
            userSettings.DisplayJavaScriptErrors = options.DisplayJavaScriptErrors;
            userSettings.ExportPHIFromLog = options.ExportPHIFromLog;
            userSettings.GetDocumentTemplateOnLocationChange = options.GetDocumentTemplateOnLocationChange;
            userSettings.HidePoolCount = options.HidePoolCount;
            userSettings.ProcessBracketedFieldsAfterInsertingDictationTemplate = options.ProcessBracketedFieldsAfterInsertingDictationTemplate;
            userSettings.ResizeListPanelsOnFocus = options.ResizeListPanelsOnFocus;
            userSettings.ShowCharacterCountOnComplete = options.ShowCharacterCountOnComplete;
            userSettings.ShowDocumentTypesByDescription = options.ShowDocumentTypesByDescription;
            userSettings.UseGlobalFootPedals = options.UseGlobalFootPedals;
            userSettings.UseGlobalFunctionKeys = options.UseGlobalFunctionKeys;
            userSettings.UseOrdersTab = options.UseOrdersTab;
            userSettings.UseToggleForFootPedalPlay = options.UseToggleForFootPedalPlay;

            // Each section is replaced only when the options carry it, so a null section keeps the
            // stored one.
            if (options.AssociateSettings != null)
            {
                userSettings.AssociateSettings = ModelFactory.CreateAssociateSettingsEntity(options.AssociateSettings);
            }
            if (options.AutoTextSettings != null)
            {
                userSettings.AutoTextSettings = ModelFactory.CreateAutoTextSettingsEntity(options.AutoTextSettings);
            }
            if (options.FunctionKeyAssignments != null)
            {
                userSettings.FunctionKeyAssignments = ModelFactory.CreateFunctionKeyAssignmentsEntity(options.FunctionKeyAssignments);
            }
            if (options.PlaybackSettings != null)
            {
                userSettings.PlaybackSettings = ModelFactory.CreatePlaybackSettingsEntity(options.PlaybackSettings);
            }
            if (options.PromptSettings != null)
            {
                userSettings.PromptSettings = ModelFactory.CreatePromptSettingsEntity(options.PromptSettings);
            }
            if (options.SearchSettings != null)
            {
                userSettings.SearchSettings = ModelFactory.CreateSearchSettingsEntity(options.SearchSettings);
            }
            if (options.ShortcutSettings != null)
            {
                userSettings.ShortcutSettings = ModelFactory.CreateShortcutSettingsEntity(options.ShortcutSettings);
            }
            if (options.SpellcheckSettings != null)
            {
                userSettings.SpellcheckSettings = ModelFactory.CreateSpellcheckSettingsEntity(options.SpellcheckSettings);
            }
        }

        #endregion

        #region Shortcut Keys, Panels, Downloads

        private async Task OnShowShortcutKeyListAsync(Session session, ShortcutKeysViewModel shortcutKeys)
        {
            User userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
            await ShowShortcutKeyListAsync(CreateShortcutKeyListViewModel(userSettings, shortcutKeys), GetSessionCancellationToken());
        }

        private Task OnResetPanelSizesAsync(MainWindowViewModel mainWindowViewModel)
        {
            // The work is synchronous and is returned as a completed task to fit the asynchronous
            // command signature.
            ResetListPanelWidthsToDefault();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Stops the downloads (one running is cancelled, and the timer checks no more) or, when
        /// they are stopped, lets them run again.
        /// </summary>
        private Task OnStopDownloadsAsync(Session session)
        {
            // Each call flips the stopped state and reports the new state.
            MainWindowViewModel.DownloadsStopped = !MainWindowViewModel.DownloadsStopped;
            OperationSubsystem.UpdateStatus(MainWindowViewModel.DownloadsStopped
                ? LocalizationSubsystem.Current.MainWindow.CommandBindings.GetNextDownloadsStopped
                : "Downloads Resumed.");
            return Task.CompletedTask;
        }

        #endregion

        #region Training and Feedback

        /// <summary>
        /// The lessons chosen in the training wizard; the first of their jobs becomes current.
        /// </summary>
        private async Task OnSelectTrainingLessonsAsync(Session session, bool isTrainingMode, Operation operation)
        {
            CancellationToken cancellationToken = GetSessionCancellationToken();
            try
            {
                List<Job> lessonJobs = await SelectTrainingLessonsAsync(cancellationToken);
                // FirstOrDefault gives null for an empty selection, which is reported as no
                // lessons selected.
                Job firstJob = lessonJobs.FirstOrDefault();
                if (firstJob == null)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, "No Training Lessons Selected.");
                    return;
                }

                // The job is activated before it is scrolled into view, so the list shows the job
                // that just became current.
                await JobSubsystem.ActivateJobAsync(firstJob, cancellationToken);
                ScrollAvailableJobIntoView(firstJob);
                OperationSubsystem.UpdateOperationStatus(operation, "Training Lessons Selected.");
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, "Unable to Select Training Lessons.");
                throw;
            }
        }

        /// <summary>
        /// The QA feedback of the current job; the feedback counts as viewed from now, so the
        /// count shown starts again from none.
        /// </summary>
        private async Task OnViewFeedbackAsync(Session session, bool isNotTrainingMode)
        {
            // The viewed time is saved and the count cleared before the dialog opens, so both stay
            // in effect even if the dialog then fails or is cancelled.
            var feedbackView = SettingsSubsystem.GetTranscriptionistFeedbackView(session.Identity);
            feedbackView.FeedbackLastViewed = DateTimeOffset.Now;
            SettingsSubsystem.Update(feedbackView);
            await SettingsSubsystem.SaveAsync();
            MainWindowViewModel.FeedbackCount = 0;

            await ShowQAFeedbackAsync(new QAFeedbackViewModel { MainWindowViewModel = MainWindowViewModel }, GetSessionCancellationToken());
        }

        #endregion
    }
}
