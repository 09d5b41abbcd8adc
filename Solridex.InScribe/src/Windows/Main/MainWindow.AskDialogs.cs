/*
 * Shows the main window's modal dialogs and turns each user's answer into a return value for the
 * caller. Most methods follow one shape. They build a window bound to the given view model, set
 * its owner, start position and Language, and await ShowDialogAsync with the caller's token. Then
 * they read a result property off that same view model, so the view model is the only channel back
 * from the dialog. Each call is bracketed by Start and Stop trace events in try/finally. Foot
 * pedal dialogs are registered with FootPedalSubsystem only while shown, and three change dialogs
 * instead wait for a property change on their view model and close the window themselves.
 */
using Solridex.Audio;
using Solridex.Core;
using Solridex.FootPedals;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Subsystems;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.ArtifactTypeChange;
using Solridex.InScribe.Windows.MTCounts;
using Solridex.InScribe.Windows.NewTranscription;
using Solridex.InScribe.Windows.Options;
using Solridex.InScribe.Windows.PersonalFiles;
using Solridex.InScribe.Windows.Support;
using Solridex.InScribe.Windows.Versions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Solridex.InScribe.Windows.About;
using Solridex.InScribe.Windows.FootPedals;
using Solridex.InScribe.Windows.ModifyAccount;
using Solridex.InScribe.Windows.TemplateChange;
using System.Windows.Controls.Ribbon;
using System.Diagnostics;
using Solridex.InScribe.Windows.Dictionary;
using Solridex.InScribe.Windows.IncompleteTranscription;
using Solridex.InScribe.Windows.CompleteTranscription;
using Solridex.InScribe.Windows.CopyTranscription;
using Solridex.InScribe.Windows.SplitTranscription;
using Solridex.InScribe.Windows.Progress;
using Solridex.InScribe.Windows.WorkflowOverride;
using Solridex.InScribe.Windows.Training;
using Solridex.InScribe.Windows.Tickets;
using Solridex.Model.HeaderConfiguration;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.Windows.AppendTranscription;
using Solridex.InScribe.Windows.TranscriptionFormatChange;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow : RibbonWindow, IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink, IEditorSink, IFootPedalSubsystemSink, IHotKeySubsystemSink, IJobSubsystemSink, IJumpSubsystemSink, IOperationSubsystemSink, ISessionSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink
    {
        /// <summary>
        /// Shows the incomplete-transcription dialog owned by the main window and centered on
        /// screen, and returns the action read from the view model's Result after the dialog task
        /// completes; the nullable return type lets that be null when Result carries no action.
        /// </summary>
        public async Task<IncompleteTranscriptionAction?> AskForIncompleteTranscriptionActionAsync(IncompleteTranscriptionViewModel incompleteTranscriptionViewModel, CancellationToken cancellationToken)
        {
            // The Start event is written before the try, so the Stop event in the finally pairs
            // with it on every exit path, including a dialog that throws or is cancelled.
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForIncompleteTranscriptionActionAsync");
            try
            {
                // Owner = this ties the dialog to the main window, and copying the main window's
                // Language gives the dialog the same XmlLanguage for culture-sensitive formatting
                // in its bindings.
                var window = new IncompleteTranscriptionWindow
                {
                    Owner = this,
                    IncompleteTranscriptionViewModel = incompleteTranscriptionViewModel,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Language = Language
                };
                // The same view model is bound to the window and passed to ShowDialogAsync;
                // nothing is read back from it until this await completes.
                await window.ShowDialogAsync(incompleteTranscriptionViewModel, cancellationToken);
                return incompleteTranscriptionViewModel.Result;
            }
            finally
            {
                // Runs whether ShowDialogAsync returns, throws or is cancelled, keeping Start and
                // Stop trace events balanced.
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }


        /// <summary>
        /// Same pattern as the incomplete-transcription dialog: the copy action comes from the view
        /// model's Result once the dialog task completes, and may be null.
        /// </summary>
        public async Task<CopyTranscriptionAction?> AskForCopyTranscriptionActionAsync(CopyTranscriptionViewModel copyTranscriptionViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForCopyTranscriptionActionAsync");
            try
            {
                var window = new CopyTranscriptionWindow
                {
                    CopyTranscriptionViewModel = copyTranscriptionViewModel,
                    Owner = this,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Language = Language
                };
                await window.ShowDialogAsync(copyTranscriptionViewModel, cancellationToken);
                return copyTranscriptionViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }


        /// <summary>
        /// Returns whether the split should go ahead, taken from the dialog's view model once the
        /// dialog task completes.
        /// </summary>
        public async Task<bool> AskForSplitTranscriptionActionAsync(SplitTranscriptionViewModel splitTranscriptionViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForSplitTranscriptionActionAsync");
            try
            {
                var window = new SplitTranscriptionWindow
                {
                    SplitTranscriptionViewModel = splitTranscriptionViewModel,
                    Owner = this,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Language = Language
                };
                await window.ShowDialogAsync(splitTranscriptionViewModel, cancellationToken);
                // ShouldContinue is nullable, and GetValueOrDefault maps an unset value to false,
                // so a dialog that ends without a choice reads as "do not continue".
                return splitTranscriptionViewModel.ShouldContinue.GetValueOrDefault();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Asks for a name in a dialog owned by the caller-supplied window rather than the main
        /// window, so it can be stacked over another dialog; CenterOwner centers it over that
        /// owner. The result is the view model's Name as it stands after the dialog task completes.
        /// </summary>
        private async Task<string> AskForNameAsync(SetNameViewModel setNameViewModel, Window owner, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForNameAsync");
            try
            {
                // SetNameWindow is the only window here built with a constructor argument; it is
                // handed BackupSubsystem.
                var window = new SetNameWindow(BackupSubsystem)
                {
                    SetNameViewModel = setNameViewModel,
                    Owner = owner,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                };
                await window.ShowDialogAsync(setNameViewModel, cancellationToken);
                return setNameViewModel.Name;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Shows the personal files dialog over the given owner and returns nothing, so any outcome
        /// is carried only by the view model the caller already holds.
        /// </summary>
        private async Task AskForPersonalFilesAsync(PersonalFilesViewModel personalFilesViewModel, Window owner, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForPersonalFilesAsync");
            try
            {
                var window = new PersonalFilesWindow
                {
                    PersonalFilesViewModel = personalFilesViewModel,
                    Owner = owner,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                };
                await window.ShowDialogAsync(personalFilesViewModel, cancellationToken);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Shows the edit-word dialog over the given owner and returns the view model's Word as it
        /// stands once the dialog task completes.
        /// </summary>
        private async Task<string> AskForWordAsync(EditWordViewModel editWordViewModel, Window owner, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForWordAsync");
            try
            {
                var window = new EditWordWindow
                {
                    EditWordViewModel = editWordViewModel,
                    Owner = owner,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                };
                await window.ShowDialogAsync(editWordViewModel, cancellationToken);
                return editWordViewModel.Word;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Shows the word list dialog over the given owner and returns the view model's Result flag
        /// after the dialog task completes.
        /// </summary>
        private async Task<bool> AskForDictionaryWordsAsync(WordListViewModel wordListViewModel, Window owner, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForDictionaryWordsAsync");
            try
            {
                var window = new WordListWindow
                {
                    WordListViewModel = wordListViewModel,
                    Owner = owner,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                };
                await window.ShowDialogAsync(wordListViewModel, cancellationToken);
                return wordListViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Shows the dictionary dialog over the given owner and returns the view model's Result
        /// flag; the trace event name is written as it stands in the code.
        /// </summary>
        private async Task<bool> AskForDictionariesAsync(DictionaryViewModel dictionaryViewModel, Window owner, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForDictaionariesAsync");
            try
            {
                var window = new DictionaryWindow
                {
                    DictionaryViewModel = dictionaryViewModel,
                    Owner = owner,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                };
                await window.ShowDialogAsync(dictionaryViewModel, cancellationToken);
                return dictionaryViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Shows the account modification dialog over the given owner; it returns nothing, so edits
        /// are visible to the caller only through the view model.
        /// </summary>
        private async Task AskForMTInfoAsync(ModifyAccountViewModel modifyAccountViewModel, Window owner, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForMTInfoAsync");
            try
            {
                var window = new ModifyAccountWindow
                {
                    ModifyAccountViewModel = modifyAccountViewModel,
                    Owner = owner,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                };
                await window.ShowDialogAsync(modifyAccountViewModel, cancellationToken);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Shows the options dialog over the main window and returns ShouldUpdateOptions, which
        /// tells the caller whether the edited options should be applied.
        /// </summary>
        public async Task<bool> AskForOptionsAsync(OptionsViewModel optionsViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForOptionsAsync");
            try
            {
                var window = new OptionsWindow { WindowStartupLocation = WindowStartupLocation.CenterScreen, Owner = this, OptionsViewModel = optionsViewModel, Language = Language };
                // Registers the options window as a FootPedalSubsystem listener for the dialog's
                // lifetime only; it is added before the dialog starts so it is registered from the
                // moment it is shown.
                FootPedalSubsystem.AddListener(window);
                try
                {
                    await window.ShowDialogAsync(optionsViewModel, cancellationToken);
                }
                finally
                {
                    // Removing in a finally unregisters the window even when the dialog throws or
                    // is cancelled, so the subsystem is not left holding a closed window.
                    FootPedalSubsystem.RemoveListener(window);
                }
                return optionsViewModel.ShouldUpdateOptions;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Shows the new-transcription dialog centered on screen; it is the only dialog here given
        /// LocalizationSubsystem, and it returns the view model's Result.
        /// </summary>
        public async Task<bool> AskForNewTranscriptionAsync(NewTranscriptionViewModel newTranscriptionViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForNewTranscriptionAsync");
            try
            {
                // Create window
                var window = new NewTranscriptionWindow
                {
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Owner = this,
                    ViewModel = newTranscriptionViewModel,
                    LocalizationSubsystem = LocalizationSubsystem,
                    Language = Language
                };

                await window.ShowDialogAsync(newTranscriptionViewModel, cancellationToken);
                return newTranscriptionViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        
        /// <summary>
        /// Shows the append dialog and returns the view model's TranscriptionID; the nullable int
        /// lets the dialog report that no transcription was chosen.
        /// </summary>
        public async Task<int?> AskForAppendTranscriptionAsync(AppendTranscriptionViewModel appendTranscriptionViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForAppendTranscriptionAsync");
            try
            {
                var window = new AppendTranscriptionWindow
                             {
                                 Owner = this, 
                                 AppendTranscriptionViewModel = appendTranscriptionViewModel,
                                 WindowStartupLocation = WindowStartupLocation.CenterScreen,
                                 Language = Language
                             };
                await window.ShowDialogAsync(appendTranscriptionViewModel, cancellationToken);
                return appendTranscriptionViewModel.TranscriptionID;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Shows the character count dialog over the main window; nothing is returned, and the
        /// counts live in the shared MTCountsViewModel.
        /// </summary>
        public async Task AskForMTCharacterCountAsync(MTCountsViewModel mtCountsViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForMTCharacterCountAsync");
            try
            {

                // Open window
                var window = new MTCharacterCountWindow { MTCountsViewModel = mtCountsViewModel, Owner = this, WindowStartupLocation = WindowStartupLocation.CenterScreen, Language = Language };
                await window.ShowDialogAsync(mtCountsViewModel, cancellationToken);
                
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Shows the line count dialog; it takes the same MTCountsViewModel type as the character
        /// count dialog, and only the window class differs.
        /// </summary>
        public async Task AskForMTLineCountAsync(MTCountsViewModel mtCountsViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForMTLineCountAsync");
            try
            {
                // Open window
                var window = new MTLineCountWindow { MTCountsViewModel = mtCountsViewModel, Owner = this, WindowStartupLocation = WindowStartupLocation.CenterScreen, Language = Language };
                await window.ShowDialogAsync(mtCountsViewModel, cancellationToken);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }


        /// <summary>
        /// Unlike the awaited dialogs, this starts the format change window and then waits on the
        /// view model rather than on the dialog task. It returns the chosen ShouldContinue value,
        /// or false when none was set.
        /// </summary>
        private async Task<bool> AskForTranscriptionFormatChangeAsync(TranscriptionFormatChangeViewModel transcriptionFormatChangeViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForTranscriptionFormatChangeAsync");

            try
            {
                // Create window
                var window = new TranscriptionFormatChangeWindow
                {
                    Owner = this,
                    TranscriptionFormatChangeViewModel = transcriptionFormatChangeViewModel,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                };

                // The task from ShowDialogAsync is not awaited, so control goes straight on to the
                // wait loop below, and that loop decides when this method returns.
                window.ShowDialogAsync();

                // The try makes this method close the window once the loop ends, whether by an
                // answer, by cancellation or by an exception from the wait, since nothing else
                // here awaits or closes it.
                try
                {
                    // When notified ShouldContinue is update, stop unblock
                    while (!transcriptionFormatChangeViewModel.ShouldContinue.HasValue && !cancellationToken.IsCancellationRequested)
                    {
                        // Each wake-up re-tests the loop condition, so a ShouldContinue
                        // notification that still leaves it without a value keeps waiting; the
                        // token is handed to the wait as well as checked in the condition.
                        await transcriptionFormatChangeViewModel.PropertyChangedAsync("ShouldContinue", cancellationToken);
                    }
                }
                finally
                {
                    // Close window
                    window.Close();
                }
                // When the user answered, that answer is returned; if the loop ended on
                // cancellation with no value, GetValueOrDefault yields false.
                return transcriptionFormatChangeViewModel.ShouldContinue.GetValueOrDefault();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Uses the same start-then-wait shape as the format change dialog, with
        /// TemplateChangeAction.None standing for "not yet decided" while the loop waits for Result
        /// to change.
        /// </summary>
        private async Task<TemplateChangeAction> AskForTemplateChangeAsync(TemplateChangeViewModel templateChangeViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForTemplateChangeAsync");
            try
            {
                // Create window
                var window = new TemplateChangeWindow { Owner = this, TemplateChangeViewModel = templateChangeViewModel, WindowStartupLocation = WindowStartupLocation.CenterOwner, Language = Language };

                // Not awaited; the loop below, not the dialog task, ends this method.
                window.ShowDialogAsync();

                try
                {
                    // When notified Result is update, unblock
                    while (templateChangeViewModel.Result == TemplateChangeAction.None && !cancellationToken.IsCancellationRequested)
                    {
                        // Waits for a Result notification and then re-checks it, so only a value
                        // other than None, or a cancelled token, ends the loop.
                        await templateChangeViewModel.PropertyChangedAsync("Result", cancellationToken);
                    }

                }
                finally
                {
                    // Close window once result is update
                    window.Close();
                }
                // If cancellation ends the wait before a choice, None is returned, so None
                // reaching the caller means no decision was made.
                return templateChangeViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Shows the About dialog over the main window and returns the view model's Result flag
        /// once the dialog task completes.
        /// </summary>
        private async Task<bool> AskForAboutInScribeAsync(AboutViewModel aboutViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForAboutInScribeAsync");
            try
            {
                // Create window
                var window = new AboutWindow { Owner = this, AboutViewModel = aboutViewModel, WindowStartupLocation = WindowStartupLocation.CenterOwner, Language = Language };
                await window.ShowDialogAsync(aboutViewModel, cancellationToken);
                return aboutViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        
        /// <summary>
        /// Shows the training wizard and returns the lessons the user ticked in the selected
        /// training program.
        /// </summary>
        private async Task<List<TrainingLessonViewModel>> AskForTrainingLessonsAsync(TrainingWizardViewModel trainingWizardViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForTrainingLessonsAsync");
            try
            {
                // Create window
                var window = new TrainingWizardWindow { Owner = this, TrainingWizardViewModel = trainingWizardViewModel, WindowStartupLocation = WindowStartupLocation.CenterOwner, Language = Language };
                await window.ShowDialogAsync(trainingWizardViewModel, cancellationToken);

                // Returns null, not an empty list, when no program was selected or the selected
                // program has no lesson list, so callers can tell "nothing to choose from" apart
                // from "nothing chosen".
                if (trainingWizardViewModel.SelectedTrainingProgram == null || trainingWizardViewModel.SelectedTrainingProgram.TrainingLessons == null)
                {
                    return null;
                }

                // Keeps only lessons with IsSelected set, in their original order; for example a
                // program with 3 lessons, 2 of them ticked, yields a list of those 2, and none
                // ticked yields an empty list.
                return trainingWizardViewModel.SelectedTrainingProgram.TrainingLessons.Where(i => i.IsSelected).ToList();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Shows the foot pedal selection dialog with the window registered as a FootPedalSubsystem
        /// listener while it is shown, and returns the FootPedalViewModel held in the view model's
        /// Result.
        /// </summary>
        private async Task<FootPedalViewModel> AskForFootPedalAsync(SelectFootPedalViewModel selectFootPedalViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForFootPedalAsync");
            try
            {
                var window = new SelectFootPedalWindow
                {
                    Owner = this,
                    SelectFootPedalViewModel = selectFootPedalViewModel,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                };

                // Added before the dialog starts and removed in the finally, so the listener's
                // lifetime exactly covers the awaited dialog.
                FootPedalSubsystem.AddListener(window);
                try
                {
                    await window.ShowDialogAsync(selectFootPedalViewModel, cancellationToken);
                }
                finally
                {
                    FootPedalSubsystem.RemoveListener(window);
                }

                return selectFootPedalViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Shows the unconfigured foot pedal prompt with the window registered as a pedal listener
        /// for its duration, and returns the view model's Result flag.
        /// </summary>
        private async Task<bool> AskForUnconfiguredFootPedalActionAsync(UnconfiguredFootPedalViewModel unconfiguredFootPedalViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForUnconfiguredFootPedalActionAsync");
            try
            {
                // Create window
                var window = new UnconfiguredFootPedalWindow
                {
                    Owner = this,
                    UnconfiguredFootPedalViewModel = unconfiguredFootPedalViewModel,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                };

                FootPedalSubsystem.AddListener(window);
                try
                {
                    await window.ShowDialogAsync(unconfiguredFootPedalViewModel, cancellationToken);
                }
                finally
                {
                    FootPedalSubsystem.RemoveListener(window);
                }

                return unconfiguredFootPedalViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Shows the foot pedal configuration dialog over the given owner and returns the
        /// DeviceConfiguration left in the view model's Result.
        /// </summary>
        private async Task<DeviceConfiguration> AskForFootPedalConfigurationAsync(FootPedalConfigurationViewModel footPedalConfigurationViewModel, Window owner, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForFootPedalConfigurationAsync");
            try
            {
                var window = new FootPedalConfigurationWindow
                {
                    Owner = owner,
                    FootPedalConfigurationViewModel = footPedalConfigurationViewModel,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                };

                FootPedalSubsystem.AddListener(window);
                try
                {
                    // The dialog task is started and held rather than awaited, so
                    // ConfigureFootPedal below runs while the dialog is up; awaiting here would
                    // defer that call until the dialog task finished.
                    var showDialogTask = window.ShowDialogAsync(footPedalConfigurationViewModel, cancellationToken);
                    // Configuration is started for the device of the view model's FootPedal with
                    // this window, after the window is already registered as a listener.
                    FootPedalSubsystem.ConfigureFootPedal(footPedalConfigurationViewModel.FootPedal.Device, window);
                    await showDialogTask;
                }
                finally
                {
                    // Runs even if ConfigureFootPedal or the dialog throws, so the window never
                    // stays registered after this method exits.
                    FootPedalSubsystem.RemoveListener(window);
                }

                return footPedalConfigurationViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Shows the complete-transcription dialog and returns ContinueCompletion, which tells the
        /// caller whether to carry on completing the transcription.
        /// </summary>
        private async Task<bool> AskForCompleteTranscriptionAsync(CompleteTranscriptionViewModel completeTranscriptionViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForCompleteTranscriptionAsync");
            try
            {
                // Create window
                var window = new CompleteTranscriptionWindow { CompleteTranscriptionViewModel = completeTranscriptionViewModel, Owner = this, WindowStartupLocation = WindowStartupLocation.CenterOwner, Language = Language };
                await window.ShowDialogAsync(completeTranscriptionViewModel, cancellationToken);
                return completeTranscriptionViewModel.ContinueCompletion;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Shows the workflow override dialog and returns the Uri held in the view model's
        /// OverrideLevel after the dialog task completes.
        /// </summary>
        private async Task<Uri> AskForWorkflowOverrideAsync(WorkflowOverrideViewModel workflowOverrideViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForWorkflowOverrideAsyc");
            try
            {
                var window = new WorkflowOverrideWindow { WorkflowOverrideViewModel = workflowOverrideViewModel, Owner = this, WindowStartupLocation = WindowStartupLocation.CenterOwner, Language = Language };
                await window.ShowDialogAsync(workflowOverrideViewModel, cancellationToken);
                return workflowOverrideViewModel.OverrideLevel;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Shows the ticket dialog over the main window and returns the view model's Result flag.
        /// </summary>
        private async Task<bool> AskForSubmitTicketAsync(TicketViewModel ticketViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForSubmitTicketAsync");
            try
            {
                var window = new TicketWindow { TicketViewModel = ticketViewModel, Owner = this, WindowStartupLocation = WindowStartupLocation.CenterOwner, Language = Language };
                await window.ShowDialogAsync(ticketViewModel, cancellationToken);
                return ticketViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Shows a progress dialog over the given owner and returns IsCancelRequested, so true here
        /// means the user asked to cancel, the reverse sense of most bool results in these methods.
        /// </summary>
        private async Task<bool> AskForProgressAsync(ProgressViewModel progressViewModel, Window owner, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForProgressAsync");
            try
            {
                var window = new ProgressWindow { ProgressViewModel = progressViewModel, Owner = owner, WindowStartupLocation = WindowStartupLocation.CenterOwner, Language = Language };
                await window.ShowDialogAsync(progressViewModel, cancellationToken);
                return progressViewModel.IsCancelRequested;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Shows the support dialog over the main window; nothing is returned.
        /// </summary>
        private async Task AskForSupportAsync(SupportViewModel supportViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForSupportAsync");
            try
            {
                var window = new SupportWindow { Owner = this, SupportViewModel = supportViewModel, WindowStartupLocation = WindowStartupLocation.CenterOwner, Language = Language };
                await window.ShowDialogAsync(supportViewModel, cancellationToken);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Uses the same start-then-wait shape as the template change dialog, with
        /// ArtifactTypeChangeAction.None meaning "not yet decided".
        /// </summary>
        private async Task<ArtifactTypeChangeAction> AskForArtifactTypeChangeAsync(ArtifactTypeChangeViewModel artifactTypeChangeViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForArtifactTypeChangeAsync");
            try
            {
                // Create window
                var window = new ArtifactTypeChangeWindow { Owner = this, ArtifactTypeChangeViewModel = artifactTypeChangeViewModel, WindowStartupLocation = WindowStartupLocation.CenterOwner };

                // Not awaited; the wait loop below ends this method, and the finally around it
                // closes the window.
                window.ShowDialogAsync();

                try
                {
                    // When notified Result is update, unblock
                    while (artifactTypeChangeViewModel.Result == ArtifactTypeChangeAction.None && !cancellationToken.IsCancellationRequested)
                    {
                        // Each Result notification is followed by a re-check, so the loop keeps
                        // waiting while Result is still None and the token is not cancelled.
                        await artifactTypeChangeViewModel.PropertyChangedAsync("Result", cancellationToken);
                    }

                }
                finally
                {
                    // Close window once result is update
                    window.Close();
                }
                // Returns None when cancellation ended the wait before any choice was made.
                return artifactTypeChangeViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
