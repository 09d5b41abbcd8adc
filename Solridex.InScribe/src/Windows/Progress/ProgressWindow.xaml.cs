/*
 * Binds a ProgressViewModel to a dialog. The Cancel command is enabled only while the task can be
 * cancelled and has not ended, and running it calls RequestCancel. RequestCancel sets
 * IsCancelRequested before IsDone. Closing the window sets IsDone alone, so the owner sees the
 * dialog end with IsCancelRequested still false.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Progress
{
    /// <summary>
    /// Shows a long task's progress until its owner marks the view model done; Cancel asks the
    /// owner to stop the task.
    /// </summary>
    public partial class ProgressWindow : Window
    {
        public static RoutedCommand Cancel = new RoutedCommand("Cancel", typeof(ProgressWindow));

        /// <summary>
        /// Has no change callback: the window never subscribes to the view model and reads it only
        /// in its handlers.
        /// </summary>
        public static readonly DependencyProperty ProgressViewModelProperty = DependencyProperty.Register("ProgressViewModel", typeof(ProgressViewModel), typeof(ProgressWindow), new PropertyMetadata(null));

        private TraceSource traceSource;

        public ProgressWindow()
        {
            this.traceSource = new TraceSource(this.GetType().FullName);
            this.InitializeComponent();
        }

        public ProgressViewModel ProgressViewModel
        {
            get { return (ProgressViewModel)GetValue(ProgressViewModelProperty); }
            set { SetValue(ProgressViewModelProperty, value); }
        }

        /// <summary>
        /// Closing the window is not a cancel request: the task goes on, and only the dialog ends.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");

            try
            {
                // Guarded so that closing after the owner has already marked the task done raises
                // no second notification.
                if (this.ProgressViewModel != null && !this.ProgressViewModel.IsDone)
                {
                    this.ProgressViewModel.IsDone = true;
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

        private void Cancel_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                // Returns false once IsDone is set, so the Cancel button disables when the task
                // ends.
                e.CanExecute = this.ProgressViewModel != null && this.ProgressViewModel.CanCancel && !this.ProgressViewModel.IsDone;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Cancel_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        private void Cancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Cancel_Executed");

            try
            {
                // RequestCancel returns without effect when CanCancel is false or IsDone is true,
                // so a Cancel that gets past CanExecute changes nothing.
                this.ProgressViewModel.RequestCancel();
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Cancel_Executed: {0}", ex);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
