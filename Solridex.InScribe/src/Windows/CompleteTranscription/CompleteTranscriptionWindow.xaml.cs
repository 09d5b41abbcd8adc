/*
 * Hosts a dialog that asks whether transcription completion should go on, and reports the answer
 * through its view model instead of a return value. The view model arrives through a dependency
 * property, and the ContinueCompletion command is enabled only once that property is set.
 * Executing the command records ContinueCompletion as true and then sets IsDone. Closing the
 * window any other way before IsDone is set records false and sets IsDone, so a view model that
 * was not yet done ends up done with a decline.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.CompleteTranscription
{
    /// <summary>
    /// Interaction logic for CompleteTranscriptionWindow.xaml
    /// </summary>
    public partial class CompleteTranscriptionWindow : Window
    {
        #region PrivateData
        /// <summary>
        /// Trace source named after this window's full type name, so tracing for the dialog can be
        /// switched on by that name in trace configuration.
        /// </summary>
        private TraceSource traceSource;
        #endregion
        #region Public-Commands
        public static RoutedCommand ContinueCompletion = new RoutedCommand("Continue Completion", typeof(CompleteTranscriptionWindow));
       
        #endregion

        #region DependencyProerties

        /// <summary>
        /// Registered without metadata, so its value is null until a caller assigns a view model;
        /// the CanExecute handler tests for that null.
        /// </summary>
        public static readonly DependencyProperty CompleteTranscriptionViewModelProperty = DependencyProperty.Register("CompleteTranscriptionViewModel", typeof(CompleteTranscriptionViewModel), typeof(CompleteTranscriptionWindow));

        #endregion
        #region PublicProperties

        public CompleteTranscriptionViewModel CompleteTranscriptionViewModel
        {
            get
            {
                return (CompleteTranscriptionViewModel)GetValue(CompleteTranscriptionViewModelProperty);
            }
            set
            {
                SetValue(CompleteTranscriptionViewModelProperty, value);
            }
        }

        #endregion

        #region Constructor

        public CompleteTranscriptionWindow()
        {
            traceSource = new TraceSource(this.GetType().FullName);
            this.InitializeComponent();
        }
        #endregion
        #region Protected-Methods-Overrides
        /// <summary>
        /// Runs base close handling first, then records a decline only if the command has not
        /// already finished the view model. If no view model was assigned, the property access
        /// throws and the catch only logs it.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
            try
            {
                if(CompleteTranscriptionViewModel.IsDone == false)
                {
                    CompleteTranscriptionViewModel.ContinueCompletion = false;
                    CompleteTranscriptionViewModel.IsDone = true;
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
        #endregion
        #region Private-Methods
        /// <summary>
        /// Enables the command exactly when a view model is present; any exception disables it
        /// rather than letting it out of WPF's command query.
        /// </summary>
        private void ContinueCompletion_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (CompleteTranscriptionViewModel == null)
                {
                    e.CanExecute = false;
                }
                else
                {
                    e.CanExecute = true;
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ContinueCompletion_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        private void ContinueCompletion_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ContinueCompletion_Executed");
            try
            {
                // ContinueCompletion is set before IsDone so anything reacting to IsDone already
                // sees the final choice.
                CompleteTranscriptionViewModel.ContinueCompletion = true;
                CompleteTranscriptionViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ContinueCompletion_Executed: {0}", ex);
                // Closing routes through OnClosed: if the first assignment threw and IsDone was
                // not yet true, OnClosed records ContinueCompletion as false and marks the view
                // model done.
                Close();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        #endregion
    }
}
