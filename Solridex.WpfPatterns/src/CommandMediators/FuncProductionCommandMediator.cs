using System;
using System.Windows.Input;

namespace Solridex.WpfPatterns.CommandMediators
{
    /// <summary>
    /// The root of a chain: its production is whatever the delegate returns, null meaning "cannot
    /// run".
    /// </summary>
    internal class FuncProductionCommandMediator<T> : IProductionCommandMediator<T>
        where T : class
    {
        private Func<T> func;

        public FuncProductionCommandMediator(Func<T> func)
        {
            this.func = func;
        }

        /// <summary>
        /// Asks the data or service layer to elaborate on a previous layer
        /// (or create from scratch) new information.
        /// </summary>
        /// <returns>A production or null if the data or service layers couldn't produce something.</returns>
        public virtual T Produce()
        {
            return func();
        }

        /// <summary>
        /// Instructs the parameter CanExecuteRoutedEventArgs whether it can be executed at all.
        /// </summary>
        /// <param name="e">The WPF keyboard and mouse event args that are hung off of the control's wiring.</param>
        public void OnCanExecute(CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (func() != null);
        }
    }
}
