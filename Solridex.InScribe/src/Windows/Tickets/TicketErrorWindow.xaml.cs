/*
 * A WPF window that collects ticket details into a TicketViewModel held in a dependency property
 * and submits them. The SubmitTicket routed command is enabled only when the view model exists,
 * reports itself completely specified, has a SubmitTicketCommand and is not already sending.
 * Execution hands the view model to that command, and the status message is set on failure. The
 * button only closes the window, and unlike TicketWindow, closing neither sets Result nor IsDone
 * on the view model.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Tickets {
  /// <summary>
  /// Interaction logic for TicketErrorWindow.xaml
  /// </summary>
  public partial class TicketErrorWindow : Window {

    #region Fields (3) 

    TraceSource traceSource;

    /// <summary>
    /// Default value is null with no change callback, so SubmitTicket stays disabled until a view
    /// model is assigned.
    /// </summary>
    public static new readonly DependencyProperty TicketViewModelProperty = DependencyProperty.Register(
      "TicketViewModel",
      typeof(TicketViewModel),
      typeof(TicketErrorWindow),
      new PropertyMetadata(null/*PropertyChangedCallback*/)
      );

    /// <summary>
    /// Its handlers apply only where command bindings route it to this window.
    /// </summary>
    public static RoutedCommand SubmitTicket = new RoutedCommand("Submit Ticket", typeof(TicketErrorWindow));

    #endregion Fields 

    #region Constructors (1) 

    /// <summary>
    /// Constructor
    /// </summary>
    public TicketErrorWindow() {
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
      // Only the base behaviour runs; the view model is left unchanged on close.
      base.OnClosed(e);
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
        Close();
      } catch (Exception exc) {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", exc);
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
        // Any exception while checking leaves the command disabled.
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
        // The command receives the view model itself as its parameter; on any exception the user
        // sees a fixed failure message instead of an error dialog.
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
