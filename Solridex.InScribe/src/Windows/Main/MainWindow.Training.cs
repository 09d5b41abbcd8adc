/*
 * Builds the training wizard's view model and wires its commands to projections of the current
 * page and the selected program. It keeps the Next, Back and Finish buttons in step with those two
 * properties and then runs the wizard until the user picks lessons. The chosen program is then
 * looked up by its Id read as a Uri, and the picked lessons are mapped to jobs already loaded in
 * the job subsystem.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Solridex.DataFlow;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Training;
using Program = Solridex.InScribe.TrainingProxy.Entities.Program;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// A training session starts with the lessons the user picks in the training wizard.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Shows the training wizard (its pages driven by MainWindow.SubsystemsAndTrainingWizard's handlers) and returns
        /// the loaded jobs of the lessons chosen, in the lessons' order; empty when none was
        /// chosen or none of them is loaded.
        /// </summary>
        private async Task<List<Job>> SelectTrainingLessonsAsync(CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(SelectTrainingLessonsAsync));
            try
            {
                // The wizard opens on the program page with an empty program list; the refresh
                // awaited below fills it.
                var viewModel = new TrainingWizardViewModel
                {
                    TrainingPrograms = new ObservableCollection<TrainingProgramViewModel>(),
                    CurrentPage = TrainingWizardPage.Program
                };

                // The builder gathers the property projections that the commands read. Fill is
                // called once, after every command is created from it.
                var builder = new Source<TrainingWizardViewModel>();
                // The page projection goes to every command, so each handler receives the page the
                // wizard is on when the command runs.
                var page = builder.Property(nameof(TrainingWizardViewModel.CurrentPage), i => i.CurrentPage);
                // The selected-program projection is given only to the commands that act on a
                // chosen program: Next, Finish, and select or unselect all lessons.
                var program = builder.PropertyNotNull(nameof(TrainingWizardViewModel.SelectedTrainingProgram), i => i.SelectedTrainingProgram);

                // The discard starts the refresh without awaiting it, so the Refresh command
                // returns at once while the programs load.
                viewModel.Refresh = CommandFactory.Create(builder, page, (wizard, p) => _ = OnRefreshTrainingProgramsAsync(wizard, p));
                viewModel.Install = CommandFactory.Create(builder, page, (wizard, p) => OnInstallTrainingPrograms(wizard, p));
                viewModel.Next = CommandFactory.Create(builder, program, page, (wizard, selected, p) => OnNextTrainingWizardPage(wizard, selected, p));
                viewModel.Back = CommandFactory.Create(builder, page, (wizard, p) => OnPreviousTrainingWizardPage(wizard, p));
                viewModel.Finish = CommandFactory.Create(builder, program, page, (wizard, selected, p) => OnFinishTrainingWizardPage(wizard, selected, p));
                viewModel.SelectAllLessons = CommandFactory.Create(builder, program, page, (wizard, selected, p) => OnSelectAllTrainingLessons(wizard, selected, p));
                viewModel.UnselectAllLessons = CommandFactory.Create(builder, program, page, (wizard, selected, p) => OnUnselectAllTrainingLessons(wizard, selected, p));
                // Fill runs after all seven commands have been assigned.
                builder.Fill(viewModel);

                // Next on the program page once a program is chosen; Back and Finish on the
                // lesson page.
                PropertyChangedEventHandler pageChanged = (sender, e) =>
                {
                    // Only changes to the page or to the selected program affect the buttons;
                    // notifications for other properties are ignored.
                    if (e.PropertyName == nameof(TrainingWizardViewModel.CurrentPage) || e.PropertyName == nameof(TrainingWizardViewModel.SelectedTrainingProgram))
                    {
                        UpdateTrainingWizardButtons(viewModel);
                    }
                };
                // The buttons are set once before subscribing. At the start (program page, nothing
                // selected) Next, Back and Finish are all unavailable.
                UpdateTrainingWizardButtons(viewModel);
                viewModel.PropertyChanged += pageChanged;

                List<TrainingLessonViewModel> lessons;
                try
                {
                    // The initial program list is awaited before the wizard asks for lessons, so
                    // the program page opens already filled.
                    await OnRefreshTrainingProgramsAsync(viewModel, viewModel.CurrentPage);
                    lessons = await AskForTrainingLessonsAsync(viewModel, cancellationToken);
                }
                finally
                {
                    // Unsubscribing in finally drops the handler even when asking for lessons is
                    // cancelled or throws.
                    viewModel.PropertyChanged -= pageChanged;
                }

                Program trainingProgram;
                // An empty list is returned when no lessons came back, or when the selected
                // program's Id is not a program the training proxy knows.
                if (lessons == null || lessons.Count == 0
                    || !TrainingSubsystem.GetProxy().TryGetProgram(new Uri(viewModel.SelectedTrainingProgram.Id), out trainingProgram))
                {
                    return new List<Job>();
                }

                // The picked lesson view models are first matched against the program, and only
                // then mapped to jobs from the currently loaded ones.
                var selectedLessons = TrainingLessonSelection.GetSelectedLessons(trainingProgram, lessons);
                return TrainingLessonSelection.GetLessonJobs(trainingProgram, selectedLessons, JobSubsystem.GetLoadedJobs());
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The three flags are derived only from the page and the selection. Next does not look at
        /// which lessons are ticked.
        /// </summary>
        private static void UpdateTrainingWizardButtons(TrainingWizardViewModel viewModel)
        {
            bool onLessons = viewModel.CurrentPage == TrainingWizardPage.Lesson;
            // For example, on the program page with a program selected, Next is true while Back
            // and Finish are false; on the lesson page Next is false whatever is selected.
            viewModel.IsNextAvailable = !onLessons && viewModel.SelectedTrainingProgram != null;
            viewModel.IsBackAvailable = onLessons;
            viewModel.IsFinishAvailable = onLessons;
        }
    }
}
