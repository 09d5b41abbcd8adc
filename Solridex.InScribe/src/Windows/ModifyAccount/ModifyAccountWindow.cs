/*
 * Code-behind for the account-editing window. The Modify Account routed command is enabled through
 * a CanModifyAccountCommandMediator that reads this window's view model when it is queried, and
 * running the command forwards to the view model's own ModifyAccountCommand. Loading focuses the
 * first-name field, and both the button and closing the window mark the view model done. Failures
 * are traced and then shown through ModifyAccountErrorMessage or handled by closing the window.
 */
using Solridex.InScribe.Windows.ModifyAccount.CommandMediators;
using Solridex.WpfPatterns.CommandMediators;
using System.CodeDom.Compiler;
using System;
using System.Windows;
using System.Windows.Input;
using System.Diagnostics;

namespace Solridex.InScribe.Windows.ModifyAccount
{
  /// <summary>
  /// Interaction logic for ModifyAccountWindow.xaml
  /// </summary>
  public partial class ModifyAccountWindow
  {
    /// <summary>
    /// This routed command is separate from the view model's ModifyAccountCommand property of the
    /// same name, and the Executed handler below links the two.
    /// </summary>
    public static RoutedCommand ModifyAccountCommand = new RoutedCommand("Modify Account", typeof(ModifyAccountWindow));

    private readonly TraceSource traceSource;
    private readonly ICommandMediator canModifyAccountCommandMediator;

    public static readonly DependencyProperty ModifyAccountViewModelProperty =
      DependencyProperty.Register("ModifyAccountViewModel", typeof(ModifyAccountViewModel), typeof(ModifyAccountWindow));

    public ModifyAccountViewModel ModifyAccountViewModel
    {
      get { return (ModifyAccountViewModel)GetValue(ModifyAccountViewModelProperty); }
      set { SetValue(ModifyAccountViewModelProperty, value); }
    }

    public ModifyAccountWindow()
    {
      traceSource = new TraceSource(GetType().FullName);
      // The mediator keeps this window and reads ModifyAccountViewModel on each query, so it can
      // be created before the view model is assigned.
      canModifyAccountCommandMediator = new CanModifyAccountCommandMediator(this);
      InitializeComponent();
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, "Window_Loaded");

      try
      {
        firstName.Focus();
      }
      catch (Exception exception)
      {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Window_Loaded: {0}", exception);
        ModifyAccountViewModel.ModifyAccountErrorMessage = "Unable to Load Window.";
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    protected override void OnClosed(EventArgs e)
    {
      base.OnClosed(e);

      traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");

      try
      {
        // Only IsDone is set here; unlike in the patient search window, no field is cleared on
        // close, and a view model already marked done is left as it is.
        if (!ModifyAccountViewModel.IsDone)
        {
          ModifyAccountViewModel.IsDone = true;
        }
      }
      catch (Exception exception)
      {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", exception);
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    private void ModifyAccountCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      try
      {
        canModifyAccountCommandMediator.OnCanExecute(e);
      }
      catch (Exception exception)
      {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ModifyAccountCommand_CanExecute: {0}", exception);
        e.CanExecute = false;
      }
    }

    private void ModifyAccountCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, "ModifyAccountCommand_Executed");

      try
      {
        // The view model's command runs with a null parameter, and its own CanExecute is not
        // called here.
        ModifyAccountViewModel.ModifyAccountCommand.Execute(null);
      }
      catch (Exception exception)
      {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ModifyAccountCommand_Executed: {0}", exception);
        ModifyAccountViewModel.ModifyAccountErrorMessage = "Unable to Modify Account.";
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");

      try
      {
        ModifyAccountViewModel.IsDone = true;
      }
      catch (Exception exception)
      {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", exception);
        // If IsDone cannot be set, the window is closed directly, and OnClosed then tries once
        // more to mark the view model done.
        Close();
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }
  }
}
