/*
 * Decides whether the change-password command may run by reading the ChangePasswordWindow's view
 * model each time WPF asks. The command stays disabled until the view model and its
 * ChangePasswordCommand exist, each of the five text fields holds something other than whitespace,
 * and no change is flagged as in progress. The first failing check sets CanExecute to false and
 * returns.
 */
using System.Windows.Input;
using Solridex.WpfPatterns.CommandMediators;

namespace Solridex.InScribe.Windows.Authentication.CommandMediators
{
    internal class CanChangePasswordCommandMediator : ICommandMediator
    {
        /// <summary>
        /// Holds the window rather than the view model, so each query reads whichever view model
        /// the window carries at that moment.
        /// </summary>
        private readonly ChangePasswordWindow changePasswordWindow;

        public CanChangePasswordCommandMediator(ChangePasswordWindow changePasswordWindow)
        {
            this.changePasswordWindow = changePasswordWindow;
        }

        public void OnCanExecute(CanExecuteRoutedEventArgs e)
        {
            var changePasswordViewModel = changePasswordWindow.ChangePasswordViewModel;
            if (changePasswordViewModel == null || changePasswordViewModel.ChangePasswordCommand == null)
            {
                e.CanExecute = false;
                return;
            }
            // Whitespace-only input such as "   " counts as blank and disables the command, just
            // like null.
            if (string.IsNullOrWhiteSpace(changePasswordViewModel.UserName))
            {
                e.CanExecute = false;
                return;
            }
            if (string.IsNullOrWhiteSpace(changePasswordViewModel.CompanyCode))
            {
                e.CanExecute = false;
                return;
            }
            if (string.IsNullOrWhiteSpace(changePasswordViewModel.CurrentPassword))
            {
                e.CanExecute = false;
                return;
            }
            if (string.IsNullOrWhiteSpace(changePasswordViewModel.VerifyPassword))
            {
                e.CanExecute = false;
                return;
            }
            if (string.IsNullOrWhiteSpace(changePasswordViewModel.NewPassword))
            {
                e.CanExecute = false;
                return;
            }
            // Only a true value blocks here, so the command stays off for as long as the flag is
            // set.
            if (changePasswordViewModel.IsChangingPassword == true)
            {
                e.CanExecute = false;
                return;
            }
            e.CanExecute = true;
        }
    }
}
