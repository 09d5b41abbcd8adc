using System;
using System.Windows.Input;

namespace Solridex.DataFlow.Flows
{
    /// <summary>
    /// A command that can execute while its flow flows, and runs its action with the command
    /// parameter and the flow's latest value.
    /// </summary>
    internal class FlowCommand<T> : ICommand, IFlowMeter<T>
    {
        private readonly Action<object, T> action;
        private bool canExecute;
        private T value;

        public FlowCommand(IFlow<T> flow, Action<object, T> action)
        {
            this.action = action;
            // A flow that already flows reports at once, so the command starts enabled.
            flow.Attach(this);
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return this.canExecute;
        }

        public void Execute(object parameter)
        {
            // The UI may still call a command whose flow has just stopped.
            if (!this.canExecute)
            {
                return;
            }
            this.action(parameter, this.value);
        }

        void IFlowMeter<T>.Flowing(T value)
        {
            this.value = value;
            this.SetCanExecute(true);
        }

        void IFlowMeter<T>.Stopped()
        {
            this.value = default(T);
            this.SetCanExecute(false);
        }

        /// <summary>
        /// CanExecuteChanged is raised only when CanExecute changes; a new value alone does not
        /// make the UI query it again.
        /// </summary>
        private void SetCanExecute(bool canExecute)
        {
            if (this.canExecute == canExecute)
            {
                return;
            }
            this.canExecute = canExecute;
            this.CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
