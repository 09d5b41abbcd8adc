/*
 * Handles the main window's autosave timer, the associate picker dialog, the shortcut key list
 * window, editor dictionary settings and session activation. Background work such as the autosave
 * tick and job selection runs inside an Operation that is started, given a status and completed
 * even when the work fails. The shortcutKeyListWindow field is shared: ShowShortcutKeyListAsync
 * sets and clears it, UpdateShortcutKeyListWindow pushes new keys into it, and the Print command
 * reads it when it runs. ActivateSessionTimersAsync loads the company and user settings a session
 * needs and then resets every timer, including the autosave timer through ResetSaveJobTimer.
 */
using Solridex.DataFlow;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Editor.Common.Spellchecking;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Subsystems.Analytics;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.ValueConverters;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Associates;
using Solridex.InScribe.Windows.Shortcuts;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Ribbon;

namespace Solridex.InScribe.Windows.Main {
  public partial class MainWindow : RibbonWindow,
                            Subsystems.AudioPlayer.IAudioPlayerSubsystemSink,
                            Subsystems.ConnectionSettings.IConnectionSettingsSubsystemSink,
                            IEditorSink,
                            Subsystems.FootPedal.IFootPedalSubsystemSink,
                            Subsystems.HotKeys.IHotKeySubsystemSink,
                            Subsystems.Job.IJobSubsystemSink,
                            Subsystems.Jump.IJumpSubsystemSink,
                            Subsystems.Operation.IOperationSubsystemSink,
                            Subsystems.Session.ISessionSubsystemSink,
                            Subsystems.Settings.ISettingsSubsystemSink,
                            Subsystems.Transfer.ITransferSubsystemSink {

    /// <summary>
    /// Stops the timer first and restarts it only when autosave is on and the duration is non-zero,
    /// so turning autosave off or clearing the duration leaves the timer stopped. For example,
    /// AutoSaveJob true with AutoSaveJobDuration null counts as zero, so the timer stays stopped. A
    /// true setting with a five-minute duration restarts the timer on a fresh five-minute interval.
    /// </summary>
    private void ResetSaveJobTimer(Subsystems.Settings.Entities.User user) {
      traceSource.TraceEvent(TraceEventType.Start, 0, nameof(ResetSaveJobTimer));
      try {
        saveJobTimer.Stop();

        if ((user.AutoSaveJob ?? false) && (user.AutoSaveJobDuration ?? TimeSpan.Zero) != TimeSpan.Zero) {
          saveJobTimer.Interval = user.AutoSaveJobDuration ?? TimeSpan.Zero;
          saveJobTimer.Start();
        }
      } finally {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    /// <summary>
    /// Autosave the Job onto disk at regular intervals, provided:
    /// * There is a Session and a Job.
    /// * The Job is not done.
    /// * There are no other Operations in progress.
    /// The Job is not unloaded or changed in any way; this is more of a backup.
    /// </summary>
    private async void saveJobTimer_Tick(object sender, EventArgs e) {
      traceSource.TraceEvent(TraceEventType.Start, 0, nameof(saveJobTimer_Tick));
      try {
        // When another operation is running, this tick is dropped rather than deferred. The next
        // tick tries again.
        if (OperationSubsystem.IsBusy) { return; }

        CancellationToken cancellationToken = GetJobCancellationToken();

        Solridex.InScribe.Subsystems.Operation.Operation operation = new Solridex.InScribe.Subsystems.Operation.Operation {
          Description = "Auto saving..."
        };

        // If the operation cannot start, the method returns without saving and without calling
        // CompleteOperationAsync, since nothing was started.
        try {
          await OperationSubsystem.StartOperationAsync(operation, cancellationToken);
        } catch (Exception) {
          traceSource.TraceEvent(TraceEventType.Warning, 0, "Autosave operation could not start");
          return;
        }

        try {
          // The session and job are read only after the operation has started. An exception while
          // reading them or saving goes to the catch below, which turns it into a status message,
          // so completion still runs.
          Subsystems.Session.Session currentSession = SessionSubsystem.GetCurrentSession();
          Subsystems.Job.Job currentJob = JobSubsystem.GetCurrentJob();

          // A missing session or job, or a job that is done, skips the save. The operation then
          // completes with no status update.
          if (currentSession != null && currentJob != null && !currentJob.IsDone) {
            await SaveJobToDiskAsync(currentJob);

            OperationSubsystem.UpdateOperationStatus(operation, "Autosaved.");
          }
        } catch {
          OperationSubsystem.UpdateOperationStatus(operation, "Unable to autosave job.");
        }

        try {
          // Completion runs whether the save succeeded, failed or was skipped, so the operation
          // never stays open.
          await OperationSubsystem.CompleteOperationAsync(operation);
        } catch (Exception ex) {
          traceSource.TraceEvent(TraceEventType.Warning, 0, "Autosave operation could not be completed: {0}", ex);
        }
      } catch (Exception ex) {
        // This handler is async void, so an exception escaping it would be raised on the UI
        // synchronization context. This catch logs any such exception instead.
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", nameof(saveJobTimer_Tick), ex);
      } finally {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    /// <summary>
    /// Chooses the benchmark or the client result list, then decides whether the dialog is needed
    /// at all. With an empty or null list it returns null unless showEmptyAssociates is set. With
    /// exactly one result and showSingleAssociates false it returns that result with no dialog and
    /// no settings save. Otherwise it shows the modal search window and saves its window state. It
    /// then returns the selection from the list in use.
    /// </summary>
    public async Task<AssociateViewModel> AskForAssociateAsync(AssociateSearchViewModel associateSearchViewModel, bool showSingleAssociates, bool showEmptyAssociates, Window owner, CancellationToken cancellationToken) {
      traceSource.TraceEvent(TraceEventType.Start, 0, nameof(AskForAssociateAsync));
      try {
        ObservableCollection<AssociateViewModel> associateSearchResults;

        if (associateSearchViewModel.UseBenchmarkSearchResult) {
          associateSearchResults = associateSearchViewModel.BenchmarkSearchResults;
        } else {
          associateSearchResults = associateSearchViewModel.PagedClientSearchResults;
        }

        // With an empty list and showEmptyAssociates true, the code falls through and opens the
        // dialog with nothing to choose from.
        if (associateSearchResults == null || associateSearchResults.Count == 0) {
          if (!showEmptyAssociates) {
            return null;
          }
        } else if (associateSearchResults.Count == 1 && !showSingleAssociates) {
          return associateSearchResults.FirstOrDefault();
        }

        AssociateSearchWindow associateSearchWindow = new AssociateSearchWindow {
          AssociateSearchViewModel  = associateSearchViewModel,
          Owner                     = owner,
          WindowStartupLocation     = WindowStartupLocation.CenterOwner,
          Language                  = Language
        };

        Subsystems.Settings.Entities.User settings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();

        // Restores the window's saved state before it is shown, from settings that are filled with
        // defaults where unset.
        associateSearchWindow.SetWindowState(settings.AssociateSearchSettings);

        await associateSearchWindow.ShowDialogAsync(associateSearchViewModel, cancellationToken);

        // A new settings object is filled from the closed window and saved, so the next search
        // window opens the way this one was left.
        Subsystems.Settings.Entities.AssociateSearchSettings associateSearchSettings = new Subsystems.Settings.Entities.AssociateSearchSettings();
        associateSearchWindow.UpdateWindowState(associateSearchSettings);

        SettingsSubsystem.Update(associateSearchSettings);
        await SettingsSubsystem.SaveAsync();

        // UseBenchmarkSearchResult is read again after the dialog. The returned selection
        // therefore follows the list the view model uses when the dialog closes.
        if (associateSearchViewModel.UseBenchmarkSearchResult) {
          AnalyticsSubsystem.TrackFeatureUse(FeatureEventKeys.BenchmarkKBApplyAssociate);

          return associateSearchViewModel.SelectedBenchmarkSearchResult;
        }

        return associateSearchViewModel.SelectedClientSearchResult;
      } finally {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }


    /// <summary>
    /// Walks the window's logical tree rather than the view model, so the report matches what is on
    /// screen. Only visible, expanded groups are included, and within them only visible shortcuts.
    /// Collapsed groups are left out entirely.
    /// </summary>
    private List<Subsystems.Reporting.Entities.ShortcutGroupEntity> CreateShortcutReportEntities(ShortcutKeyListWindow shortcutWindow) {
      KeyGestureToStringConverter converter = new KeyGestureToStringConverter();
      List<Subsystems.Reporting.Entities.ShortcutGroupEntity> result = new List<Subsystems.Reporting.Entities.ShortcutGroupEntity>();
      foreach (var group in shortcutWindow.GetLogicalChildrenOfType<Controls.Shortcuts.ShortcutExpanderControl>().Where(i => i.Visibility == Visibility.Visible && i.IsExpanded)) {
        var entity = new Subsystems.Reporting.Entities.ShortcutGroupEntity {
          Display = group.Header?.ToString(),
          Shortcuts = new List<Subsystems.Reporting.Entities.ShortcutEntity>()
        };
        // Each group is added before its shortcuts are filled in, so a visible expanded group
        // whose shortcuts are all hidden still appears with an empty list.
        result.Add(entity);
        foreach (var item in group.GetLogicalChildrenOfType<Controls.Shortcuts.ShortcutControl>().Where(i => i.Visibility == Visibility.Visible)) {
          entity.Shortcuts.Add(new Subsystems.Reporting.Entities.ShortcutEntity {
            Display = item.DisplayText,
            Key = converter.Convert(item.Key, null, null, CultureInfo.CurrentCulture)?.ToString(),
            IsSelected = item.IsSelected ?? false
          });
        }
      }

      return result;
    }

    /// <summary>
    /// Prints the shortcuts as the list window shows them, under the window's title.
    /// </summary>
    private void PrintShortcutKeyList(ShortcutKeyListWindow shortcutWindow, ShortcutKeyListViewModel shortcutKeyListViewModel) {
      traceSource.TraceEvent(TraceEventType.Start, 0, nameof(PrintShortcutKeyList));
      try {
        ReportingSubsystem.PrintReport(new Subsystems.Reporting.FlowDocumentReports.ShortcutReport(CreateShortcutReportEntities(shortcutWindow), shortcutWindow.Title));
      } finally {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    private ShortcutKeyListViewModel CreateShortcutKeyListViewModel(Subsystems.Settings.Entities.User userSettings, ShortcutKeysViewModel shortcutKeys) {
      // The filter starts out null, so the list opens unfiltered.
      ShortcutKeyListViewModel viewModel = new ShortcutKeyListViewModel {
        ShortcutKeys = shortcutKeys,
        ShortcutSettings = ViewModelFactory.CreateShortcutSettingsViewModel(userSettings.ShortcutSettings),
        Filter = null
      };

      var builder = new Source<ShortcutKeyListViewModel>();
      // The settings flow feeds the settings view model to each command below whenever
      // ShortcutSettings is not null.
      var shortcutSettingsFlow = builder.PropertyNotNull(nameof(ShortcutKeyListViewModel.ShortcutSettings), vm => vm.ShortcutSettings);

      // Guard Conditions
      var fontSizeIsNullOrNotMax = shortcutSettingsFlow.FilterProperty(nameof(ShortcutSettingsViewModel.FontSize), vm => vm.FontSize, i => i is double j && (j < Windows.Shortcuts.ShortcutFactory.MAX_FONT_SIZE));
      // This predicate holds only when FontSize is a double strictly above MIN_FONT_SIZE. At the
      // minimum, the guard on DecreaseTextSize fails.
      var fontSizeIsNullOrNotMin = shortcutSettingsFlow.FilterProperty(nameof(ShortcutSettingsViewModel.FontSize), vm => vm.FontSize, i => i is double j && (j > Windows.Shortcuts.ShortcutFactory.MIN_FONT_SIZE));

      viewModel.CollapseAll = CommandFactory.Create(builder, shortcutSettingsFlow, (vmShortcuts, vmSettings) => {
        SetAllShortcutGroupsExpanded(vmShortcuts, vmSettings, false);
      });
      viewModel.ExpandAll = CommandFactory.Create(builder, shortcutSettingsFlow, (vmShortcuts, vmSettings) => {
        SetAllShortcutGroupsExpanded(vmShortcuts, vmSettings, true);
      });
      // Print reads the shortcutKeyListWindow field when the command runs, not when the view model
      // is built. It therefore prints the window that is open at that moment.
      viewModel.Print = CommandFactory.Create(builder, vmShortcuts => {
        PrintShortcutKeyList(shortcutKeyListWindow, vmShortcuts);
      });

      viewModel.ResetFavorites = CommandFactory.Create(builder, shortcutSettingsFlow, (vmShortcuts, vmSettings) => {
        ResetShortcutFavorites(vmShortcuts, vmSettings);
      });
      // The size commands take a third input from their font-size guard flow, passed to the
      // handler as textSize.
      viewModel.DecreaseTextSize = CommandFactory.Create(builder, shortcutSettingsFlow, fontSizeIsNullOrNotMin, (vmShortcuts, vmSettings, textSize) => {
        DecreaseShortcutTextSize(vmShortcuts, vmSettings, textSize);
      });
      viewModel.IncreaseTextSize = CommandFactory.Create(builder, shortcutSettingsFlow, fontSizeIsNullOrNotMax, (vmShortcuts, vmSettings, textSize) => {
        IncreaseShortcutTextSize(vmShortcuts, vmSettings, textSize);
      });
      viewModel.ResetTextSize = CommandFactory.Create(builder, shortcutSettingsFlow, (vmShortcuts, vmSettings) => {
        ResetShortcutTextSize(vmShortcuts, vmSettings);
      });
      viewModel.ClearFilter = CommandFactory.Create(builder, vmShortcuts => {
        ClearShortcutFilter(vmShortcuts);
      });

      // Fill is called after every command has been created from the builder. It is given the view
      // model that the flows are declared over.
      builder.Fill(viewModel);

      return viewModel;
    }

    /// <summary>
    /// When no shortcut window is open this does nothing. Otherwise it replaces the keys on the
    /// open window's view model so the window shows the new set.
    /// </summary>
    private void UpdateShortcutKeyListWindow(ShortcutKeysViewModel shortcutKeysViewModel) {
      traceSource.TraceEvent(TraceEventType.Start, 0, nameof(UpdateShortcutKeyListWindow));
      try {
        if (shortcutKeyListWindow != null) {
          shortcutKeyListWindow.ShortcutKeyListViewModel.ShortcutKeys = shortcutKeysViewModel;
        }
      } finally {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    private async Task ShowShortcutKeyListAsync(ShortcutKeyListViewModel shortcutKeyListViewModel, CancellationToken cancellationToken) {
      traceSource.TraceEvent(TraceEventType.Start, 0, nameof(ShowShortcutKeyListAsync));
      try {
        // Only one shortcut window exists at a time. A second call swaps in the new view model,
        // restores the existing window if it is minimized, and returns at once. Closing the window
        // and saving its settings stay with the call that opened it.
        if (shortcutKeyListWindow != null) {
          shortcutKeyListWindow.ShortcutKeyListViewModel = shortcutKeyListViewModel;
          shortcutKeyListWindow.WindowState = WindowState.Normal;
          shortcutKeyListWindow.Show();
          return;
        }

        ShortcutKeyListWindow window = new ShortcutKeyListWindow {
          ShortcutKeyListViewModel = shortcutKeyListViewModel,
          Owner = this,
          WindowStartupLocation = WindowStartupLocation.CenterOwner,
          Language = Language
        };
        // The field is set before Show so that UpdateShortcutKeyListWindow and the Print command
        // can reach the window while it is open.
        shortcutKeyListWindow = window;

        try {
          window.Show();

          try {
            // The finally closes the window even when the wait is cancelled or throws. In that
            // case the exception skips the settings save below.
            await window.WhenDataContextIsDoneAsync(cancellationToken);
          } finally {
            window.Close();
          }

          Subsystems.Settings.Entities.User user = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
          // Shortcut settings are saved only after a normal finish. They come from the view model
          // this call was given.
          user.ShortcutSettings = ModelFactory.CreateShortcutSettingsEntity(shortcutKeyListViewModel.ShortcutSettings);
          SettingsSubsystem.UpdateInScribeUserSettings(user);

          await SettingsSubsystem.SaveAsync();
        } finally {
          // The field is cleared on every path, so the next call creates a fresh window.
          shortcutKeyListWindow = null;
        }
      } finally {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    /// <summary>
    /// Reads the editor's dictionary settings and first copies the installed dictionary files into
    /// the configured directories. It then keeps only the configured dictionary names whose files
    /// exist there. For example, with compiled ["a"] and user ["b"] where only b exists, the result
    /// is compiled [] and user ["b"]. The settings are then written back to the editor.
    /// </summary>
    private async Task UpdateEditorDictionarySettingsAsync(CancellationToken cancellationToken) {
      traceSource.TraceEvent(TraceEventType.Start, 0, nameof(UpdateEditorDictionarySettingsAsync));
      try {
        // Currently configured settings
        DictionarySettings dictionarySettings = editorControl.GetDictionarySettings();

        string userDictionaryDirectory = dictionarySettings.UserDictionaryPath;
        string compiledDictionaryDirectory = dictionarySettings.CompiledDictionaryPath;

        List<string> currentUserDictionaries = dictionarySettings.CurrentUserDictionaries;
        List<string> currentCompiledDictionaries = dictionarySettings.CurrentCompiledDictionaries;

        // The default lists are fetched before any copying. They are used only if both filtered
        // lists come out empty.
        IEnumerable<string> defaultUserDictionaries = DictionarySubsystem.GetDefaultUserDictionaries();
        IEnumerable<string> defaultCompiledDictionaries = DictionarySubsystem.GetDefaultCompiledDictionaries();

        // Copy installed dictionaries
        await DictionarySubsystem.CopyInstalledCompiledDictionaryFilesAsync(compiledDictionaryDirectory, cancellationToken);
        // Both copies finish before the File.Exists checks below, so freshly copied files pass
        // them.
        await DictionarySubsystem.CopyInstalledUserDictionaryFilesAsync(userDictionaryDirectory, cancellationToken);

        // Verify current dictionaries exist
        List<string> compiledDictionaries = new List<string>();
        List<string> userDictionaries = new List<string>();

        foreach (string compiledDictionary in currentCompiledDictionaries) {
          string path = Path.Combine(compiledDictionaryDirectory, compiledDictionary);

          if (File.Exists(path)) {
            compiledDictionaries.Add(compiledDictionary);
          } else {
            traceSource.TraceEvent(TraceEventType.Information, 0, "Dictionary not found: {0}", path);
          }
        }

        foreach (string userDictionary in currentUserDictionaries) {
          string path = Path.Combine(userDictionaryDirectory, userDictionary);

          if (File.Exists(path)) {
            userDictionaries.Add(userDictionary);
          } else {
            traceSource.TraceEvent(TraceEventType.Information, 0, "Dictionary not found: {0}", path);
          }
        }

        // If none - the dictionaries were probably added in a new folder
        // so set them to the default
        if (compiledDictionaries.Count == 0 && userDictionaries.Count == 0) {
          // The fallback runs only when both lists are empty. If one list still has an entry, the
          // other stays empty. Default names are checked for existence too, so both lists can
          // still end up empty.
          foreach (string compiledDictionary in defaultCompiledDictionaries) {
            string path = Path.Combine(compiledDictionaryDirectory, compiledDictionary);

            if (File.Exists(path)) {
              compiledDictionaries.Add(compiledDictionary);
            } else {
              traceSource.TraceEvent(TraceEventType.Information, 0, "Dictionary not found: {0}", path);
            }
          }

          foreach (string userDictionary in defaultUserDictionaries) {
            string path = Path.Combine(userDictionaryDirectory, userDictionary);

            if (File.Exists(path)) {
              userDictionaries.Add(userDictionary);
            } else {
              traceSource.TraceEvent(TraceEventType.Information, 0, "Dictionary not found: {0}", path);
            }
          }
        }

        // Update configuration
        dictionarySettings.UserDictionaryPath = userDictionaryDirectory;
        // The directory paths are written back unchanged. Only the two name lists differ from what
        // was read.
        dictionarySettings.CompiledDictionaryPath = compiledDictionaryDirectory;
        dictionarySettings.CurrentUserDictionaries = userDictionaries;
        dictionarySettings.CurrentCompiledDictionaries = compiledDictionaries;

        editorControl.SetDictionarySettings(dictionarySettings);
      } finally {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    /// <summary>
    /// Gathers the company user, that user's company settings and the InScribe user settings for
    /// the session. If any of them is missing it logs and returns without resetting any timer.
    /// Otherwise it refreshes the pool count when allowed, resets all the session timers from those
    /// settings, and runs the remove-jobs and feedback-count work once right away instead of
    /// waiting for their first interval.
    /// </summary>
    private async Task ActivateSessionTimersAsync(Subsystems.Session.Session session, CancellationToken cancellationToken) {
      traceSource.TraceEvent(TraceEventType.Start, 0, nameof(ActivateSessionTimersAsync));
      try {
        Uri identity = session.Identity;

        if (!DatabaseSubsystem.TryGetCompanyUser(identity, out CompanyUser companyUserEntity)) {
          traceSource.TraceEvent(TraceEventType.Information, 0, "Activate Session Timer Failed company user is null");
          return;
        }

        CompanyUserSettings companyUserSettingsEntity = await CachingSubsystem.GetCompanyUserSettingsAsync(companyUserEntity, cancellationToken);
        if (companyUserSettingsEntity == null) {
          traceSource.TraceEvent(TraceEventType.Information, 0, "Activate Session Timer Failed company user settings is null");
          return;
        }
        Subsystems.Settings.Entities.User userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
        if (userSettings == null) {
          traceSource.TraceEvent(TraceEventType.Information, 0, "Activate Session Timer Failed user settings is null");
          return;
        }

        // The comparison with true means a null CanViewPool counts as not allowed.
        if (companyUserSettingsEntity.CanViewPool == true) {
          var proxy = GetProxy();
          await RefreshTranscriptionistPoolCountAsync(proxy, session);
        }

        // The autosave and download timers use the user settings, the pool timer uses the company
        // settings, and the other three take no settings.
        ResetSaveJobTimer(userSettings);
        ResetDownloadJobsTimer(userSettings, companyUserSettingsEntity);
        ResetFeedbackCountTimer();
        ResetRemoveJobsTimer();
        ResetRecentJobTimer();
        ResetPoolTimer(companyUserSettingsEntity);

        // These two ticks are awaited in order after every timer is reset.
        await RemoveJobsTimerTickAsync();
        await FeedbackCountTimerTickAsync();
      } finally {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    /// <summary>
    /// Wraps job selection in an operation. In training mode it prefers the first training lesson;
    /// otherwise, or when no lesson is returned, it takes the first loaded job. It activates the
    /// chosen job, or reports that the session started with no job. The operation is completed
    /// whatever happens.
    /// </summary>
    private async Task ActivateJobForSessionAsync(Subsystems.Session.Session session, CancellationToken cancellationToken) {
      traceSource.TraceEvent(TraceEventType.Start, 0, nameof(ActivateJobForSessionAsync));
      try {
        Subsystems.Operation.Operation selectJobOperation = new Subsystems.Operation.Operation {
          Description = "Selecting Job..."
        };

        try {
          await OperationSubsystem.StartOperationAsync(selectJobOperation, cancellationToken);
        } catch (Exception ex) {
          traceSource.TraceEvent(TraceEventType.Warning, 0, "Complete Session Failed to start the operation: {0}", ex);
          // If the operation cannot start, no job is selected or activated.
          return;
        }

        traceSource.TraceEvent(TraceEventType.Start, 0, "ActivateJob");
        try {
          Subsystems.Job.Job firstJob = null;

          if (session.IsTrainingMode) {
            List<Subsystems.Job.Job> trainingJobs = await SelectTrainingLessonsAsync(cancellationToken);
            // The null-conditional makes a null lesson list compare as false, so it falls through
            // to the loaded jobs.
            if (trainingJobs?.Count > 0) {
              firstJob = trainingJobs.FirstOrDefault();
            }
          }

          // Loaded jobs are fetched on every path, including when a training lesson was already
          // chosen.
          Subsystems.Job.Job[] loadedJobs = JobSubsystem.GetLoadedJobs();

          if (firstJob == null) {
            firstJob = loadedJobs.FirstOrDefault();
          }

          if (firstJob != null) {
            await JobSubsystem.ActivateJobAsync(firstJob, cancellationToken);

            OperationSubsystem.UpdateOperationStatus(selectJobOperation, "Job Selected.");
          } else {
            OperationSubsystem.UpdateOperationStatus(selectJobOperation, "Session Started.");
          }
        } catch (OperationCanceledException) {
          // On cancellation the status is left as it was. Only other exceptions set the failure
          // status.
          traceSource.TraceEvent(TraceEventType.Warning, 0, "Job Activation Cancelled.");
        } catch (Exception ex) {
          traceSource.TraceEvent(TraceEventType.Warning, 0, "Job Activation Exception: {0}", ex);

          OperationSubsystem.UpdateOperationStatus(selectJobOperation, "Job Selection Failed.");
        } finally {
          traceSource.TraceEvent(TraceEventType.Stop, 0, "ActivateJob");
        }

        try {
          // Completion runs after success, cancellation or failure alike, so the selection
          // operation is always closed.
          await OperationSubsystem.CompleteOperationAsync(selectJobOperation);
        } catch (Exception ex) {
          traceSource.TraceEvent(TraceEventType.Warning, 0, "Complete session failed to complete the operation: {0}", ex);
        }
      } finally {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }
  }
}
