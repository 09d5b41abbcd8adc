/*
 * Decides whether the login window's reset-password command may run, by reading the window's
 * current view model. Each failed precondition sets CanExecute to false and returns at once; only
 * a view model that passes every check enables the command.
 */
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Authentication.CommandMediators
{
    public class CanResetPasswordCommandMediator
    {
        private readonly LoginWindow loginWindow;

        public CanResetPasswordCommandMediator(LoginWindow loginWindow)
        {
            this.loginWindow = loginWindow;
        }
        
        public void OnCanExecute(CanExecuteRoutedEventArgs e)
        {
            // The view model is read again on each query, so replacing it on the window takes
            // effect at the next CanExecute requery.
            var vm = loginWindow.LoginViewModel;

            if (vm == null || vm.ResetPasswordCommand == null)
            {
                e.CanExecute = false;
                return;
            }

            if (vm.Server == null)
            {
                e.CanExecute = false;
                return;
            }

            if (string.IsNullOrWhiteSpace(vm.UserName))
            {
                e.CanExecute = false;
                return;
            }

            if (string.IsNullOrWhiteSpace(vm.CompanyCode))
            {
                e.CanExecute = false;
                return;
            }

            // Comparing with true means a nullable flag holding null counts as not logging in.
            if (vm.IsLoggingIn == true)
            {
                e.CanExecute = false;
                return;
            }

            if (vm.IsResettingPassword == true)
            {
                e.CanExecute = false;
                return;
            }

            e.CanExecute = true;
        }
    }
}
