using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Data;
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
        /// The first client was chosen by the main window, not by the user, so its lists are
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
        /// The user's choice of another client makes the author, location and document type
        /// lists stale; the main window's refreshes set the selections themselves, which are not
        /// the user's choice and refresh nothing here.
        /// </summary>
        private void clientComboBox_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            this.RefreshOnChoice(this.ViewModel.RefreshClientListsCommand, "clientComboBox_SourceUpdated");
        }

        /// <summary>
        /// The document types are those of the client and author together, so the user's choice
        /// of another author refreshes them.
        /// </summary>
        private void authorComboBox_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            this.RefreshOnChoice(this.ViewModel.RefreshUserListsCommand, "authorComboBox_SourceUpdated");
        }

        private void RefreshOnChoice(ICommand refreshCommand, string handlerName)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, handlerName);

            try
            {
                if (refreshCommand != null)
                {
                    refreshCommand.Execute(null);
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", handlerName, ex);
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
            this.Finish(true);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Finish(false);
        }

        /// <summary>
        /// Closing from the title bar is a Cancel.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.Finish(false);
        }

        private void Finish(bool result)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Finish");

            try
            {
                var viewModel = this.ViewModel;
                if (viewModel != null && !viewModel.IsDone)
                {
                    viewModel.Result = result;
                    viewModel.IsDone = true;
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Finish: {0}", ex);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
