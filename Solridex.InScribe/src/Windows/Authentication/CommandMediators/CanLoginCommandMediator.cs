/*
 * Decides whether the login command may run, and re-reads the LoginWindow's view model on every
 * CanExecute query. It requires the view model and its LoginCommand, a chosen Server, a non-blank
 * user name, company code and password, and that neither a login nor a password reset is under
 * way. The first failing check sets CanExecute to false and returns.
 */
using System.Windows;
using System.Windows.Input;
using Solridex.WpfPatterns.CommandMediators;

namespace Solridex.InScribe.Windows.Authentication.CommandMediators
{
    internal class CanLoginCommandMediator : ICommandMediator
    {
        private readonly LoginWindow loginWindow;

        public CanLoginCommandMediator(LoginWindow loginWindow)
        {
            this.loginWindow = loginWindow;
        }

        public void OnCanExecute(CanExecuteRoutedEventArgs e)
        {
            var loginViewModel = loginWindow.LoginViewModel;
            if (loginViewModel == null || loginViewModel.LoginCommand == null)
            {
                e.CanExecute = false;
                return;
            }
            // Server is only checked for null. LoginViewModel resets it to null, so login stays
            // disabled until a server is picked or filled in from a saved credential.
            if (loginViewModel.Server == null)
            {
                e.CanExecute = false;
                return;
            }
            if (string.IsNullOrWhiteSpace(loginViewModel.UserName))
            {
                e.CanExecute = false;
                return;
            }
            if (string.IsNullOrWhiteSpace(loginViewModel.CompanyCode))
            {
                e.CanExecute = false;
                return;
            }
            if (string.IsNullOrWhiteSpace(loginViewModel.Password))
            {
                e.CanExecute = false;
                return;
            }
            // Both busy flags are nullable and compared to true, so null counts as idle, and a
            // running reset blocks login too.
            if (loginViewModel.IsLoggingIn == true)
            {
                e.CanExecute = false;
                return;
            }
            if (loginViewModel.IsResettingPassword == true)
            {
                e.CanExecute = false;
                return;
            }
            e.CanExecute = true;
        }
    }
}
