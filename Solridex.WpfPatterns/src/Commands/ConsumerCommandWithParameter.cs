/*
 * Same ICommand adapter as ConsumerCommand, except that Execute also passes the command parameter
 * to the consumer, next to the producer's current product.
 */
using System;
using System.Windows.Input;

namespace Solridex.WpfPatterns.Commands
{
    internal class ConsumerCommandWithParameter<T> : ICommand
    {
        private IProducer<T> producer;
        private Action<T, object> consumer;
        private bool canExecute;

        public ConsumerCommandWithParameter(
            IProducer<T> producer,
            Action<T, object> consumer)
        {
            this.producer = producer;
            this.consumer = consumer;
            // The initial enabled state is read from the producer here. Later changes arrive
            // through ProductChanged, and CanExecuteChanged is raised only when the state flips.
            canExecute = this.producer.HasProduct;
            this.producer.ProductChanged += this.producer_ProductChanged;
        }

        private void producer_ProductChanged(object sender, EventArgs e)
        {
            bool newCanExecute = producer.HasProduct;
            if (newCanExecute == canExecute) return;
            canExecute = newCanExecute;
            OnCanExecuteChanged();
        }

        /// <summary>
        /// The parameter is ignored, so commands bound with different parameters are enabled or
        /// disabled together.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return canExecute;
        }

        public event EventHandler CanExecuteChanged;

        private void OnCanExecuteChanged()
        {
            if (CanExecuteChanged != null) CanExecuteChanged(this, EventArgs.Empty);
        }

        public void Execute(object parameter)
        {
            if (!canExecute) return;
            if (!producer.HasProduct) return;
            consumer(producer.Product, parameter);
        }
    }
}
