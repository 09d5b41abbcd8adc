/*
 * Hosts a pool window whose Refresh, Cancel and Print routed commands act on a PoolViewModel
 * stored in a dependency property. Each CanExecute handler disables its command while no view
 * model is assigned, and Refresh is also disabled while the view model reports an update in
 * progress. Refresh and Print forward to the view model's command objects and report failure
 * through its StatusMessage instead of a dialog. Cancel and OnClosed both set IsDone.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Solridex.InScribe.ServiceProxy;

namespace Solridex.InScribe.Windows.Pool
{
    /// <summary>
    /// Interaction logic for PoolWindow.xaml
    /// </summary>
    public partial class PoolWindow : Window
    {
        /// <summary>
        /// Named after the runtime type. The Executed handlers and OnClosed bracket their work with
        /// Start and Stop events and log caught exceptions as Error.
        /// </summary>
        private TraceSource traceSource;

        public PoolWindow()
        {
            traceSource = new TraceSource(this.GetType().FullName);

            InitializeComponent();
        }

        public static RoutedCommand Refresh = new RoutedCommand("Refresh", typeof(PoolWindow));
        public static RoutedCommand Cancel = new RoutedCommand("Cancel", typeof(PoolWindow));
        public static RoutedCommand Print = new RoutedCommand("Print", typeof(PoolWindow));


        /// <summary>
        /// Defaults to null, hence the view-model null check at the top of each CanExecute handler.
        /// </summary>
        public static readonly DependencyProperty PoolViewModelProperty =
            DependencyProperty.Register("PoolViewModel", typeof(PoolViewModel), typeof(PoolWindow), new PropertyMetadata(null));

        public PoolViewModel PoolViewModel
        {
            get { return (PoolViewModel)GetValue(PoolViewModelProperty); }
            set { SetValue(PoolViewModelProperty, value); }
        }

        #region Window Methods

        /// <summary>
        /// base.OnClosed runs first, then IsDone is set only if it is still false. A
        /// NullReferenceException from a missing view model is traced instead of propagating.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");

            try
            {
                if (!this.PoolViewModel.IsDone)
                {
                    this.PoolViewModel.IsDone = true;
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

        #endregion Window Methods

        #region Helper Methods

        /// <summary>
        /// IsUpdating is a nullable bool, and null is read as not updating. Null gives !(false) =
        /// true, false gives true, and true gives false, so Refresh is blocked only while an update
        /// is known to be running.
        /// </summary>
        private void Refresh_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (this.PoolViewModel == null)
                {
                    e.CanExecute = false;
                }
                else
                {
                    e.CanExecute = !(this.PoolViewModel.IsUpdating ?? false);
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Refresh_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// The view model is passed as the command parameter. Failures reach the user through the
        /// view model's StatusMessage rather than a message box, so the window stays usable.
        /// </summary>
        private void Refresh_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Refresh_Executed");

            try
            {
                this.PoolViewModel.RefreshPoolCommand.Execute(this.PoolViewModel);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Refresh_Executed: {0}", ex);
                this.PoolViewModel.StatusMessage = "Unable to Refresh Pool.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Cancel needs only a view model, since executing it just sets IsDone.
        /// </summary>
        private void Cancel_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (this.PoolViewModel == null)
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
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Cancel_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// IsDone is set without closing the window here; the window closes itself only if setting
        /// IsDone fails.
        /// </summary>
        private void Cancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Cancel_Executed");

            try
            {
                this.PoolViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Cancel_Executed: {0}", ex);
                this.Close();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Print is enabled whenever a view model exists; the print command object itself is not
        /// checked here.
        /// </summary>
        private void Print_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (this.PoolViewModel == null)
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
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Print_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// A failed print is traced and reported through StatusMessage as "Unable to Print Pool.".
        /// </summary>
        private void Print_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Print_Executed");

            try
            {
                this.PoolViewModel.PrintPoolCommand.Execute(this.PoolViewModel);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Print_Executed: {0}", ex);
                this.PoolViewModel.StatusMessage = "Unable to Print Pool.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion Helper Methods
    }
}
