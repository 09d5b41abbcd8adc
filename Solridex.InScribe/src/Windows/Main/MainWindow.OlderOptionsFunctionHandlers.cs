/*
 * Handles four option commands on the main window: foot pedal setup, Benchmark KB credential
 * checks, dictionary selection and personal file backup sets. Each handler starts a trace activity
 * and then awaits a helper. It passes that helper the OptionsWindow this window owns, if one is
 * open, and the shared optionActionsCancellationToken. The result goes into the view model or the
 * editor, and the status bar shows the outcome. All four handlers use the same error pattern: a
 * cancellation clears the status, any other exception is traced and becomes a failure message, and
 * a finally block always closes the trace activity.
 */
namespace Solridex.InScribe.Windows.Main {
    using Solridex.BenchmarkKb;
    using Solridex.Core;
    using Solridex.Diagnostics.GoogleAnalytics;
    using Solridex.FootPedals;
    using Solridex.InScribe.Editor.Common;
    using Solridex.InScribe.Editor.CKEditor;
    using Solridex.InScribe.Logging;
    using Solridex.InScribe.ServiceProxy;
    using Solridex.InScribe.ShadowSync.Client;
    using Solridex.InScribe.Subsystems.AudioPlayer;
    using Solridex.InScribe.Subsystems.ConnectionSettings;
    using Solridex.InScribe.Subsystems.Database;
    using Solridex.InScribe.Subsystems.Database.Entities;
    using Solridex.InScribe.Subsystems.Dictionary.Entities;
    using Solridex.InScribe.Subsystems.FootPedal;
    using Solridex.InScribe.Subsystems.HotKeys;
    using Solridex.InScribe.Subsystems.Job;
    using Solridex.InScribe.Subsystems.Job.Entities;
    using Solridex.InScribe.Subsystems.Job.Exceptions;
    using Solridex.InScribe.Subsystems.Jump;
    using Solridex.InScribe.Subsystems.Operation;
    using Solridex.InScribe.Subsystems.Session;
    using Solridex.InScribe.Subsystems.Settings;
    using Solridex.InScribe.Subsystems.Transfer;
    using Solridex.InScribe.ViewModels;
    using Solridex.InScribe.Windows.CodingTools;
    using Solridex.InScribe.Windows.ConnectionSettings;
    using Solridex.InScribe.Windows.Controls;
    using Solridex.InScribe.Windows.Dictionary;
    using Solridex.InScribe.Windows.FootPedals;
    using Solridex.InScribe.Windows.Job;
    using Solridex.InScribe.Windows.Jump;
    using Solridex.InScribe.Windows.Operation;
    using Solridex.InScribe.Windows.Options;
    using Solridex.InScribe.Windows.PersonalFiles;
    using Solridex.InScribe.Windows.Session;
    using Solridex.InScribe.Windows.Settings;
    using Solridex.InScribe.Windows.Transfer;
    using IFX.KB.Services.Contracts;
    using Microsoft.Win32;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net.Http;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Controls.Ribbon;
    using System.Windows.Forms;
    using System.Windows.Threading;
    using Clipboard = System.Windows.Clipboard;
    using DataFormats = System.Windows.DataFormats;
    using IDataObject = System.Windows.IDataObject;
    using File = System.IO.File;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow :
                System.Windows.Controls.Ribbon.RibbonWindow,
                IAudioPlayerSubsystemSink,
                IConnectionSettingsSubsystemSink,
                IEditorSink,
                IFootPedalSubsystemSink,
                IHotKeySubsystemSink,
                IJobSubsystemSink,
                IJumpSubsystemSink,
                IOperationSubsystemSink,
                ISessionSubsystemSink,
                ISettingsSubsystemSink,
                ITransferSubsystemSink {

        #region Nested Types

        /// <summary>
        /// Groups the values for a content change: the old and new content format URIs, whether the
        /// format should be updated, and the document template with its apply options.
        /// </summary>
        private interface IContentChangeInformation {
            #region Public Properties

            System.Uri OldContentFormat { get; set; }

            System.Uri NewContentFormat { get; set; }

            bool ShouldUpdateContentFormat { get; set; }

            ClientUserDocumentTemplate DocumentTemplate { get; set; }

            TemplateApplyOptions TemplateApplyOptions { get; set; }

            #endregion
        }

        #endregion
        /// <summary>
        /// Foot pedal configuration button handler
        /// </summary>
        private async void configureFootPedalFunction(object sender, RoutedEventArgs e) {
            // This Start event is paired with the Stop event in the finally block, so every exit
            // path closes the trace activity, including the cancelled and failed ones.
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "configureFootPedalFunction");
            try {
                var selectedFootPedal = this.viewModel.SelectedFootPedal;
                // With no pedal selected, nothing is configured and the status reports a
                // cancellation, although no dialog was shown.
                if (selectedFootPedal != null) {
                   
                    // FirstOrDefault yields null when no OptionsWindow is open, so configWnd may
                    // be null when it is passed on.
                    var configWnd = this.OwnedWindows.OfType<OptionsWindow>().FirstOrDefault();

                    // The current toggle preference goes in as the starting value. The
                    // UseToggleForPlay returned by the helper then overwrites it, so if the helper
                    // throws, the stored preference is left unchanged.
                    var result = await this.ConfigureFootPedalAsync(
                        selectedFootPedal,
                        this.viewModel.User.UseToggleForFootPedalPlay, configWnd, this.optionActionsCancellationToken);
                    this.viewModel.User.UseToggleForFootPedalPlay = result.UseToggleForPlay;
                    this.viewModel.StatusMessage = "Foot Pedal Configuration Complete.";
                } else {
                    this.viewModel.StatusMessage = "Foot Pedal Configuration Cancelled.";
                }
            } catch (OperationCanceledException) {
                // Cancellation arrives through optionActionsCancellationToken. The status is
                // cleared instead of reporting an error, and the foot pedal preference stays as it
                // was.
                this.traceSource.TraceEvent(
                    TraceEventType.Warning, 0,
                    "configureFootPedalFunction was cancelled.");
                this.viewModel.StatusMessage = null;
            } catch (Exception ex) {
                this.traceSource.TraceEvent(
                    TraceEventType.Error, 0,
                    "Exception in configureFootPedalFunction: {0}", ex);
                // Only a generic message reaches the user; the exception details go to the trace
                // source alone.
                this.viewModel.StatusMessage = "Unable to configure Foot Pedal.";
            } finally {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Event handler to update the status of the Benchmark KB Credentials.
        /// </summary>
        private async void benchmarkKBCredentialsUpdatedFunction(object sender, RoutedEventArgs e) {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "benchmarkKBCredentialsUpdatedFunction");
            try {
                // The stored user name and password are checked with the shared token. A true
                // result changes nothing and sets no status message.
                var output = await this.AreBenchmarkCredentialsValidAsync(this.viewModel.User.BenchmarkUserName, this.viewModel.User.BenchmarkPassword, this.optionActionsCancellationToken);
               if (!output) {
                    System.Windows.MessageBox.Show("BenchMark KB login Failed. Please verify your credentials.","BenchMark KB Login Failed", MessageBoxButton.OK, MessageBoxImage.Information);
                    // After a rejected login, the password is removed from the user view model and
                    // the user name is kept.
                    this.viewModel.User.BenchmarkPassword = null;
                }
            } catch (OperationCanceledException) {
                this.traceSource.TraceEvent(
                    TraceEventType.Warning, 0,
                    "benchmarkKBCredentialsUpdatedFunction was cancelled.");
                // A cancelled check keeps the entered password, unlike the rejected and failed
                // paths, which both clear it.
                this.viewModel.StatusMessage = null;
            } catch (Exception ex) {
                this.traceSource.TraceEvent(
                    TraceEventType.Error, 0,
                    "Exception in benchmarkKBCredentialsUpdatedFunction: {0}", ex);
                // Any error during the check also clears the password, just as a rejected login
                // does, and then reports that verification failed.
                this.viewModel.User.BenchmarkPassword = null;
                this.viewModel.StatusMessage = "Unable to verify BenchMark KB Credentials";
            } finally {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Unlike the two handlers above, this one returns a Task instead of being async void, so a
        /// caller can await it. Its catch blocks handle every exception raised inside the try.
        /// </summary>
        private async Task customDictaionariesFunction(object sender, RoutedEventArgs e) {
            // The status is set before the try, so it shows while the dialog is open. It is later
            // replaced by the completed message, the failed message or null.
            this.viewModel.StatusMessage = this.LocalizationSubsystem.Current.MainWindow.CommandBindings.DictionariesOperation;
            this.traceSource.TraceEvent(
                TraceEventType.Start, 0,
                "customDictaionariesFunction");
            try {
                var configWnd = this.OwnedWindows.OfType<OptionsWindow>().FirstOrDefault();

                // This settings object is read here and then modified in place. Its paths and any
                // other values pass unchanged into SetDictionarySettings.
                var oldSettings = this.editorControl.GetDictionarySettings();

                var userDictionaries = oldSettings.CurrentUserDictionaries;
                var compiledDictionaries = oldSettings.CurrentCompiledDictionaries;

                // Both available lists are read from the paths in the current settings, one after
                // the other. ToList materializes each result once before it is passed to the view
                // model.
                var availableUserDictionaries
                    = (await this.DictionarySubsystem
                        .GetUserDictionaryFilesAsync(oldSettings.UserDictionaryPath, this.optionActionsCancellationToken))
                        .ToList();
                var availableCompiledDictionaries
                    = (await this.DictionarySubsystem
                        .GetCompiledDictionaryFilesAsync(oldSettings.CompiledDictionaryPath, this.optionActionsCancellationToken))
                        .ToList();
                var vm
                    = this.CreateDictionaryViewModel(
                        userDictionaries,
                        compiledDictionaries,
                        availableUserDictionaries,
                        availableCompiledDictionaries,
                        configWnd,
                        this.optionActionsCancellationToken);

                // The selections are written back only when the dialog helper returns true. On
                // false the editor settings are untouched, but the status still shows completed.
                if (await this.AskForDictionariesAsync(vm, configWnd, this.optionActionsCancellationToken)) {
                    // Only the names of the chosen entries are stored. For example, selecting user
                    // dictionaries named A and B makes the list ["A", "B"] and replaces the
                    // previous selection entirely.
                    oldSettings.CurrentUserDictionaries
                        = vm.CurrentUserDictionaries.Select(i => i.Name).ToList();
                    oldSettings.CurrentCompiledDictionaries
                        = vm.CurrentCompiledDictionaries.Select(i => i.Name).ToList();
                    // The editor is updated once, after both lists have been replaced, so it never
                    // receives a half-updated selection.
                    this.editorControl.SetDictionarySettings(oldSettings);
                }
                this.viewModel.StatusMessage = this.LocalizationSubsystem.Current.MainWindow.CommandBindings.DictionariesCompleted;
            } catch (OperationCanceledException) {
                // As in the other handlers, a cancelled dialog or lookup clears the status, and
                // the editor settings keep their previous values.
                this.traceSource.TraceEvent(
                    TraceEventType.Warning, 0,
                    "customDictionariesFunction was cancelled.");
                this.viewModel.StatusMessage = null;
            } catch (Exception ex) {
                this.traceSource.TraceEvent(
                    TraceEventType.Error, 0,
                    "Exception in customDictaionariesFunction: {0}", ex);
                this.viewModel.StatusMessage = this.LocalizationSubsystem.Current.MainWindow.CommandBindings.DictionariesFailed;
            } finally {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private async Task personalFilesFunction(object sender, RoutedEventArgs e) {
            this.viewModel.StatusMessage = this.LocalizationSubsystem.Current.MainWindow.CommandBindings.PersonalFilesOperation;
            this.traceSource.TraceEvent(
                TraceEventType.Start, 0,
                "personalFilesFunction");
            try {
                var configWnd = this.OwnedWindows.OfType<OptionsWindow>().FirstOrDefault();

                // Select is deferred, so each backup set becomes a view model only when ToList
                // runs below. Three backup sets, for example, give a list of three view models.
                var backupsets = (await this.BackupSubsystem.GetBackupSetsAsync(this.optionActionsCancellationToken))
                                 .Select(i => ViewModelFactory.CreateBackupSetViewModel(i));

                var vm = this.CreatePersonalFilesViewModel(backupsets.ToList(), configWnd, this.optionActionsCancellationToken);
                // The dialog's outcome is not inspected here, so the status shows completed
                // whenever no exception occurs.
                await this.AskForPersonalFilesAsync(vm, configWnd, this.optionActionsCancellationToken);

                this.viewModel.StatusMessage = this.LocalizationSubsystem.Current.MainWindow.CommandBindings.PersonalFilesCompleted;
            } catch (OperationCanceledException) {
                this.traceSource.TraceEvent(
                    TraceEventType.Warning, 0,
                    "personalFilesFunction was cancelled.");
                this.viewModel.StatusMessage = null;
            } catch (Exception ex) {
                this.traceSource.TraceEvent(
                    TraceEventType.Error, 0,
                    "Exception in personalFilesFunction: {0}", ex);
                // Every failure other than cancellation ends with the localized failed message,
                // and the details are kept only in the trace.
                this.viewModel.StatusMessage = this.LocalizationSubsystem.Current.MainWindow.CommandBindings.PersonalFilesFailed;
            } finally {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
