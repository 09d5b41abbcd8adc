using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using Solridex.InScribe.Subsystems.Localization;

namespace Solridex.InScribe.Windows.NewTranscription
{
    /// <summary>
    /// Asks for the client, author, document type, location, priority and number of reports of
    /// new transcriptions. The labels are the localized defaults.
    /// </summary>
    public partial class NewTranscriptionWindow : Window
    {
        public static RoutedCommand CreateTranscription = new RoutedCommand("Create Transcription", typeof(NewTranscriptionWindow));

        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register("ViewModel", typeof(NewTranscriptionViewModel), typeof(NewTranscriptionWindow), new PropertyMetadata(null));

        public static readonly DependencyProperty LocalizationSubsystemProperty = DependencyProperty.Register("LocalizationSubsystem", typeof(LocalizationSubsystem), typeof(NewTranscriptionWindow), new PropertyMetadata(null));

        private TraceSource traceSource;

        public NewTranscriptionWindow()
        {
            this.traceSource = new TraceSource(this.GetType().FullName);
            this.InitializeComponent();
        }

        public NewTranscriptionViewModel ViewModel
        {
            get { return (NewTranscriptionViewModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        public LocalizationSubsystem LocalizationSubsystem
        {
            get { return (LocalizationSubsystem)GetValue(LocalizationSubsystemProperty); }
            set { SetValue(LocalizationSubsystemProperty, value); }
        }

        /// <summary>
        /// The first client was chosen before the refresh commands existed, so its lists are
        /// filled here, once the window shows.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Window_Loaded");

            try
            {
                if (this.ViewModel.RefreshClientListsCommand != null)
                {
                    this.ViewModel.RefreshClientListsCommand.Execute(null);
                }

                this.clientComboBox.Focus();
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Window_Loaded: {0}", ex);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Closing from the title bar is a Cancel.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");

            try
            {
                if (!this.ViewModel.IsDone)
                {
                    this.ViewModel.Result = false;
                    this.ViewModel.IsDone = true;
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

        /// <summary>
        /// Create needs all four choices and at least one report.
        /// </summary>
        private void CreateTranscription_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                var viewModel = this.ViewModel;
                e.CanExecute = viewModel != null
                               && viewModel.SelectedClient != null
                               && viewModel.SelectedAuthor != null
                               && viewModel.SelectedDocumentType != null
                               && viewModel.SelectedLocation != null
                               && viewModel.NumberOfReports > 0;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in CreateTranscription_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        private void CreateTranscription_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "CreateTranscription_Executed");

            try
            {
                this.ViewModel.Result = true;
                this.ViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in CreateTranscription_Executed: {0}", ex);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "CancelButton_Click");

            try
            {
                this.ViewModel.Result = false;
                this.ViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in CancelButton_Click: {0}", ex);
                this.Close();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
