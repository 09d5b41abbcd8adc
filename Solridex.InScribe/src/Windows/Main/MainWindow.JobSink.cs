/*
 * Mirrors job-subsystem events onto the main window's view model. Added and removed jobs keep
 * AvailableJobs matched by LocalId. A completion is refused when validation fails; otherwise the
 * user's MarkForQA prompt setting decides whether a confirmation dialog has the last word.
 * Completing and uncompleting both switch editing for the current job and save the job to disk.
 * The Load methods append a job's associates or discrete data to the view model's collections, and
 * the Sync methods write those collections back into the job. Every method emits a trace Start,
 * and the matching Stop sits in a finally block so it is written even when the body throws.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.CompleteTranscription;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The job subsystem's callbacks the other fragments leave out: the job list follows the
    /// loaded jobs, a completion is checked and confirmed, and the current job's lists are loaded
    /// into and cleared from the view model.
    /// </summary>
    public partial class MainWindow
    {
        #region IJobSubsystemSink

        /// <summary>
        /// Runs synchronously and hands back an already completed task. The row is built from the
        /// job, the subsystems and the ShowDocumentTypesByDescription flag as it stands at this
        /// moment.
        /// </summary>
        Task IJobSubsystemSink.AddingJobAsync(JobSubsystem subsystem, Job job)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AddingJobAsync");
            try
            {
                // Jobs are matched by LocalId, not by reference, so a second Job instance with the
                // same LocalId counts as already listed and gets no second row.
                if (!MainWindowViewModel.AvailableJobs.Any(i => i.LocalId == job.LocalId))
                {
                    MainWindowViewModel.AvailableJobs.Add(ViewModelFactory.CreateAvailableJobViewModel(job,
                        JobSubsystem, DatabaseSubsystem, TransferSubsystem, TrainingSubsystem,
                        MainWindowViewModel.ShowDocumentTypesByDescription));
                }

                return Task.CompletedTask;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// A job that has no row is ignored without error; otherwise the first row with its LocalId
        /// is removed.
        /// </summary>
        Task IJobSubsystemSink.RemovingJobAsync(JobSubsystem subsystem, Job job)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "RemovingJobAsync");
            try
            {
                AvailableJobViewModel availableJobViewModel = MainWindowViewModel.AvailableJobs.FirstOrDefault(i => i.LocalId == job.LocalId);
                if (availableJobViewModel != null)
                {
                    MainWindowViewModel.AvailableJobs.Remove(availableJobViewModel);
                }

                return Task.CompletedTask;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Whatever ActivatingJobAsync had shown of the job is taken down again.
        /// </summary>
        async Task IJobSubsystemSink.ActivatingJobFailedAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ActivatingJobFailedAsync");
            try
            {
                // The job argument is not used: whatever job is current gets cleared.
                await ClearCurrentJobAsync();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The job is current: the transcriptionist types on in the editor.
        /// </summary>
        async Task IJobSubsystemSink.ActivatedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ActivatedJobAsync");
            try
            {
                // Only the editor focus changes here; everything else about the current job stays
                // as it was.
                await SetEditorFocusAsync();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// A job is completed only once it passes the completion checks; then, as the user's
        /// mark-for-QA prompt setting asks (always, when the transcription holds questionable data,
        /// or when it does and the job is not marked for QA yet), the user confirms.
        /// </summary>
        async Task<bool> IJobSubsystemSink.CompletingJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "CompletingJobAsync");
            try
            {
                // The defaults fill in the user's settings, but PromptSettings can still be null,
                // and the switch below allows for that.
                User userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                // A failed validation refuses the completion before any QA prompt is considered,
                // so the user is never asked about a job that cannot complete.
                if (!await ValidateJobForCompletionAsync(job, userSettings, cancellationToken))
                {
                    return false;
                }

                bool shouldAsk;
                // A null PromptSettings falls back to Never, which means no prompt. With
                // InQuestionAndUnmarked and a job already marked for QA, shouldAsk is false
                // whatever the transcription holds.
                switch (userSettings.PromptSettings?.MarkForQA ?? QAPromptBehavior.Never)
                {
                    case QAPromptBehavior.Always:
                        shouldAsk = true;
                        break;
                    case QAPromptBehavior.InQuestion:
                        shouldAsk = HasQuestionableData(job);
                        break;
                    case QAPromptBehavior.InQuestionAndUnmarked:
                        // The && short-circuits, so HasQuestionableData is not called for a job
                        // that is already marked.
                        shouldAsk = !job.IsMarkedForQA && HasQuestionableData(job);
                        break;
                    // Covers Never and any other value, none of which prompts.
                    default:
                        shouldAsk = false;
                        break;
                }

                // No prompt means the completion goes ahead as validated.
                if (!shouldAsk)
                {
                    return true;
                }

                // A fresh dialog view model is built on every completion. The dialog's answer
                // becomes the result, so declining refuses the completion.
                return await AskForCompleteTranscriptionAsync(new CompleteTranscriptionViewModel(), cancellationToken);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        async Task IJobSubsystemSink.CompletedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "CompletedJobAsync");
            try
            {
                await OnJobDoneChangedAsync(job);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        async Task IJobSubsystemSink.UncompletedJobAsync(JobSubsystem jobSubsystem, Job job)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "UncompletedJobAsync");
            try
            {
                // Uncompleting goes through the same path as completing. Because IsDone is read at
                // that moment, editing is switched back on.
                await OnJobDoneChangedAsync(job);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region Current Job

        /// <summary>
        /// A done job is read-only; the job is saved and its row shows the new state.
        /// </summary>
        private async Task OnJobDoneChangedAsync(Job job)
        {
            // This is a reference comparison. A job that is not current keeps the window's editing
            // state, but it is still saved below.
            if (MainWindowViewModel.CurrentJob == job)
            {
                MainWindowViewModel.IsEditingEnabled = !job.IsDone;
            }

            // The job is saved whether or not it is current.
            await SaveJobToDiskAsync(job);
        }

        /// <summary>
        /// Takes the deactivated job off the window: the flows lose it, its demographics and
        /// lists are emptied and the editor is left with an empty, read-only document.
        /// </summary>
        private async Task ClearCurrentJobAsync()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ClearCurrentJobAsync");
            try
            {
                // With CurrentJob null, OnJobDoneChangedAsync stops matching the old job and no
                // longer touches IsEditingEnabled for it.
                MainWindowViewModel.CurrentJob = null;
                MainWindowViewModel.IsEditingEnabled = false;
                __jobContainer.Empty();
                __headerConfigurationContainer.Empty();
                __ccControlContainer.Empty();
                __additionalAuthenticatorsControlContainer.Empty();
                __commentTagsControlContainer.Empty();
                __commentsControlContainer.Empty();
                __discreteDataControlContainer.Empty();

                // The header configuration controls are destructed after their container has been
                // emptied.
                DestructHeaderConfigurationControls();

                // The Load methods only append, so these collections must be cleared here before
                // the next job is loaded, or the old job's items would stay in them.
                MainWindowViewModel.CurrentJobAssociates.Clear();
                MainWindowViewModel.CurrentJobAuthenticators.Clear();
                MainWindowViewModel.CurrentJobDiscreteDataFields.Clear();
                MainWindowViewModel.CurrentJobQAFeedbackRatings.Clear();
                MainWindowViewModel.QARatings = null;
                MainWindowViewModel.DictationPosition = TimeSpan.Zero;
                MainWindowViewModel.DictationDuration = TimeSpan.Zero;

                await editorControl.CreateNewDocumentAsync(ContentFormat.HTML);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Appends to CurrentJobAssociates without clearing it first, so ClearCurrentJobAsync must
        /// run beforehand. A null Associates list adds nothing.
        /// </summary>
        private void LoadAssociates(Job job)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "LoadAssociates");
            try
            {
                if (job.Associates != null)
                {
                    foreach (Associate associate in job.Associates)
                    {
                        MainWindowViewModel.CurrentJobAssociates.Add(ViewModelFactory.CreateAssociateViewModel(associate, DatabaseSubsystem));
                    }
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The job's associates become those of the list, in its order; an empty list leaves the
        /// job none (null), as with the authenticators.
        /// </summary>
        private void SyncAssociates(Job job)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "SyncAssociates");
            try
            {
                // The job's list is replaced wholesale with new models built from the view models.
                // For example, two rows give a two-item list and zero rows give null.
                job.Associates = MainWindowViewModel.CurrentJobAssociates.Count > 0
                    ? MainWindowViewModel.CurrentJobAssociates.Select(i => ModelFactory.CreateAssociate(i)).ToList()
                    : null;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Like LoadAssociates, this only appends, and a null DiscreteDataFields list adds nothing.
        /// A job loaded with an empty list and then synced comes back with null.
        /// </summary>
        private void LoadDiscreteDataFields(Job job)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "LoadDiscreteDataFields");
            try
            {
                if (job.DiscreteDataFields != null)
                {
                    foreach (Field field in job.DiscreteDataFields)
                    {
                        MainWindowViewModel.CurrentJobDiscreteDataFields.Add(ViewModelFactory.CreateFieldViewModel(field));
                    }
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void SyncDiscreteData(Job job)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "SyncDiscreteData");
            try
            {
                // Same rule as SyncAssociates: the fields are copied in collection order, and an
                // empty collection leaves DiscreteDataFields null rather than an empty list.
                job.DiscreteDataFields = MainWindowViewModel.CurrentJobDiscreteDataFields.Count > 0
                    ? MainWindowViewModel.CurrentJobDiscreteDataFields.Select(i => ModelFactory.CreateField(i)).ToList()
                    : null;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion
    }
}
