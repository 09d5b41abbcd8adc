/*
 * Code-behind for the login window. It exposes the LoginViewModel as a dependency property, copies
 * the PasswordBox text into it, and routes the Login and Reset Password routed commands to the
 * view model's own ICommands. A mediator built in the constructor decides whether each command is
 * enabled; the handlers here wrap calls in tracing and turn exceptions into a disabled command or
 * an error message. Closing the window or pressing Exit ends the flow by leaving LoginResult null
 * and setting IsDone.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using Solridex.InScribe.Windows.Authentication.CommandMediators;
using Solridex.WpfPatterns.CommandMediators;

namespace Solridex.InScribe.Windows.Authentication
{
    public partial class LoginWindow : Window
    {
        /// <summary>
        /// A dependency property, so the view model can be bound or swapped from outside. It
        /// defaults to null, and handlers that dereference it end up in their catch blocks until it
        /// is set.
        /// </summary>
        public static readonly DependencyProperty LoginViewModelProperty = DependencyProperty.Register("LoginViewModel",
            typeof(LoginViewModel), typeof(LoginWindow), new PropertyMetadata(null));

        private TraceSource traceSource;

        public LoginWindow()
        {
            // Named after the concrete type's full name, so trace output and its settings are per
            // window type.
            traceSource =
                new TraceSource(
                    GetType().FullName);
            // The mediators are created before InitializeComponent so they already exist if a
            // CanExecute query arrives while the content is built. A null mediator would only show
            // up as a caught exception and a disabled command.
            canLoginCommandMediator = new CanLoginCommandMediator(this);
            canResetPasswordCommandMediator = new CanResetPasswordCommandMediator(this);
            InitializeComponent();
        }

        public LoginViewModel LoginViewModel
        {
            get
            {
                return (LoginViewModel)GetValue(LoginViewModelProperty);
            }
            set
            {
                SetValue(LoginViewModelProperty, value);
            }
        }

        /// <summary>
        /// Closing by any route counts as cancelling unless the model is already done. LoginResult
        /// is forced to null and IsDone is set explicitly, because a null LoginResult does not set
        /// IsDone on its own.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            traceSource.TraceEvent(TraceEventType.Start, 0, $"{nameof(OnClosed)}");
            try
            {
                if (!LoginViewModel.IsDone)
                {
                    LoginViewModel.LoginResult = null;
                    LoginViewModel.IsDone = true;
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

        /// <summary>
        /// PasswordBox.Password is not a dependency property and cannot be bound, so every change
        /// is copied into the view model by hand.
        /// </summary>
        private void password_PasswordChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                LoginViewModel.Password = password.Password;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {nameof(password_PasswordChanged)}: {ex}");
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, $"{nameof(Window_Loaded)}");
            try
            {
                // A prefilled user code sends focus straight to the password box.
                if (!string.IsNullOrEmpty(userCode.Text))
                {
                    password.Focus();
                }
                else
                {
                    userCode.Focus();
                }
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

        private void userCode_DropDownClosed(object sender, EventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, $"{nameof(userCode_DropDownClosed)}");
            try
            {
                // Pushes the combo box text to its source as soon as the list closes. Picking a
                // saved user then updates UserName, and through it the company code and server,
                // right away.
                userCode.GetBindingExpression(ComboBox.TextProperty).UpdateSource();
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {nameof(userCode_DropDownClosed)}: {ex}");
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public static RoutedCommand LoginCommand = new RoutedCommand("Login", typeof(LoginWindow));
        private CanLoginCommandMediator canLoginCommandMediator;
        /// <summary>
        /// Any exception while deciding reports the command as disabled, so it never escapes into
        /// WPF's command requery.
        /// </summary>
        private void LoginCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                canLoginCommandMediator.OnCanExecute(e);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {nameof(LoginCommand_CanExecute)}: {ex}");
                e.CanExecute = false;
            }
        }

        private void LoginCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, $"{nameof(LoginCommand_Executed)}");
            try
            {
                // The window itself is passed as the command parameter. A throw from the view
                // model's command is logged and shown as a generic message.
                LoginViewModel.LoginCommand.Execute(this);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {nameof(LoginCommand_Executed)}: {ex}");
                LoginViewModel.LoginErrorMessage = "Unable to Login.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public static RoutedCommand ResetPasswordCommand = new RoutedCommand("Reset Password", typeof(LoginWindow));
        private CanResetPasswordCommandMediator canResetPasswordCommandMediator;
        private void ResetPasswordCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                canResetPasswordCommandMediator.OnCanExecute(e);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {nameof(ResetPasswordCommand_CanExecute)}: {ex}");
                e.CanExecute = false;
            }
        }

        private void ResetPasswordCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, $"{nameof(ResetPasswordCommand_Executed)}");
            try
            {
                // Follows the same pattern as login, and a failure is reported through the shared
                // LoginErrorMessage.
                LoginViewModel.ResetPasswordCommand.Execute(this);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {nameof(ResetPasswordCommand_Executed)}: {ex}");
                LoginViewModel.LoginErrorMessage = "Unable to Reset Password.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Exit does not close the window itself; it marks the model done with no result. Only if
        /// that fails does it call Close, after which OnClosed tries the same cancellation again.
        /// </summary>
        private void exitButton_Click(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, $"{nameof(exitButton_Click)}");
            try
            {
                LoginViewModel.LoginResult = null;
                LoginViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {nameof(exitButton_Click)}: {ex}");
                Close();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
