/*
 * Builds and shows the options dialog, and cancels in-flight work when the job or its patient
 * changes. The click handler opens a user session, reads the company password complexity settings,
 * builds the options view model and attaches commands to it: custom dictionaries, personal files,
 * audio player selection and type change, foot pedal setup, and the favorite-topics refresh. Each
 * command lambda captures that session and the view model, then logs Start/Stop trace events
 * around its work. The dictionary and foot pedal commands read their token from
 * operationCancellationTokenSource, the same source the two change handlers cancel. The session is
 * disposed only after the modal dialog returns, so the commands run inside its lifetime.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Ribbon;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Editor.Common.Spellchecking;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Dictionary.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Dictionary;
using Solridex.InScribe.Windows.Options;
using Solridex.WpfPatterns;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The main window provides the context for running a transcription job.
    /// </summary>
    public partial class MainWindow : RibbonWindow, IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink, IEditorSink, IFootPedalSubsystemSink, IHotKeySubsystemSink, IJobSubsystemSink, IJumpSubsystemSink, IOperationSubsystemSink, ISessionSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink
    {
        #region Methods
        #region Event Handlers
        #region FileModule
        // doViewPriorTranscription, the request to view the prior transcriptions, was moved out
        // of here into MainWindow.PriorTranscriptions.cs as ShowPriorTranscriptionsForJobAsync,
        // which MainWindow.Handlers.TemplatesDocumentTypeAndPriors calls.

        #region jobChanged

        void jobChanged(object sender, PropertyChangedEventArgs args)
        {
            // Any operation holding a token from the shared source sees the cancellation, such as
            // a dictionary load or pedal configuration started from the options dialog; when
            // operationCancellationToken is null nothing is cancelled.
            if (operationCancellationToken != null)
            {
                operationCancellationTokenSource.Cancel();
            }
        }
        #endregion

        #region jobPatientChanged

        /// <summary>
        /// Same as jobChanged, but raised for patient property changes on the job, so switching
        /// patients also stops work tied to the shared token source.
        /// </summary>
        void jobPatientChanged(object sender, PropertyChangedEventArgs args)
        {
            if (operationCancellationToken != null)
            {
                operationCancellationTokenSource.Cancel();
            }
        }
        #endregion
        #endregion

        #region toolsModule
        #region optionsButton_Click

        /// <summary>
        /// Shows the options window together with the functions it offers.
        /// </summary>
        void OldoToolsOptionsButton_Click(object sender, RoutedEventArgs e)
        {
            var optionActionsCancellationToken = this.operationCancellationTokenSource.Token;

            // Every command lambda below captures this session; they are usable only while the
            // modal OptionsWindow is open, because the using block disposes the session once
            // ShowDialog returns.
            using (var session = User.Session)
            {
                // The value comes back through DoReadCompanySetting and is cast with as, so it is
                // null if the clone is not a CompanyPasswordComplexitySettings.
                var companyPasswordSettingsEntity = session.DoReadCompanySetting(company =>
                {
                    return company.PasswordComplexitySettings.Clone() as CompanyPasswordComplexitySettings;
                });

                // The view model is created first, and each block below assigns one command to it
                // before the window is shown, so all commands exist when the dialog binds.
                var viewModel = ViewModelFactory.CreateOptionsViewModel(User);

                viewModel.ModifyAccountInfoCommand = new RelayCommand(async i => await DoModifyAccountInfoAsync());

                // The password change, the two resets, the removal of the save folders, the
                // Benchmark KB website and the job recall were moved out of here into
                // MainWindow.OptionsActions.cs, which the build uses.

                Func<Task> customDictaionariesFunction = async () =>
                {
                    traceSource.TraceEvent(TraceEventType.Start, 0, "dictionariesFunction");

                    try
                    {
                        // These empty lists are handed both to the DictionaryViewModel and to the
                        // wrapper below, so both work on the same list instances.
                        List<string> editorSpellWords = new List<string>();
                        List<string> editorSpellSymSpellWords = new List<string>();
                        List<DictionaryFile> dictionaryFiles = new List<DictionaryFile>();
                        var dictionarySettings = new DictionarySettings(LocalizationSubsystem);

                        var dictionaryViewModel = new DictionaryViewModel { Words = editorSpellWords, SymSpellDictionaries = editorSpellSymSpellWords };
                        // The language is resolved before the wrapper is built because the wrapper
                        // takes the language text as input.
                        var languageText = await dictionarySettings.getUsersLanguage(dictionaryViewModel);

                        dictionaryViewModel.Language = languageText;

                        // The token is taken from the shared source when the command runs, so a
                        // job or patient change can end a load in progress, which is logged as a
                        // warning below.
                        var cancellationToken = operationCancellationTokenSource.Token;

                        DictionaryViewModelAsyncWrapper viewModelPropertiesAsync =
                            new DictionaryViewModelAsyncWrapper(session, languageText, editorSpellWords, editorSpellSymSpellWords, dictionaryViewModel, dictionaryFiles, cancellationToken);
                        // Result blocks the UI thread until the load finishes; a failure inside
                        // CreateAsync arrives wrapped in an AggregateException, so it reaches the
                        // general catch, not the OperationCanceledException one.
                        var resultViewModel = viewModelPropertiesAsync.CreateAsync().Result;

                        DictionaryWindow dictionaryWindow = new DictionaryWindow
                        {
                            ViewModel = resultViewModel,
                            Owner = this
                        };

                        // Word is seeded from the current Filter so the dialog opens showing the
                        // active search term.
                        dictionaryWindow.Word = resultViewModel.Filter;

                        // Each OK (true) applies the requested deletes and adds, then opens a
                        // fresh DictionaryWindow, because a closed WPF window cannot be shown
                        // again; Cancel or close (false or null) ends the loop.
                        var result = dictionaryWindow.ShowDialog();
                        while (result == true)
                        {
                            // ShouldDeleteWords is a nullable bool; only an explicit true runs the
                            // deletion, while null or false skips it.
                            if (dictionaryWindow.ViewModel.ShouldDeleteWords.HasValue)
                            {
                                if (true == dictionaryWindow.ViewModel.ShouldDeleteWords)
                                {
                                    if (dictionaryWindow.ViewModel.Words.Count > 0)
                                    {
                                        // RemoveAll drops every entry equal to any selected word,
                                        // duplicates included; for example list [a, b, a] with
                                        // selection [a] becomes [b]. The same rule applies to the
                                        // three lists that follow.
                                        resultViewModel.Words.RemoveAll(currentViewModelWord => dictionaryWindow.ViewModel.Words.Where(dictionaryWord => dictionaryWord == currentViewModelWord).Any());
                                    }

                                    if (dictionaryWindow.ViewModel.SymSpellWords.Count > 0)
                                    {
                                        resultViewModel.SymSpellWords.RemoveAll(currentViewModelWord => dictionaryWindow.ViewModel.SymSpellWords.Where(dictionaryWord => dictionaryWord == currentViewModelWord).Any());
                                    }

                                    if (dictionaryWindow.ViewModel.PhraseWords.Count > 0)
                                    {
                                        resultViewModel.PhraseWords.RemoveAll(currentViewModelWord => dictionaryWindow.ViewModel.PhraseWords.Where(dictionaryWord => dictionaryWord == currentViewModelWord).Any());
                                    }

                                    if (dictionaryWindow.ViewModel.GeneralWords.Count > 0)
                                    {
                                        resultViewModel.GeneralWords.RemoveAll(currentViewModelWord => dictionaryWindow.ViewModel.GeneralWords.Where(dictionaryWord => dictionaryWord == currentViewModelWord).Any());
                                    }

                                    // The trimmed lists are written to file first, then the
                                    // deletion is sent to the server using the current Filter, the
                                    // remaining Words and the Language.
                                    dictionarySettings.SaveWordsToFile(resultViewModel);
                                    dictionarySettings.DeleteWordsInServer(resultViewModel.Filter, resultViewModel.Words, resultViewModel.Language, resultViewModel);
                                }
                            }

                            if (dictionaryWindow.ViewModel.ShouldAddWords.HasValue)
                            {
                                if (true == dictionaryWindow.ViewModel.ShouldAddWords)
                                {
                                    // The new entries go into the view-model lists before AddWords
                                    // and SaveWordsToFile run, so both see the added values.
                                    resultViewModel.Words.Add(dictionaryWindow.ViewModel.AddWords);
                                    resultViewModel.SymSpellWords.Add(dictionaryWindow.ViewModel.AddSymSpellWords);

                                    resultViewModel.PhraseWords.Add(dictionaryWindow.ViewModel.AddPhrases);
                                    resultViewModel.GeneralWords.Add(dictionaryWindow.ViewModel.AddShortcuts);

                                    var words = dictionarySettings.AddWords(
                                        resultViewModel, 
                                        dictionaryWindow.ViewModel.AddWords, 
                                        dictionaryWindow.ViewModel.AddSymSpellWords, 
                                        dictionaryWindow.ViewModel.AddPhrases, 
                                        dictionaryWindow.ViewModel.AddShortcuts);
                                    
                                    // Only a non-null regular word creates a Dictionary file
                                    // version, saves it, and sends the returned uri to the server.
                                    if (null != dictionaryWindow.ViewModel.AddWords)
                                    {
                                        var version = dictionarySettings.CreateFile(resultViewModel, session.UserName, session.CompanyCode, FileTypes.Dictionary);

                                        var uri = dictionarySettings.SaveWordsToFile(resultViewModel);
                                        dictionarySettings.SendUriToServer(resultViewModel, uri, FileTypes.Dictionary);
                                    }

                                    // A SymSpell word follows the same steps with
                                    // FileTypes.K10_Dictionary and the SaveWordsToFile(…, false,
                                    // true) overload, so it gets its own file and upload.
                                    if (null != dictionaryWindow.ViewModel.AddSymSpellWords)
                                    {
                                        var symspellversion = dictionarySettings.CreateFile(resultViewModel, session.UserName, session.CompanyCode, FileTypes.K10_Dictionary);

                                        var uri = dictionarySettings.SaveWordsToFile(resultViewModel, false, true);
                                        dictionarySettings.SendUriToServer(resultViewModel, uri, FileTypes.K10_Dictionary);
                                    }
                                }
                            }

                            // When the user changed the filter, the wrapper is updated and
                            // reloaded so the next window lists words matching the new filter;
                            // otherwise the next window reuses the current view model as it
                            // stands.
                            if (dictionaryWindow.ViewModel.Filter != resultViewModel.Filter)
                            {
                                resultViewModel.Filter = dictionaryWindow.ViewModel.Filter;
                                viewModelPropertiesAsync.Update(resultViewModel);
                                var dictionaryResult = viewModelPropertiesAsync.CreateAsync().Result;

                                dictionaryWindow = new DictionaryWindow
                                {
                                    ViewModel = dictionaryResult,
                                    Owner = this
                                };
                            }
                            else
                            {
                                dictionaryWindow = new DictionaryWindow
                                {
                                    ViewModel = dictionaryWindow.ViewModel,
                                    Owner = this
                                };
                            }

                            // On the unchanged-filter path resultViewModel.Filter already equals
                            // the dialog's filter, so in both branches the reopened window shows
                            // the filter that is now active.
                            dictionaryWindow.Word = resultViewModel.Filter;
                            result = dictionaryWindow.ShowDialog();
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        // Neither catch rethrows, so the Task the command starts always completes;
                        // cancellation is logged as a warning and any other failure as an error.
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "customDictionariesFunction was cancelled.");
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Error, 0, "Custom Dictionaries Failed: {0}", ex);
                    }
                    finally
                    {
                        traceSource.TraceEvent(TraceEventType.Stop, 0);
                    }
                };
                // RelayCommand discards the returned Task, which is why all error handling lives
                // inside the lambda.
                viewModel.CustomDictionariesCommand = new RelayCommand(i => customDictaionariesFunction());

                Func<Task> personalFilesFunction = async () =>
                {
                    traceSource.TraceEvent(TraceEventType.Start, 0, "personalFilesFunction");

                    try
                    {
                        // This command uses CancellationToken.None, so job or patient changes do
                        // not cancel it, unlike the dictionary and foot pedal commands.
                        var cancellationToken = CancellationToken.None;

                        // A null StoragePagePath throws ArgumentNullException and a relative or
                        // malformed path throws UriFormatException; both are logged by the general
                        // catch.
                        var storagePageUri = new Uri(viewModel.StoragePagePath);

                        // storagePageUri is passed in two argument positions, together with the
                        // session, the display name of the current session, and the personal file
                        // and patient account settings.
                        StorageFileViewModelAsyncWrapper viewModelPropertiesAsync =
                            new StorageFileViewModelAsyncWrapper(session, viewModel.CurrentSession.DisplayName, storagePageUri, viewModel.PersonalFiles, viewModel.PatientAccountSettings, storagePageUri, cancellationToken);
                        // As in the dictionary command, Result blocks the UI thread until the
                        // wrapper finishes loading, and any failure surfaces as an
                        // AggregateException.
                        var resultViewModel = viewModelPropertiesAsync.CreateAsync().Result;

                        var resultModel = ModelFactory.CreateStorageFiles(resultViewModel);
                    }
                    catch (OperationCanceledException)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "personalFilesFunction was cancelled.");
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Error, 0, "Personal Files Failed: {0}", ex);
                    }
                    finally
                    {
                        traceSource.TraceEvent(TraceEventType.Stop, 0);
                    }
                };
                viewModel.PersonalFilesCommand = new RelayCommand(i => personalFilesFunction());

                Action selectAudioPlayerFunction = () =>
                {
                    traceSource.TraceEvent(TraceEventType.Start, 0, "selectAudioPlayerFunction");
                    try
                    {
                        // Only a path to an existing file is accepted; a null path or a missing
                        // file switches the player type back to InScribe, and the status reads
                        // "Audio Player Updated." in either case.
                        var path = SelectAudioPlayerPath();
                        if (path != null && File.Exists(path))
                        {
                            viewModel.User.PlaybackSettings.AudioPlayerPath = path;
                        }
                        else
                        {
                            viewModel.User.PlaybackSettings.AudioPlayerType = AudioPlayerTypes.InScribe;
                        }
                        viewModel.StatusMessage = "Audio Player Updated.";
                    }
                    catch (OperationCanceledException)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "selectAudioPlayerFunction was cancelled.");
                        // Cancellation clears the status line instead of leaving a stale message
                        // shown.
                        viewModel.StatusMessage = null;
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in selectAudioPlayerFunction: {0}", ex);
                        viewModel.StatusMessage = "Unable to Select Audio Player.";
                    }
                    finally
                    {
                        traceSource.TraceEvent(TraceEventType.Stop, 0);
                    }
                };
                viewModel.SelectAudioPlayerCommand = new RelayCommand(i => selectAudioPlayerFunction());

                Action audioPlayerTypeChangedFunction = () =>
                {
                    traceSource.TraceEvent(TraceEventType.Start, 0, "audioPlayerTypeChangedFunction");
                    try
                    {
                        // Only the Other type needs an external path. The picker opens only when
                        // the stored path is null or its file is missing. For example, if the type
                        // is Other, the stored file was deleted and the user closes the picker
                        // with null, the type falls back to InScribe.
                        var audioPlayerType = viewModel.User.PlaybackSettings.AudioPlayerType;
                        if (audioPlayerType == AudioPlayerTypes.Other)
                        {
                            var audioPlayerPath = viewModel.User.PlaybackSettings.AudioPlayerPath;
                            if (audioPlayerPath == null || !File.Exists(audioPlayerPath))
                            {
                                var path = SelectAudioPlayerPath();
                                if (path != null && File.Exists(path))
                                {
                                    viewModel.User.PlaybackSettings.AudioPlayerPath = path;
                                }
                                else
                                {
                                    viewModel.User.PlaybackSettings.AudioPlayerType = AudioPlayerTypes.InScribe;
                                }
                            }
                        }
                        // Reached after any outcome above, including the fallback to InScribe, so
                        // the status does not say which player ended up selected.
                        viewModel.StatusMessage = "Audio Player Updated.";
                    }
                    catch (OperationCanceledException)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "audioPlayerTypeChangedFunction was cancelled.");
                        viewModel.StatusMessage = null;
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in audioPlayerTypeChangedFunction: {0}", ex);
                        viewModel.StatusMessage = "Unable to update Audio Player Type.";
                    }
                    finally
                    {
                        traceSource.TraceEvent(TraceEventType.Stop, 0);
                    }
                };
                viewModel.AudioPlayerTypeChangedCommand = new RelayCommand(i => audioPlayerTypeChangedFunction());

                // This is an async lambda assigned to Action, so the command cannot await it;
                // every exception after the first await has to be caught here, since none can
                // reach the caller.
                Action configureFootPedalFunction = async () =>
                {
                    traceSource.TraceEvent(TraceEventType.Start, 0, "configureFootPedalFunction");

                    try
                    {
                        var cancellationToken = operationCancellationTokenSource.Token;
                        // The shared token lets a job or patient change abort pedal configuration
                        // while it is waiting on the user.
                        var pedalState = await User.FootPedalSubsystem.AskUserToConfigurePedalAsync(User, cancellationToken);

                        // Any result other than Error, including non-error outcomes of any kind,
                        // is reported with the active message.
                        if (pedalState != ConfigureFootPedalResults.Error)
                        {
                            viewModel.StatusMessage = LocalizationSubsystem.Current.OptionsWindow.ConfigurePedalFunctionStatusMessageActive;
                        }
                        else
                        {
                            viewModel.StatusMessage = LocalizationSubsystem.Current.OptionsWindow.ConfigurePedalFunctionStatusMessageFailed;
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        // Unlike the audio player handlers, cancellation here leaves the existing
                        // status message in place.
                        traceSource.TraceEvent(TraceEventType.Warning, 0, $"{nameof(configureFootPedalFunction)} was cancelled.");
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Error, 0, "Configure Foot Pedal Failed: {0}", ex);
                    }
                    finally
                    {
                        traceSource.TraceEvent(TraceEventType.Stop, 0);
                    }
                };
                viewModel.ConfigureFootPedalCommand = new RelayCommand(i => configureFootPedalFunction());

                Action benchmarkKBCredentialsUpdatedFunction = () =>
                {
                    traceSource.TraceEvent(TraceEventType.Start, 0, "benchmarkKBCredentialsUpdatedFunction");

                    try
                    {
                        // The favorite topics are reloaded so they reflect the credentials just
                        // changed in the dialog; the success message is set only if the refresh
                        // returns without throwing.
                        SettingsSubsystem.RefreshFavoriteTopics();

                        viewModel.StatusMessage = LocalizationSubsystem.Current.OptionsWindow.BenchmarkKBCredentialsUpdatedFunctionSuccessStatusMessage;
                    }
                    catch (OperationCanceledException)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "benchmarkKBCredentialsUpdatedFunction was cancelled.");
                        viewModel.StatusMessage = null;
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in benchmarkKBCredentialsUpdatedFunction: {0}", ex);
                        viewModel.StatusMessage = LocalizationSubsystem.Current.OptionsWindow.OpenBenchmarkKBWebsiteFunctionFailedStatusMessage;
                    }
                    finally
                    {
                        traceSource.TraceEvent(TraceEventType.Stop, 0);
                    }
                };
                viewModel.BenchmarkKBCredentialsUpdatedCommand = new RelayCommand(i => benchmarkKBCredentialsUpdatedFunction());

                // The window receives the view model with every command attached; ShowDialog
                // blocks until it closes, after which the using block disposes the session.
                var options = new OptionsWindow
                {
                    ViewModel = viewModel,
                    Owner = this
                };
                options.ShowDialog();
            }
        }

        #endregion
        #endregion
        #endregion
        #endregion
    }
}
