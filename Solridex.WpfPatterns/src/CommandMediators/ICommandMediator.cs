using System.Windows;
using System.Windows.Input;

namespace Solridex.WpfPatterns.CommandMediators
{
    /// <summary>
    /// CommandMediators are used to support the
    /// WPF Command Pattern.
    /// 
    /// CommandMediators add behavior pertaining to the mediator
    /// pattern, of Control doing something, that regards the UI element
    /// which created it, and the command (which we want to work with data).
    /// 
    /// These mediators are intended to help, primarily the UI layer, to interact
    /// with data using the command patterns, for example prompting the user
    /// for context when creating new data elements and using the results in the Command.
    /// </summary>
    public interface ICommandMediator
    {
        /// <summary>
        /// Lets the mediator decide CanExecute for the command it supports.
        /// </summary>
        void OnCanExecute(CanExecuteRoutedEventArgs e);
    }
}
