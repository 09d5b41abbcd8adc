using System.Windows.Input;

namespace Solridex.WpfPatterns.CommandMediators
{
    /// <summary>
    /// Has no production, only a CanExecute answer, so it cannot be chained with Combine, Extend or
    /// Filter.
    /// </summary>
    internal class TrueCommandMediator : ICommandMediator
    {
        /// <summary>
        /// Instructs the parameter CanExecuteRoutedEventArgs whether it can be executed at all.
        /// </summary>
        /// <param name="e">The WPF keyboard and mouse event args that are hung off of the control's wiring.</param>
        public void OnCanExecute(CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
