using System;
using System.Windows.Input;

namespace Solridex.WpfPatterns.Commands
{
    /// <summary>
    /// A command that runs its action with the command parameter. It is always enabled: the
    /// windows that bind it decide in their own CanExecute handlers whether it may run, so
    /// CanExecuteChanged is never raised.
    /// </summary>
    public class ActionCommand : ICommand
    {
        private Action<object> action;

        public ActionCommand(Action<object> action)
        {
            this.action = action;
        }

        public event EventHandler CanExecuteChanged
        {
            add
            {
            }
            remove
            {
            }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            this.action(parameter);
        }
    }
}
