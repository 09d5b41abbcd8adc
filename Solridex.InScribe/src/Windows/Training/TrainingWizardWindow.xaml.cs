/*
 * Drives the training wizard by navigating its frame to a program or lesson selection page
 * whenever the view model's CurrentPage changes. Assigning a view model drops the subscription on
 * the old one, subscribes to the new one's PropertyChanged and resets the wizard to the program
 * page. Loading the window shows whatever page is current. Before the lesson page appears, the
 * lessons of a newly selected program are all ticked, and cancelling or closing an unfinished
 * wizard clears the selected program and marks the view model done.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Navigation;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Training
{
    /// <summary>
    /// Interaction logic for TrainingWizardWindow.xaml
    /// </summary>
    public partial class TrainingWizardWindow : Window
    {
        public static readonly DependencyProperty TrainingWizardViewModelProperty =
            DependencyProperty.Register("TrainingWizardViewModel",
                                        typeof(TrainingWizardViewModel),
                                        typeof(TrainingWizardWindow),
                                        new PropertyMetadata(null));


        /// <summary>
        /// The frame's navigation service, fixed at construction; every page change goes through
        /// it.
        /// </summary>
        private readonly NavigationService navigationService;
        /// <summary>
        /// Named after the window's runtime type and handed to each page, so the wizard and its
        /// pages log under one source.
        /// </summary>
        private readonly TraceSource traceSource;
        /// <summary>
        /// The program whose lessons were last ticked for the lesson page.
        /// </summary>
        private TrainingProgramViewModel lessonsProgramViewModel;

        public TrainingWizardWindow()
        {
            traceSource = new TraceSource(this.GetType().FullName);

            InitializeComponent();

            // trainingFrame exists only after InitializeComponent, so this must follow it.
            this.navigationService = trainingFrame.NavigationService;
        }

        public TrainingWizardViewModel TrainingWizardViewModel
        {
            get { return (TrainingWizardViewModel) GetValue(TrainingWizardViewModelProperty); }
            set { SetValue(TrainingWizardViewModelProperty, value); }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // The override runs for every dependency property change, so only the view model
            // property is handled.
            if (e.Property == TrainingWizardViewModelProperty)
            {
                traceSource.TraceEvent(TraceEventType.Start, 0, "OnPropertyChanged");
                try
                {
                    if (e.OldValue != null)
                    {
                        var viewModel = (TrainingWizardViewModel) e.OldValue;
                        // Unsubscribing the old view model keeps its page changes from still
                        // navigating this window.
                        viewModel.PropertyChanged -= TrainingWizardViewModel_PropertyChanged;
                    }
                    if (e.NewValue != null)
                    {
                        var viewModel = (TrainingWizardViewModel) e.NewValue;
                        viewModel.PropertyChanged += TrainingWizardViewModel_PropertyChanged;
                        // Each newly assigned view model starts at the program page; when this
                        // raises CurrentPage through the subscription just added, the frame
                        // navigates there.
                        this.TrainingWizardViewModel.CurrentPage = TrainingWizardPage.Program;
                    }
                }
                catch (Exception ex)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnPropertyChanged: {0}", ex);
                    this.TrainingWizardViewModel.StatusMessage = "Unable to Update Wizard.";
                }
                finally
                {
                    traceSource.TraceEvent(TraceEventType.Stop, 0);
                }
            }
        }
        /// <summary>
        /// Each call builds a fresh page that shares this window's trace source and view model; a
        /// page value matching neither case does nothing.
        /// </summary>
        private void StartWizardPage(TrainingWizardPage wizardPage)
        {
            switch (wizardPage)
            {
                case TrainingWizardPage.Program:
                    var selectProgramPage = new SelectTrainingProgramPage(traceSource)
                    {
                        TrainingWizardViewModel = this.TrainingWizardViewModel
                    };
                    this.navigationService.Navigate(selectProgramPage);
                    break;

                case TrainingWizardPage.Lesson:
                    var selectLessonsPage = new SelectTrainingLessonsPage(traceSource)
                    {
                        TrainingWizardViewModel = this.TrainingWizardViewModel
                    };
                    // Every lesson of the selected program is marked selected the first time its
                    // lesson page starts; Back then Next keeps the user's choices.
                    // SelectedTrainingProgram must be non-null here; otherwise the exception surfaces
                    // in the caller's catch.
                    var programViewModel = this.TrainingWizardViewModel.SelectedTrainingProgram;
                    var lessonViewModels = programViewModel.TrainingLessons;
                    // Only the last program is remembered. Choosing A, unticking one lesson, going
                    // back, choosing B and then going back to A ticks all of A's lessons again.
                    if (programViewModel != this.lessonsProgramViewModel)
                    {
                        foreach (var lessonViewModel in lessonViewModels)
                        {
                            lessonViewModel.IsSelected = true;
                        }
                        this.lessonsProgramViewModel = programViewModel;
                    }
                    this.navigationService.Navigate(selectLessonsPage);
                    break;
            }
        }
        private void TrainingWizardViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes are ignored; the page is read from this window's view model,
            // not from sender.
            if (e.PropertyName == "CurrentPage")
            {
                traceSource.TraceEvent(TraceEventType.Start, 0, "TrainingWizardViewModel_PropertyChanged");
                try
                {
                    StartWizardPage(this.TrainingWizardViewModel.CurrentPage);
                }
                catch (Exception ex)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", "TrainingWizardViewModel_PropertyChanged", ex);
                    this.TrainingWizardViewModel.StatusMessage = "Unable to Update Wizard.";
                }
                finally
                {
                    traceSource.TraceEvent(TraceEventType.Stop, 0);
                }
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
            try
            {
                // Closing an unfinished wizard is treated like Cancel; a wizard already done keeps
                // its selected program.
                if (!TrainingWizardViewModel.IsDone)
                {
                    TrainingWizardViewModel.SelectedTrainingProgram = null;
                    TrainingWizardViewModel.IsDone = true;
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", ex);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "cancelButton_Click");
            try
            {
                // The selection is cleared before IsDone is set, so when IsDone turns true the
                // wizard already reports no program.
                TrainingWizardViewModel.SelectedTrainingProgram = null;
                TrainingWizardViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in cancelButton_Click: {0}", ex);
                // On failure the window is closed directly, and OnClosed then tries again to mark
                // the view model done; on success this handler does not close the window itself.
                this.Close();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Window_Loaded");
            try
            {
                // Shows whichever page the view model holds at load time; errors here are only
                // traced, with no status message.
                StartWizardPage(this.TrainingWizardViewModel.CurrentPage);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", "Window_Loaded", ex);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
