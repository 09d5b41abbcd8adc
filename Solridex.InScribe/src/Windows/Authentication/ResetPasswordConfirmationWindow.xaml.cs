/*
 * Code-behind for the dialog where the user enters the emailed reset code. OK runs the
 * SelectResetCode routed command, which is enabled only while the view model holds a code, and
 * marks the model done with the code kept. Closing without a code asks for confirmation, and the
 * user can refuse. Once the window closes, a model not yet done is treated as cancelled by
 * clearing the code and setting IsDone.
 */
using System;
using System.Windows;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Authentication
{
    public partial class ResetPasswordConfirmationWindow : Window
    {
        /// <summary>
        /// Defaults to null, and SelectResetCode_CanExecute keeps OK disabled while it is unset.
        /// </summary>
        public static readonly DependencyProperty ResetPasswordConfirmationViewModelProperty = DependencyProperty.Register("ResetPasswordConfirmationViewModel",
            typeof(ResetPasswordConfirmationViewModel), typeof(ResetPasswordConfirmationWindow), new PropertyMetadata(null));

        private TraceSource traceSource;

        public ResetPasswordConfirmationWindow()
        {
            traceSource =
                new TraceSource(
                    GetType().FullName);

            InitializeComponent();
        }

        public ResetPasswordConfirmationViewModel ResetPasswordConfirmationViewModel
        {
            get
            {
                return (ResetPasswordConfirmationViewModel)GetValue(ResetPasswordConfirmationViewModelProperty);
            }
            set
            {
                SetValue(ResetPasswordConfirmationViewModelProperty, value);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, $"{nameof(Window_Loaded)}");
            try
            {
                txtResetCode.Focus();
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {nameof(Window_Loaded)}: {ex}");
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        /// <summary>
        /// Calling base first raises the Closing event before the prompt appears. With no code
        /// entered the user must confirm, and No is the default button; answering No cancels the
        /// close and keeps the window open. With a code present the window closes without asking.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (ResetPasswordConfirmationViewModel.ResetCode == null)
            {
                if (MessageBox.Show("Exiting will invalidate your emailed code.  Are you sure you want to exit?", "Warning!", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) == MessageBoxResult.No)
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            traceSource.TraceEvent(TraceEventType.Start, 0, $"{nameof(OnClosed)}");
            try
            {
                // Only a model not already done is changed. A window closed after OK keeps its
                // code, while any other close clears it, so the caller sees no code.
                if (!ResetPasswordConfirmationViewModel.IsDone)
                {
                    ResetPasswordConfirmationViewModel.ResetCode = null;
                    ResetPasswordConfirmationViewModel.IsDone = true;
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {nameof(OnClosed)}: {ex}");
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public static RoutedCommand SelectResetCode = new RoutedCommand("Select Reset Code", typeof(ResetPasswordConfirmationWindow));
        private void SelectResetCode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                // Only null is tested, so any non-empty code enables OK, even one made of spaces.
                if (ResetPasswordConfirmationViewModel == null)
                {
                    e.CanExecute = false;
                }
                else if (ResetPasswordConfirmationViewModel.ResetCode == null)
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
                traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {nameof(SelectResetCode_CanExecute)}: {ex}");
                e.CanExecute = false;
            }
        }

        private void SelectResetCode_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, $"{nameof(SelectResetCode_Executed)}");
            try
            {
                // This handler does not close the window. It sets IsDone and keeps the code, and
                // if the window later closes, OnClosed sees IsDone and leaves the code in place.
                ResetPasswordConfirmationViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {nameof(SelectResetCode_Executed)}: {ex}");
                MessageBox.Show(
                    "Reset Password Failed.",
                    "Reset Password Failed.",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Clears the entered code but neither closes the window nor sets IsDone, which disables
        /// the OK command. If the window is then closed, OnClosing asks for confirmation because
        /// the code is null. Only if clearing throws does this handler close the window directly.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, $"{nameof(Button_Click)}");
            try
            {
                ResetPasswordConfirmationViewModel.ResetCode = null;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {nameof(Button_Click)}: {ex}");
                Close();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
