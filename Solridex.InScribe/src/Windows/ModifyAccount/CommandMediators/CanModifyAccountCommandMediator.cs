/*
 * Enables the Modify Account command only when the window has a view model with a
 * ModifyAccountCommand, a non-blank Email and no modification in progress.
 */
using System.Windows.Input;

namespace Solridex.InScribe.Windows.ModifyAccount.CommandMediators
{
  class CanModifyAccountCommandMediator : Solridex.WpfPatterns.CommandMediators.ICommandMediator
  {
    private readonly ModifyAccountWindow modifyAccountWindow;

    public CanModifyAccountCommandMediator(ModifyAccountWindow modifyAccountWindow)
    {
      this.modifyAccountWindow = modifyAccountWindow;
    }

    public void OnCanExecute(CanExecuteRoutedEventArgs e)
    {
      ModifyAccountViewModel viewModel = modifyAccountWindow.ModifyAccountViewModel;
      // Email is trimmed first, so a null Email and "  " both disable the command, and a null
      // IsModifyingAccount counts as not modifying.
      if (viewModel == null ||
          viewModel.ModifyAccountCommand == null ||
          string.IsNullOrEmpty(viewModel.Email?.Trim()) ||
          (viewModel.IsModifyingAccount ?? false))
      {
        e.CanExecute = false;
        return;
      }

      e.CanExecute = true;
    }
  }
}
