/*
 * Hosts the about dialog's two routed commands and its close handling over an AboutViewModel held
 * in a dependency property. Whether a command is available is asked of a command mediator built
 * around a lambda that reads that property. Running a command calls the view model's own command
 * directly, with the view model as argument. Closing the window or clicking close ends the dialog
 * through the view model's Result and IsDone, and failures in every handler are traced to a source
 * named after the window's type rather than thrown.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solridex.WpfPatterns.CommandMediators;

namespace Solridex.InScribe.Windows.About
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        // Routed commands that are specific to this window.
        public static RoutedCommand CopyToClipboard = new RoutedCommand("Copy To Clipboard", typeof(AboutWindow));
        public static RoutedCommand SubmitDiagnostics = new RoutedCommand("Submit Diagnostics", typeof(AboutWindow));

        /// <summary>
        /// Defaults to null, so every handler below that dereferences AboutViewModel throws until a
        /// view model is assigned, and that exception lands in the handler's own catch.
        /// </summary>
        public static readonly DependencyProperty AboutViewModelProperty =
            DependencyProperty.Register("AboutViewModel",
                                        typeof(AboutViewModel),
                                        typeof(AboutWindow),
                                        new PropertyMetadata(null));

        public AboutViewModel AboutViewModel
        {
            get { return (AboutViewModel)GetValue(AboutViewModelProperty); }
            set { SetValue(AboutViewModelProperty, value); }
        }

        /// <summary>
        /// A command mediator to handle routed command events.
        /// </summary>
        private readonly ICommandMediator viewModelCommandMediator;

        private readonly TraceSource traceSource;

        public AboutWindow()
        {
            // The lambda reads AboutViewModel only when invoked; here, before InitializeComponent,
            // the property still holds its null default, so capturing the value now would keep a
            // null.
            var viewModelCommandMediator = CommandMediatorFactory.Create<AboutViewModel>(() => AboutViewModel);

            traceSource = new TraceSource(this.GetType().FullName);
            this.viewModelCommandMediator = viewModelCommandMediator;

            InitializeComponent();
        }


        protected override void OnClosed(EventArgs e)
        {
            // The base call raises the Closed event before the view model is updated below.
            base.OnClosed(e);

            traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
            try
            {
                // Only a dialog not already finished is marked cancelled, so a Result already set
                // by the close button is kept.
                if (!AboutViewModel.IsDone)
                {
                    AboutViewModel.Result = false;
                    AboutViewModel.IsDone = true;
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

        private void CopyToClipboard_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                // The mediator writes its answer into e; if it throws, the command is reported as
                // unavailable instead of the exception escaping command routing.
                viewModelCommandMediator.OnCanExecute(e);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in CopyToClipboard_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        private void CopyToClipboard_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "CopyToClipboard_Executed");
            try
            {
                // The view model is passed as its own command parameter; a failure is logged and
                // shown as a warning box instead of propagating.
                AboutViewModel.CopyToClipboardCommand.Execute(AboutViewModel);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in CopyToClipboard_Executed: {0}", ex);
                MessageBox.Show("Unable to Copy to Clipboard", "Copy Failed", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void SubmitDiagnostics_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                // Same pattern as the copy command: an error disables the command rather than
                // escaping.
                viewModelCommandMediator.OnCanExecute(e);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Diagnostics_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        private void SubmitDiagnostics_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Diagnostics_Executed");
            try
            {
                AboutViewModel.SubmitDiagnosticsCommand.Execute(AboutViewModel);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SubmitDiagnostics_Executed: {0}", ex);
                MessageBox.Show("Unable to Submit Diagnostics", "Submit Failed", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "closeButton_Click");
            try
            {
                // An editable dialog ends with Result true and a read-only one with false; IsDone
                // is set after Result in both cases, so IsDone turns true only once Result holds
                // its final value.
                if (AboutViewModel.IsReadOnly)
                {
                    AboutViewModel.Result = false;
                }
                else
                {
                    AboutViewModel.Result = true;
                }
                AboutViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in closeButton_Click: {0}", ex);
                // The window is closed directly only when updating the view model failed; on
                // success this handler does not close the window itself.
                this.Close();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
