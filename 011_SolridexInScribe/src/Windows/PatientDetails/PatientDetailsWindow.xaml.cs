using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Demographics
{
    /// <summary>
    /// Edits the patient of a job (from the problem list's Edit Patient and the Demographics
    /// tab). Save sets Result; Cancel and closing leave it false.
    /// </summary>
    public partial class PatientDetailsWindow : Window
    {
        public static RoutedCommand SavePatient = new RoutedCommand("Save Patient", typeof(PatientDetailsWindow));

        public static readonly DependencyProperty PatientDetailsViewModelProperty = DependencyProperty.Register("PatientDetailsViewModel", typeof(PatientDetailsViewModel), typeof(PatientDetailsWindow), new PropertyMetadata(null));

        private TraceSource traceSource;

        public PatientDetailsWindow()
        {
            this.traceSource = new TraceSource(this.GetType().FullName);
            this.InitializeComponent();
        }

        public PatientDetailsViewModel PatientDetailsViewModel
        {
            get { return (PatientDetailsViewModel)GetValue(PatientDetailsViewModelProperty); }
            set { SetValue(PatientDetailsViewModelProperty, value); }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Window_Loaded");

            try
            {
                this.textCode.Focus();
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
                if (!this.PatientDetailsViewModel.IsDone)
                {
                    this.PatientDetailsViewModel.Result = false;
                    this.PatientDetailsViewModel.IsDone = true;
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

        private void SavePatient_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                e.CanExecute = this.PatientDetailsViewModel != null && this.PatientDetailsViewModel.Patient != null;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SavePatient_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        private void SavePatient_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "SavePatient_Executed");

            try
            {
                this.PatientDetailsViewModel.Result = true;
                this.PatientDetailsViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SavePatient_Executed: {0}", ex);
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
                this.PatientDetailsViewModel.Result = false;
                this.PatientDetailsViewModel.IsDone = true;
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
