/*
 * Carries out the actions the options window asks the main window for. Each action reports through
 * SetOptionsStatus, which writes to the open options window's status line and drops the message
 * when no such window is open. Most actions share one error pattern: an OperationCanceledException
 * clears the status, and any other exception is traced and turned into a failure message rather
 * than rethrown. The dictionaries and personal files actions build view models whose commands
 * capture that view model, the owner window and the cancellation token. Those commands start their
 * async work without awaiting it and report the outcome into the view model's own status.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Solridex.InScribe.Editor.Common.Spellchecking;
using Solridex.InScribe.Subsystems.Backup.Entities;
using Solridex.InScribe.Subsystems.Dictionary.Entities;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Dictionary;
using Solridex.InScribe.Windows.Options;
using Solridex.InScribe.Windows.PersonalFiles;
using ActionCommand = Solridex.WpfPatterns.Commands.ActionCommand;
using Session = Solridex.InScribe.Subsystems.Session.Session;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// What the options window's buttons do (MainWindow.MTNotesNewTranscriptionsOptionsAndBackup wires them): password, account,
    /// resets, dictionaries, save folders, personal files, foot pedal, Benchmark KB and recalled
    /// jobs. Each reports in the options window's status line. The password, the two resets, the
    /// save folders, the Benchmark KB website and the recalled jobs are the bodies of
    /// MainWindow.OlderOptionsButtonClick's options handler, moved here; that file stays out of the build.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The options window open over the main window, if any, and its view model.
        /// </summary>
        private OptionsWindow GetOptionsWindow()
        {
            // Looks only among windows this window owns. Callers treat null as "no options
            // window", in which case there is no status line to write to.
            return OwnedWindows.OfType<OptionsWindow>().FirstOrDefault();
        }

        /// <summary>
        /// A null message clears the status line. With no options window open, the message is
        /// silently dropped.
        /// </summary>
        private void SetOptionsStatus(string statusMessage)
        {
            OptionsViewModel viewModel = GetOptionsWindow()?.OptionsViewModel;
            if (viewModel != null)
            {
                viewModel.StatusMessage = statusMessage;
            }
        }

        /// <summary>
        /// No exception leaves this method: cancellation clears the status, and any other failure
        /// is traced and reported as a failed change.
        /// </summary>
        private async Task AskToChangePasswordAsync(Session session, PasswordComplexitySettingsViewModel passwordComplexitySettings, CancellationToken optionActionsCancellationToken)
        {
            try
            {
                var userName = session.UserName;
                var companyCode = session.CompanyCode;
                var modifiedPassword = await AskUserToChangePasswordAsync(userName, companyCode, null, false, session.IsTrainingMode, passwordComplexitySettings, optionActionsCancellationToken);
                // A null result is taken as the user backing out of the dialog, and only the
                // status line says so. A non-null result also raises an information box.
                if (modifiedPassword != null)
                {
                    this.SetOptionsStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangePasswordCompleted);
                    MessageBox.Show(LocalizationSubsystem.Current.MainWindow.CommandBindings.PasswordChangedMessage, LocalizationSubsystem.Current.MainWindow.CommandBindings.PasswordChangedCaption, MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    this.SetOptionsStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangePasswordCancelled);
                }
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "changePasswordFunction was cancelled.");
                this.SetOptionsStatus(null);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "ChangePassword Failed: {0}", ex);
                this.SetOptionsStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangePasswordFailed);
            }
        }

        /// <summary>
        /// The account details of the user the options were opened for; nothing when another
        /// user has signed in since.
        /// </summary>
        private async Task AskForValidateAccountAsync(Uri identity, CancellationToken cancellationToken)
        {
            // The Uri != operator compares values, so a session with an equal identity still
            // passes. The token is checked only here, before DoModifyAccountInfoAsync starts, and
            // is not passed on.
            Session session = SessionSubsystem.GetCurrentSession();
            // Any of the three cases clears the status and does nothing else.
            if (cancellationToken.IsCancellationRequested || session == null || session.Identity != identity)
            {
                SetOptionsStatus(null);
                return;
            }

            await DoModifyAccountInfoAsync();
        }

        /// <summary>
        /// The reset happens only after a Yes. A No leaves both the keys and the status line
        /// untouched.
        /// </summary>
        private void ResetFunctionKeysToDefaults(OptionsViewModel viewModel)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "resetShortcutsFunction");
            try
            {
                var result = MessageBox.Show("Are you sure you want to reset your shortcut keys to default?", "Reset Shortcuts", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    // The defaults are copied key by key, F1 through F12, into the object the user
                    // settings already hold rather than replacing it. Anything holding
                    // viewModel.User.FunctionKeyAssignments therefore sees the defaults.
                    var functionKeys = ModelFactory.CreateDefaultFunctionKeyAssignments();
                    var model = viewModel.User.FunctionKeyAssignments;
                    model.F1 = functionKeys.F1;
                    model.F2 = functionKeys.F2;
                    model.F3 = functionKeys.F3;
                    model.F4 = functionKeys.F4;
                    model.F5 = functionKeys.F5;
                    model.F6 = functionKeys.F6;
                    model.F7 = functionKeys.F7;
                    model.F8 = functionKeys.F8;
                    model.F9 = functionKeys.F9;
                    model.F10 = functionKeys.F10;
                    model.F11 = functionKeys.F11;
                    model.F12 = functionKeys.F12;

                    viewModel.StatusMessage = "Shortcuts Reset.";
                }
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "resetShortcutsFunction was cancelled.");
                viewModel.StatusMessage = null;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in resetShortcutsFunction: {0}", ex);
                viewModel.StatusMessage = "Unable to Reset Shortcuts";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Resets without asking. It writes two groups: the user's own spellcheck settings and the
        /// editor's spellcheck settings, both held by the options view model.
        /// </summary>
        private void ResetSpellcheckSettingsToDefaults(OptionsViewModel viewModel)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "resetSpellcheckSettingsFunction");
            try
            {
                var spellcheckSettings = viewModel.User.SpellcheckSettings;
                spellcheckSettings.CapitalizeFirstLetterOfSentence = false;
                spellcheckSettings.SpellcheckAsYouType = false;

                var editorSpellcheckSettings = viewModel.EditorSpellcheckSettings;
                editorSpellcheckSettings.IgnoreCapitalizedWords = false;
                editorSpellcheckSettings.IgnoreDomainNames = false;
                editorSpellcheckSettings.IgnoreMixedCaseWords = false;
                editorSpellcheckSettings.IgnoreWordsInAllCaps = false;
                editorSpellcheckSettings.IgnoreWordsWithDigits = false;
                editorSpellcheckSettings.ReportMixedCaseWords = false;
                editorSpellcheckSettings.ReportWordsWithDigits = false;
                editorSpellcheckSettings.SplitContractedWords = false;

                // Unlike the group above, these options default to on. The exception is
                // CheckWordParts, which is set off at the end of this block.
                editorSpellcheckSettings.SuggestPhoeneticWords = true;
                editorSpellcheckSettings.SuggestSplitWords = true;
                editorSpellcheckSettings.IgnoreNumbers = true;
                editorSpellcheckSettings.SplitHyphenatedWords = true;
                editorSpellcheckSettings.AllowAccentedCaps = true;
                editorSpellcheckSettings.AllowPossives = true;
                editorSpellcheckSettings.ReportUncapitalizedWords = true;
                editorSpellcheckSettings.ReportDoubledWords = true;
                editorSpellcheckSettings.SuggestTypographicalWords = true;
                editorSpellcheckSettings.CaseSensitive = true;
                editorSpellcheckSettings.CheckWordParts = false;
                viewModel.StatusMessage = "Spellcheck Setting Reset.";
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "resetSpellcheckSettingsFunction was cancelled.");
                viewModel.StatusMessage = null;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in resetSpellcheckSettingsFunction: {0}", ex);
                viewModel.StatusMessage = "Unable to Reset Spellcheck Settings.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Which user and compiled dictionaries the editor checks with, chosen among those in its
        /// dictionary folders; kept only when the user confirms.
        /// </summary>
        private async Task AskToManageCustomDictionariesAsync(CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(AskToManageCustomDictionariesAsync));
            var strings = LocalizationSubsystem.Current.MainWindow.CommandBindings;
            // The in-progress status is set before the try. A failure anywhere below replaces it,
            // and cancellation clears it.
            SetOptionsStatus(strings.DictionariesOperation);
            try
            {
                // Dialogs open over the options window when it exists, otherwise over the main
                // window.
                Window owner = (Window)GetOptionsWindow() ?? this;
                DictionarySettings settings = editorControl.GetDictionarySettings();
                // Both file lists are read from the folders named in the editor's current
                // dictionary settings and materialized before the view model is built.
                List<DictionaryFile> userDictionaries = (await DictionarySubsystem.GetUserDictionaryFilesAsync(settings.UserDictionaryPath, cancellationToken)).ToList();
                List<DictionaryFile> compiledDictionaries = (await DictionarySubsystem.GetCompiledDictionaryFilesAsync(settings.CompiledDictionaryPath, cancellationToken)).ToList();

                DictionaryViewModel viewModel = CreateDictionaryViewModel(settings.CurrentUserDictionaries, settings.CurrentCompiledDictionaries,
                    userDictionaries, compiledDictionaries, owner, cancellationToken);

                // The settings are changed only on confirmation. A declined dialog still ends with
                // the completed status, because the operation itself did not fail.
                if (await AskForDictionariesAsync(viewModel, owner, cancellationToken))
                {
                    // Names are saved in the order the Current lists hold after any moves. A
                    // dictionary added during the dialog is therefore checked last.
                    settings.CurrentUserDictionaries = viewModel.CurrentUserDictionaries.Select(i => i.Name).ToList();
                    settings.CurrentCompiledDictionaries = viewModel.CurrentCompiledDictionaries.Select(i => i.Name).ToList();
                    editorControl.SetDictionarySettings(settings);
                }

                SetOptionsStatus(strings.DictionariesCompleted);
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "Managing the dictionaries was cancelled.");
                SetOptionsStatus(null);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Managing the dictionaries failed: {0}", ex);
                SetOptionsStatus(strings.DictionariesFailed);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The dictionaries window's lists (those in use in their order, the others beside) and
        /// its commands: a dictionary moved into or out of use, and a user dictionary's words
        /// viewed and edited.
        /// </summary>
        private DictionaryViewModel CreateDictionaryViewModel(IEnumerable<string> currentUserDictionaries, IEnumerable<string> currentCompiledDictionaries,
            IEnumerable<DictionaryFile> userDictionaries, IEnumerable<DictionaryFile> compiledDictionaries, Window owner, CancellationToken cancellationToken)
        {
            // Current names are matched to files by exact, case-sensitive string equality. A name
            // with no file is dropped. For example, current ["a","b"] with files a and c gives
            // Current [a] and Available [c], and "b" is no longer in use once saved.
            List<DictionaryFileViewModel> userFiles = userDictionaries.Select(ViewModelFactory.CreateDictionaryFileViewModel).ToList();
            List<DictionaryFileViewModel> compiledFiles = compiledDictionaries.Select(ViewModelFactory.CreateDictionaryFileViewModel).ToList();
            // Null current lists count as empty, so every file found starts out available.
            List<string> currentUser = (currentUserDictionaries ?? Enumerable.Empty<string>()).ToList();
            List<string> currentCompiled = (currentCompiledDictionaries ?? Enumerable.Empty<string>()).ToList();

            var viewModel = new DictionaryViewModel
            {
                CurrentUserDictionaries = new ObservableCollection<DictionaryFileViewModel>(currentUser.Select(n => userFiles.FirstOrDefault(f => f.Name == n)).Where(f => f != null)),
                AvailableUserDictionaries = new ObservableCollection<DictionaryFileViewModel>(userFiles.Where(f => !currentUser.Contains(f.Name))),
                CurrentCompiledDictionaries = new ObservableCollection<DictionaryFileViewModel>(currentCompiled.Select(n => compiledFiles.FirstOrDefault(f => f.Name == n)).Where(f => f != null)),
                AvailableCompiledDictionaries = new ObservableCollection<DictionaryFileViewModel>(compiledFiles.Where(f => !currentCompiled.Contains(f.Name)))
            };

            // Each command reads the selection when it runs, not when it is built, and moves that
            // dictionary between the lists.
            viewModel.AddCompliedDictionaryCommand = new ActionCommand(_ => MoveDictionary(viewModel.SelectedAvailableCompiledDictionary, viewModel.AvailableCompiledDictionaries, viewModel.CurrentCompiledDictionaries));
            viewModel.RemoveCompliedDictionaryCommand = new ActionCommand(_ => MoveDictionary(viewModel.SelectedCurrentCompiledDictionary, viewModel.CurrentCompiledDictionaries, viewModel.AvailableCompiledDictionaries));
            viewModel.AddUserDictionaryCommand = new ActionCommand(_ => MoveDictionary(viewModel.SelectedAvailableUserDictionary, viewModel.AvailableUserDictionaries, viewModel.CurrentUserDictionaries));
            viewModel.RemoveUserDictionaryCommand = new ActionCommand(_ => MoveDictionary(viewModel.SelectedCurrentUserDictionary, viewModel.CurrentUserDictionaries, viewModel.AvailableUserDictionaries));
            // Viewing prefers the selected in-use dictionary over the selected available one. The
            // task is discarded, which is why ViewUserDictionaryAsync catches its own errors and
            // reports them in this view model's status.
            viewModel.ViewUserDictionaryCommand = new ActionCommand(o => _ = ViewUserDictionaryAsync(viewModel,
                viewModel.SelectedCurrentUserDictionary ?? viewModel.SelectedAvailableUserDictionary, owner, cancellationToken));

            return viewModel;
        }

        /// <summary>
        /// Nothing happens when the selection is null or already gone from the source list.
        /// Otherwise the dictionary is appended at the end of the target, which makes it last in
        /// order.
        /// </summary>
        private static void MoveDictionary(DictionaryFileViewModel dictionary, ObservableCollection<DictionaryFileViewModel> from, ObservableCollection<DictionaryFileViewModel> to)
        {
            if (dictionary != null && from.Remove(dictionary))
            {
                to.Add(dictionary);
            }
        }

        /// <summary>
        /// A user dictionary's words in the word list: added, edited and removed there, and
        /// written back when the list is confirmed.
        /// </summary>
        private async Task ViewUserDictionaryAsync(DictionaryViewModel dictionaryViewModel, DictionaryFileViewModel dictionary, Window owner, CancellationToken cancellationToken)
        {
            // Without a selection there is nothing to open, and the status is left as it was.
            if (dictionary == null)
            {
                return;
            }

            try
            {
                List<string> words = await DictionarySubsystem.GetUserDictionaryWordsAsync(dictionary.FilePath, cancellationToken);
                var wordList = new WordListViewModel { Words = new ObservableCollection<string>(words) };
                // The owner is taken once, when the word list opens: the last visible owned
                // window, or else the dictionaries owner.
                Window wordListOwner = OwnedWindows.OfType<Window>().LastOrDefault(i => i.IsVisible) ?? owner;

                // The word is trimmed before use. A blank answer, or one already in the list after
                // trimming, is ignored. For example, "  foo " becomes "foo" and is skipped if
                // "foo" is present.
                wordList.AddWordCommand = new ActionCommand(async _ =>
                {
                    string word = await AskForWordAsync(new EditWordViewModel(), wordListOwner, cancellationToken);
                    if (!string.IsNullOrWhiteSpace(word) && !wordList.Words.Contains(word.Trim()))
                    {
                        wordList.Words.Add(word.Trim());
                        wordList.SelectedWord = word.Trim();
                    }
                });
                wordList.EditWordCommand = new ActionCommand(async _ =>
                {
                    string selected = wordList.SelectedWord;
                    if (selected == null)
                    {
                        return;
                    }

                    // The index is looked up after the dialog closes, and the new word replaces
                    // the old one at the same position. A blank answer, or a word no longer in the
                    // list, changes nothing.
                    string word = await AskForWordAsync(new EditWordViewModel { Word = selected }, wordListOwner, cancellationToken);
                    int index = wordList.Words.IndexOf(selected);
                    if (!string.IsNullOrWhiteSpace(word) && index >= 0)
                    {
                        wordList.Words[index] = word.Trim();
                        wordList.SelectedWord = word.Trim();
                    }
                });
                wordList.RemoveWordCommand = new ActionCommand(_ =>
                {
                    if (wordList.SelectedWord != null)
                    {
                        // Only the first occurrence of the selected word is removed.
                        wordList.Words.Remove(wordList.SelectedWord);
                    }
                });

                // The file is written only on confirmation, and then the whole list is written in
                // its current order. Edits made before a cancel are lost.
                if (await AskForDictionaryWordsAsync(wordList, wordListOwner, cancellationToken))
                {
                    await DictionarySubsystem.SaveUserDictionaryWordsAsync(dictionary.FilePath, wordList.Words, cancellationToken);
                    dictionaryViewModel.StatusMessage = "Dictionary Saved.";
                }
            }
            catch (OperationCanceledException)
            {
                dictionaryViewModel.StatusMessage = null;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Viewing the user dictionary failed: {0}", ex);
                dictionaryViewModel.StatusMessage = "Unable to Open Dictionary.";
            }
        }

        /// <summary>
        /// Removes every archived job ("Save" folder) of the session's user once they confirm.
        /// </summary>
        private void AskToManageDocumentSaveFolders()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "removSaveFoldersFunction");
            try
            {
                // Nothing is removed unless the user answers Yes. A No leaves the status line
                // unchanged.
                var result = MessageBox.Show("This option will remove all old \"Save\" folders under this username.\r\nBy default, InScribe removes old folders each time you log in,\r\nbut saves the last two weeks of transcription data.\r\n\r\nThis option will clear all old data. Do you want to continue?", "Continue", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    // All archived jobs of the current session's user are purged. The completed
                    // status is shown only after this call returns without throwing.
                    StorageSubsystem.PurgeArchivedJobs(SessionSubsystem.GetCurrentSession());
                    MessageBox.Show("Save folders removed.", "Folders Removed", MessageBoxButton.OK, MessageBoxImage.Asterisk);

                    this.SetOptionsStatus("Save Folders Removed.");
                }
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "removeSaveFoldersFunction was cancelled.");
                this.SetOptionsStatus(null);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in removSaveFoldersFunction: {0}", ex);
                this.SetOptionsStatus("Unable to remove Save Folders.");
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The personal files window: the backup sets, and backups and restores to and from them
        /// or a file the user picks.
        /// </summary>
        private async Task AskToBackupOrRestoreInScribeDataAsync(CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(AskToBackupOrRestoreInScribeDataAsync));
            var strings = LocalizationSubsystem.Current.MainWindow.CommandBindings;
            // As with the dictionaries, the in-progress status is set before the try and replaced
            // by completion, failure or cancellation.
            SetOptionsStatus(strings.PersonalFilesOperation);
            try
            {
                Window owner = (Window)GetOptionsWindow() ?? this;
                List<BackupSetViewModel> backupSets = (await BackupSubsystem.GetBackupSetsAsync(cancellationToken))
                    .Select(ViewModelFactory.CreateBackupSetViewModel).ToList();
                PersonalFilesViewModel viewModel = CreatePersonalFilesViewModel(backupSets, owner, cancellationToken);
                // The completed status follows once the window closes. Each step inside the window
                // reports its own outcome in the window's status.
                await AskForPersonalFilesAsync(viewModel, owner, cancellationToken);
                SetOptionsStatus(strings.PersonalFilesCompleted);
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "The personal files were cancelled.");
                SetOptionsStatus(null);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "The personal files failed: {0}", ex);
                SetOptionsStatus(strings.PersonalFilesFailed);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private PersonalFilesViewModel CreatePersonalFilesViewModel(List<BackupSetViewModel> backupSets, Window owner, CancellationToken cancellationToken)
        {
            // The first set starts selected, so a restore needs no click when there is only one
            // set. With no sets, the selection is null.
            var viewModel = new PersonalFilesViewModel
            {
                BackupSets = new ObservableCollection<BackupSetViewModel>(backupSets),
                SelectedBackupSet = backupSets.FirstOrDefault()
            };
            // A local function, evaluated on each call. Dialogs started inside the personal files
            // window sit over it while it is open, and over the given owner otherwise.
            Window dialogOwner() => OwnedWindows.OfType<PersonalFilesWindow>().FirstOrDefault() ?? owner;

            // A blank or cancelled name ends the step without a status. Otherwise the set is
            // created, the backup is written to its FilePath, and the list is reread so the new
            // set appears.
            viewModel.BackupToSetCommand = new ActionCommand(o => _ = RunPersonalFilesStepAsync(viewModel, "Backup Completed.", "Unable to Back Up.", async () =>
            {
                // A set is named, not placed: the default backup's file name, without its folder
                // and extension, which the set's folder gives.
                string defaultName = Path.GetFileNameWithoutExtension(BackupSubsystem.GetDefaultBackupName());
                string name = await AskForNameAsync(new SetNameViewModel { Name = defaultName }, dialogOwner(), cancellationToken);
                if (string.IsNullOrWhiteSpace(name))
                {
                    return false;
                }

                BackupSet backupSet = BackupSubsystem.CreateBackupSet(name);
                await BackupWithProgressAsync(backupSet.FilePath, dialogOwner(), cancellationToken);
                await RefreshBackupSetsAsync(viewModel, cancellationToken);
                return true;
            }));
            // Without a selected set, the step is not taken and the status stays as it was.
            viewModel.RestoreFromSetCommand = new ActionCommand(o => _ = RunPersonalFilesStepAsync(viewModel, "Restore Completed.", "Unable to Restore.", async () =>
            {
                if (viewModel.SelectedBackupSet == null)
                {
                    return false;
                }

                await RestorePersonalFilesAsync(viewModel.SelectedBackupSet.FilePath, dialogOwner(), cancellationToken);
                return true;
            }));
            viewModel.DeleteSetCommand = new ActionCommand(o => _ = RunPersonalFilesStepAsync(viewModel, "Backup Deleted.", "Unable to Delete Backup.", async () =>
            {
                BackupSetViewModel selected = viewModel.SelectedBackupSet;
                if (selected == null)
                {
                    return false;
                }

                // The subsystem is handed a new BackupSet built from the selected row's name and
                // path.
                await BackupSubsystem.DeleteBackupAsync(new BackupSet { Name = selected.Name, FilePath = selected.FilePath }, cancellationToken);
                await RefreshBackupSetsAsync(viewModel, cancellationToken);
                return true;
            }));
            viewModel.BackupToLocationCommand = new ActionCommand(o => _ = RunPersonalFilesStepAsync(viewModel, "Backup Completed.", "Unable to Back Up.", async () =>
            {
                var dialog = BackupSubsystem.CreateSaveBackupDialog();
                // ShowDialog returns a nullable bool, and anything but true, whether false or
                // null, counts as not chosen.
                if (dialog.ShowDialog(dialogOwner()) != true)
                {
                    return false;
                }

                await BackupWithProgressAsync(dialog.FileName, dialogOwner(), cancellationToken);
                return true;
            }));
            viewModel.RestoreFromLocationCommand = new ActionCommand(o => _ = RunPersonalFilesStepAsync(viewModel, "Restore Completed.", "Unable to Restore.", async () =>
            {
                var dialog = BackupSubsystem.CreateRestoreBackupDialog();
                if (dialog.ShowDialog(dialogOwner()) != true)
                {
                    return false;
                }

                await RestorePersonalFilesAsync(dialog.FileName, dialogOwner(), cancellationToken);
                return true;
            }));

            return viewModel;
        }

        /// <summary>
        /// The collection is replaced rather than changed in place, and the selection goes back to
        /// the first set. Whatever was selected before is lost.
        /// </summary>
        private async Task RefreshBackupSetsAsync(PersonalFilesViewModel viewModel, CancellationToken cancellationToken)
        {
            List<BackupSetViewModel> backupSets = (await BackupSubsystem.GetBackupSetsAsync(cancellationToken))
                .Select(ViewModelFactory.CreateBackupSetViewModel).ToList();
            viewModel.BackupSets = new ObservableCollection<BackupSetViewModel>(backupSets);
            viewModel.SelectedBackupSet = backupSets.FirstOrDefault();
        }

        /// <summary>
        /// Runs one of the personal files window's steps; the outcome is its status (none when the
        /// step was not taken), since the window's command does not wait for it.
        /// </summary>
        private async Task RunPersonalFilesStepAsync(PersonalFilesViewModel viewModel, string doneMessage, string failedMessage, Func<Task<bool>> step)
        {
            try
            {
                // A false result leaves the status as it was, so a step the user backed out of
                // says nothing.
                if (await step())
                {
                    viewModel.StatusMessage = doneMessage;
                }
            }
            catch (OperationCanceledException)
            {
                viewModel.StatusMessage = null;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "The personal files step failed: {0}", ex);
                viewModel.StatusMessage = failedMessage;
            }
        }

        /// <summary>
        /// Configures the foot pedal chosen in the options window; the toggle-for-play choice
        /// made there goes back into the window's settings.
        /// </summary>
        private async Task ConfigureSelectedFootPedalAsync()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(ConfigureSelectedFootPedalAsync));
            // The window is taken once, at the start, so it is the same window whose settings the
            // pedal result is written back into.
            OptionsWindow optionsWindow = GetOptionsWindow();
            OptionsViewModel viewModel = optionsWindow?.OptionsViewModel;
            try
            {
                // No options window, or no pedal chosen, ends here. With no window,
                // SetOptionsStatus drops the message.
                if (viewModel?.SelectedFootPedal == null)
                {
                    SetOptionsStatus("Foot Pedal Configuration Cancelled.");
                    return;
                }

                // This uses the session's cancellation token, not one tied to the options window.
                // The pedal's current toggle-for-play setting goes in, and the value chosen in the
                // dialog is stored back.
                var result = await ConfigureFootPedalAsync(viewModel.SelectedFootPedal, viewModel.User.UseToggleForFootPedalPlay,
                    optionsWindow, GetSessionCancellationToken());
                viewModel.User.UseToggleForFootPedalPlay = result.UseToggleForPlay;
                viewModel.StatusMessage = "Foot Pedal Configuration Complete.";
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "The foot pedal configuration was cancelled.");
                SetOptionsStatus(null);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "The foot pedal configuration failed: {0}", ex);
                SetOptionsStatus("Unable to configure Foot Pedal.");
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Opened from the options window and from the help menu; a failure is told in the options
        /// window's status line when it is open.
        /// </summary>
        private void OpenBenchmarkKBWebsite()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "openBenchmarkKBWebsiteFunction");

            // Any failure to open the site is traced and shown as status text rather than
            // rethrown.
            try
            {
                // The company user's settings name no Benchmark KB address, so the settings
                // subsystem's is opened.
                OpenWebsite(SettingsSubsystem.GetBenchMarkKBInformationAddress());
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "openBenchmarkKBWebsiteFunction was cancelled.");
                this.SetOptionsStatus(null);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in openBenchmarkKBWebsiteFunction: {0}", ex);
                this.SetOptionsStatus("Unable to open BenchMark KB Website.");
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The Benchmark KB user name and password typed in the options are tried at once; a
        /// password the directory refuses is cleared.
        /// </summary>
        private async Task CheckBenchmarkKBCredentialsAsync()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(CheckBenchmarkKBCredentialsAsync));
            OptionsViewModel viewModel = GetOptionsWindow()?.OptionsViewModel;
            try
            {
                // With no options window, there are no credentials to check and no status line, so
                // this returns quietly.
                if (viewModel == null)
                {
                    return;
                }

                // A successful check shows nothing. Only a refusal raises the message box and
                // clears the stored password.
                if (!await AreBenchmarkCredentialsValidAsync(viewModel.User.BenchmarkUserName, viewModel.User.BenchmarkPassword, GetSessionCancellationToken()))
                {
                    MessageBox.Show("BenchMark KB login Failed. Please verify your credentials.", "BenchMark KB Login Failed", MessageBoxButton.OK, MessageBoxImage.Information);
                    viewModel.User.BenchmarkPassword = null;
                }
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "The BenchMark KB credentials check was cancelled.");
                SetOptionsStatus(null);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "The BenchMark KB credentials check failed: {0}", ex);
                // An exception also clears the password, but only when the options window was open
                // at the start.
                if (viewModel != null)
                {
                    viewModel.User.BenchmarkPassword = null;
                    viewModel.StatusMessage = "Unable to verify BenchMark KB Credentials";
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Jobs recalled to the user come down with the next download: the recent jobs are
        /// forgotten first, so recalled ones are taken again.
        /// </summary>
        private async Task GetRecalledJobsAsync()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "getRecalledJobsFunction");

            try
            {
                Session session = SessionSubsystem.GetCurrentSession();
                // Without a session, this returns before any status is shown.
                if (session == null)
                {
                    return;
                }

                this.SetOptionsStatus("Recalling Jobs...");

                // Recent jobs are purged before the download starts.
                JobSubsystem.PurgeRecentJobs(null);

                // The downloads are awaited, so the status set just below tells of a finished
                // recall and a failed download reaches this catch.
                await DoDownloadsAsync(session, GetSessionCancellationToken());

                this.SetOptionsStatus("Recalled Jobs Finished.");
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "getRecallJobsFunction was cancelled.");
                this.SetOptionsStatus(null);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in getRecalledJobsFunction: {0}", ex);
                this.SetOptionsStatus("Unable to Get Recalled Jobs.");
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
