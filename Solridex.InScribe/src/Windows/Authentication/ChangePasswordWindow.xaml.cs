/*
 * Code-behind for a WPF window that edits a ChangePasswordViewModel. PasswordBox.Password cannot
 * be data-bound, so three handlers copy each box into the view model as the user types, and
 * Window_Loaded pre-fills the current password. The Change Password routed command asks a
 * CanChangePasswordCommandMediator whether it may run, and when run it delegates to the view
 * model's own ICommand. Cancelling with the button, or closing the window before the form is done,
 * leaves ChangePasswordResult null and sets IsDone true to report the outcome. The handlers trace
 * to a TraceSource named after the window's type and catch exceptions instead of rethrowing them.
 */
using Solridex.InScribe.Windows.Authentication.CommandMediators;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Authentication
{
    public partial class ChangePasswordWindow : Window
    {
        public static RoutedCommand ChangePasswordCommand = new RoutedCommand("Change Password", typeof(ChangePasswordWindow));
        /// <summary>
        /// Dependency property so markup can bind to the view model. It is null until assigned; the
        /// password handlers return early in that case, and the other handlers rely on their catch
        /// blocks.
        /// </summary>
        public static readonly DependencyProperty ChangePasswordViewModelProperty = DependencyProperty.Register("ChangePasswordViewModel", typeof(ChangePasswordViewModel), typeof(ChangePasswordWindow), null);

        public ChangePasswordWindow()
        {
            traceSource = new TraceSource(GetType().FullName);
            // Created before InitializeComponent so the field is already set when handlers
            // attached by the markup start running.
            canChangePasswordCommandMediator = new CanChangePasswordCommandMediator(this);
            InitializeComponent();
        }

        public ChangePasswordViewModel ChangePasswordViewModel
        {
            get { return (ChangePasswordViewModel)GetValue(ChangePasswordViewModelProperty); }
            set { SetValue(ChangePasswordViewModelProperty, value); }
        }
        void PasswordChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ChangePasswordViewModel == null)
                {
                    return;
                }
                // Runs on every keystroke. The view model raises PropertyChanged only when the
                // text actually differs.
                ChangePasswordViewModel.CurrentPassword = currentPassword.Password;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in PasswordChanged: {0}", ex);
            }
        }

        void NewPasswordChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ChangePasswordViewModel == null)
                {
                    return;
                }
                ChangePasswordViewModel.NewPassword = newPassword.Password;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in NewPasswordChange: {0}", ex);
            }
        }

        void VerifyPasswordChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ChangePasswordViewModel == null)
                {
                    return;
                }
                ChangePasswordViewModel.VerifyPassword = verifyPassword.Password;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in VerifyPasswordChanged: {0}", ex);
            }
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "Window_Loaded");
            try
            {
                // Pre-fills the box from the view model. When a current password is already known,
                // focus skips straight to the new-password box.
                currentPassword.Password = ChangePasswordViewModel.CurrentPassword;
                if (ChangePasswordViewModel.CurrentPassword != null)
                {
                    newPassword.Focus();
                }
                else
                {
                    currentPassword.Focus();
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Window_Loaded: {0}", ex);
                // A failure shows a generic message on the view model and leaves the window open.
                ChangePasswordViewModel.ChangePasswordErrorMessage = "Unable to Load Window.";
            }
            finally
            {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            // Runs after the window has closed. If no outcome was reported yet, for example when
            // the title bar closed it, a null result with IsDone true reports one.
            base.OnClosed(e);
            traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "OnClosed");
            try
            {
                if (!ChangePasswordViewModel.IsDone)
                {
                    ChangePasswordViewModel.ChangePasswordResult = null;
                    ChangePasswordViewModel.IsDone = true;
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", ex);
                // The finally block still logs Stop after this early return.
                return;
            }
            finally
            {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
            }
        }

        void ChangePasswordCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                // The mediator alone decides availability. If it throws, the command is disabled
                // rather than left enabled.
                canChangePasswordCommandMediator.OnCanExecute(e);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ChangePasswordCommand_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        void ChangePasswordCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "ChangePasswordCommand_Executed");
            try
            {
                // Forwards to the view model's command with a null parameter. If no command was
                // assigned or the command throws, the exception is caught and the generic error
                // message is shown.
                ChangePasswordViewModel.ChangePasswordCommand.Execute(null);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ChangePasswordCommand_Executed: {0}", ex);
                ChangePasswordViewModel.ChangePasswordErrorMessage = "Unable to Change Password.";
            }
            finally
            {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
            }
        }

        void Button_Click(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "Button_Click");
            try
            {
                // A null result plus IsDone true is the cancel outcome. IsDone must be set here
                // because a null ChangePasswordResult does not set it in the view model.
                ChangePasswordViewModel.ChangePasswordResult = null;
                ChangePasswordViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", ex);
                // If updating the view model fails, closing the window lets OnClosed make the same
                // attempt once more.
                Close();
            }
            finally
            {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
            }
        }

        #region private members
        private TraceSource traceSource;
        CanChangePasswordCommandMediator canChangePasswordCommandMediator;
        #endregion
    }
}
