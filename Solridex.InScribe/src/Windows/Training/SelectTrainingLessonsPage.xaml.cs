/*
 * Code-behind for the lesson selection page of the training wizard, which reads its view model
 * from a dependency property and logs through a trace source handed in by its creator. When the
 * page loads it takes keyboard focus and then moves focus to the first entry of the lessons list.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Training
{
    /// <summary>
    /// Interaction logic for SelectTrainingLessonsPage.xaml
    /// </summary>
    public partial class SelectTrainingLessonsPage : Page
    {
        public static readonly DependencyProperty TrainingWizardViewModelProperty =
            DependencyProperty.Register("TrainingWizardViewModel",
                                        typeof(TrainingWizardViewModel),
                                        typeof(SelectTrainingLessonsPage),
                                        new PropertyMetadata(null));

        private readonly TraceSource traceSource;

        /// <summary>
        /// The trace source is supplied rather than created, so the page's events are logged under
        /// its creator's source.
        /// </summary>
        public SelectTrainingLessonsPage(TraceSource traceSource)
        {
            this.traceSource = traceSource;

            InitializeComponent();
        }

        public TrainingWizardViewModel TrainingWizardViewModel
        {
            get { return (TrainingWizardViewModel)GetValue(TrainingWizardViewModelProperty); }
            set { SetValue(TrainingWizardViewModelProperty, value); }
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Page_Loaded");
            try
            {
                this.Focus();

                // The await sits inside try, so a failure after it still reaches the catch; as
                // async void, this handler has no caller that could observe the error otherwise.
                await lessonsListBox.SetFocusToFirstItemAsync();
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", "Page_Loaded", ex);
                this.TrainingWizardViewModel.StatusMessage = "Unable to Load Lessons.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }

        }
    }
}
