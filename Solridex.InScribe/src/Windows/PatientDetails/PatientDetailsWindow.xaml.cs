/*
 * Records the outcome of the patient details dialog in its PatientDetailsViewModel. The Save
 * command, the Cancel button and closing the window all go through Finish, which writes Result and
 * IsDone only while IsDone is still false. That makes the first outcome final: after Save, a later
 * close cannot turn Result back to false. Each handler traces its start and stop and logs any
 * exception instead of letting it escape.
 */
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

        /// <summary>
        /// Holds the dialog's view model, null by default, so the command query and Finish both
        /// check for a missing one.
        /// </summary>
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
                // Puts the keyboard focus on the textCode control once the window shows; a failure
                // here is only traced.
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

        private void SavePatient_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                var viewModel = this.PatientDetailsViewModel;
                // Save is enabled once a view model and its patient are set; no field of the
                // patient is checked.
                e.CanExecute = viewModel != null && viewModel.Patient != null;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SavePatient_CanExecute: {0}", ex);
                // A failure while querying leaves Save disabled rather than throwing into the
                // command system.
                e.CanExecute = false;
            }
        }

        private void SavePatient_Executed(object sender, ExecutedRoutedEventArgs e)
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
            // On a close after Save, IsDone is already true, so this Finish(false) changes
            // nothing.
            base.OnClosed(e);
            this.Finish(false);
        }

        private void Finish(bool result)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Finish");

            try
            {
                var viewModel = this.PatientDetailsViewModel;
                // Example: Save gives Result true and IsDone true; a later close calls
                // Finish(false), finds IsDone set and leaves Result true. With no view model,
                // nothing is recorded.
                if (viewModel != null && !viewModel.IsDone)
                {
                    viewModel.Result = result;
                    // Result is written before IsDone, so anything reacting to IsDone's change
                    // already sees the outcome.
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
