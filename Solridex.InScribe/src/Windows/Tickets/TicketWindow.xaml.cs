/*
 * A WPF window that collects ticket details into a TicketViewModel and submits them through its
 * SubmitTicketCommand. SubmitTicket is gated on four view model conditions. The window also
 * reports the outcome: the cancel button, and a close that nothing else finished, set Result to
 * false and then IsDone to true. Each handler traces start and stop and turns exceptions into a
 * trace error plus a status message or a Close.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Tickets
{
  /// <summary>
  /// Interaction logic for TicketWindow.xaml
  /// </summary>
  public partial class TicketWindow : Window
  {

    #region Fields (3) 

    TraceSource traceSource;

    /// <summary>
    /// Default value is null with no change callback, so SubmitTicket stays disabled until a view
    /// model is set.
    /// </summary>
    public static new readonly DependencyProperty TicketViewModelProperty = DependencyProperty.Register(
      "TicketViewModel",
      typeof(TicketViewModel),
      typeof(TicketWindow),
      new PropertyMetadata(null/*PropertyChangedCallback*/)
      );

    /// <summary>
    /// Static and owned by this type; its handlers apply only where command bindings route it to
    /// this window.
    /// </summary>
    public static RoutedCommand SubmitTicket = new RoutedCommand("Submit Ticket", typeof(TicketWindow));

    #endregion Fields 

    #region Constructors (1) 

    /// <summary>
    /// Constructor
    /// </summary>
    public TicketWindow() {
      traceSource = new TraceSource(GetType().FullName);
      InitializeComponent();
    }

    #endregion Constructors 

    #region Properties (1) 

    /// <summary>
    /// The TicketViewModel to use for this window.  This ViewModel is
    /// the target for any commands that occur in this window.
    /// </summary>
    public new TicketViewModel TicketViewModel {
      get { return (TicketViewModel)GetValue(TicketViewModelProperty); }
      set { SetValue(TicketViewModelProperty, value); }
    }

    #endregion Properties 

    #region Methods (6) 

    // Protected Methods (1) 

    /// <summary>
    /// OnClosed
    /// </summary>
    /// <param name="e"></param>
    protected override void OnClosed(EventArgs e) {
      base.OnClosed(e);


      traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
      try {
        // The guard keeps a ticket that is already finished, for example one whose view model set
        // IsDone after a submit, from having its Result overwritten with false when the window
        // closes. A null view model throws here and is only traced.
        if (!TicketViewModel.IsDone) {
          TicketViewModel.Result = false;
          TicketViewModel.IsDone = true;
        }
      } catch (Exception exc) {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", exc);
      } finally {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }


    // Private Methods (5) 

    /// <summary>
    /// Button_Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Button_Click(object sender, RoutedEventArgs e) {
      traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");
      try {
        // Result is set before IsDone, so when the IsDone change is raised the outcome already
        // reads false.
        TicketViewModel.Result = false;
        TicketViewModel.IsDone = true;
      } catch (Exception exc) {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", exc);
        // If the view model cannot be updated, closing is the fallback, and OnClosed then retries
        // the same cancel.
        Close();
      } finally {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    /// <summary>
    /// SubmitTicket_CanExecute
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SubmitTicket_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
      try {
        if (TicketViewModel == null) {
          e.CanExecute = false;
        } else if (TicketViewModel.IsCompletelySpecified == false) {
          // Checked in order, stopping at the first failure: no view model, not completely
          // specified, no command, or already sending each give false.
          e.CanExecute = false;
        } else if (TicketViewModel.SubmitTicketCommand == null) {
          e.CanExecute = false;
        } else if (TicketViewModel.IsSending == true) {
          e.CanExecute = false;
        } else {
          e.CanExecute = true;
        }
      } catch (Exception exc) {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SubmitTicket_CanExecute: {0}", exc);
        e.CanExecute = false;
      }
    }

    /// <summary>
    /// SubmitTicket_Executed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SubmitTicket_Executed(object sender, ExecutedRoutedEventArgs e) {
      traceSource.TraceEvent(TraceEventType.Start, 0, "SubmitTicket_Executed");
      try {
        // The view model itself is the command parameter; any exception is traced and replaced by
        // a fixed status message.
        TicketViewModel.SubmitTicketCommand.Execute(TicketViewModel);
      } catch (Exception exc) {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SubmitTicket_Executed: {0}", exc);
        TicketViewModel.StatusMessage = "Submit Ticket Failed.";
      } finally {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    /// <summary>
    /// Window_Loaded
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Window_Loaded(object sender, RoutedEventArgs e) {
      traceSource.TraceEvent(TraceEventType.Start, 0, "Window_Loaded");
      try {
        // Focus starts in txtEmail; a failure is only traced.
        txtEmail.Focus();
      } catch (Exception exc) {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Window_Loaded: {0}", exc);
      } finally {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    #endregion Methods 
  }
}
