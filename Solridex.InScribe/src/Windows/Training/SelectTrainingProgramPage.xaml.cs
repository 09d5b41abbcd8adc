/*
 * Code-behind for the program selection page of the training wizard. It exposes its view model as
 * a dependency property and, once loaded, focuses itself and then the first entry of the program
 * list. Errors are traced to the source passed in and reported through the view model's status
 * message.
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
    /// Interaction logic for SelectTrainingProgramPage.xaml
    /// </summary>
    public partial class SelectTrainingProgramPage : Page
    {
        public static readonly DependencyProperty TrainingWizardViewModelProperty =
            DependencyProperty.Register("TrainingWizardViewModel",
                                        typeof(TrainingWizardViewModel),
                                        typeof(SelectTrainingProgramPage),
                                        new PropertyMetadata(null));

        private readonly TraceSource traceSource;

        /// <summary>
        /// Receives its trace source from its creator, so its events join that source's log.
        /// </summary>
        public SelectTrainingProgramPage(TraceSource traceSource)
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

                // Awaiting inside try keeps asynchronous failures in the catch below; as async
                // void, nothing else would receive them.
                await programListBox.SetFocusToFirstItemAsync();
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", "Page_Loaded", ex);
                this.TrainingWizardViewModel.StatusMessage = "Unable to Load Programs.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
