/*
 * A WPF window that shows a list of templates bound to a TemplateListViewModel and lets the user
 * insert the selected one or finish the interaction. Two routed commands are enabled only while a
 * view model and a selection exist. InsertTemplate hands the view model to its InsertCommand,
 * while InsertTemplateAndClose and the list double-click set IsDone with the selection kept. The
 * cancel button, a window close that nothing else finished, and the job subsystem's completing and
 * deactivating notifications clear SelectedTemplate before setting IsDone. Every handler brackets
 * its work with start and stop trace events and turns an exception into a trace error plus a
 * status message or a Close.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Solridex.InScribe.Subsystems.Job;


namespace Solridex.InScribe.Windows.Templates {
  /// <summary>
  /// Interaction logic for TemplateListWindow.xaml
  /// </summary>
  public partial class TemplateListWindow : Window, IJobSubsystemSink {
    #region Fields (1) 

    /// <summary>
    /// Named after the runtime type's full name, so trace listeners can be configured per window
    /// class.
    /// </summary>
    TraceSource traceSource;

    #endregion Fields 

    #region Properties (1) 
    /// <summary>
    /// Default value is null with no change callback, so until a view model is assigned both
    /// CanExecute handlers report false.
    /// </summary>
    public static readonly DependencyProperty TemplateListViewModelProperty = DependencyProperty.Register(
     "TemplateListViewModel",
     typeof(TemplateListViewModel),
     typeof(TemplateListWindow),
     new PropertyMetadata(null/*PropertyChangedCallback*/)
     );

    /// <summary>
    /// Static and shared by every instance; the CanExecute and Executed handlers below apply only
    /// where command bindings route these commands to this window.
    /// </summary>
    public static RoutedCommand InsertTemplate = new RoutedCommand("Insert Template", typeof(TemplateListWindow));
    public static RoutedCommand InsertTemplateAndClose = new RoutedCommand("Insert Template and Close", typeof(TemplateListWindow));

    /// <summary>
    /// The TemplateListViewModel to use for this Window.  This ViewModel is
    /// the target for any commands that occur in this window.
    /// </summary>
    public new TemplateListViewModel TemplateListViewModel {
      // GetValue returns object; the cast yields null while the property is unset.
      get { return (TemplateListViewModel)GetValue(TemplateListViewModelProperty); }
      set { SetValue(TemplateListViewModelProperty, value); }
    }

    #endregion Properties 

    #region Constructors (1) 

    /// <summary>
    /// Constructor
    /// </summary>
    public TemplateListWindow() {
      traceSource = new TraceSource(GetType().FullName);
      InitializeComponent();
    }

    #endregion Constructors 

    #region Methods (8) 

    // Private Methods (1) 

    /// <summary>
    /// Window_Loaded
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Window_Loaded(object sender, RoutedEventArgs e) {
      traceSource.TraceEvent(TraceEventType.Start, 0, "Window_Loaded");
      try {
        // Puts keyboard focus on lbTemplates once the window is shown; a failure is only traced.
        lbTemplates.Focus();
      } catch (Exception exc) {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Window_Loaded: {0}", exc);
      }finally {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    // Protected Methods (1) 

    /// <summary>
    /// OnClosed
    /// </summary>
    /// <param name="e"></param>
    protected override void OnClosed(EventArgs e) {
      // base.OnClosed runs first, so Closed subscribers see the view model before IsDone is forced
      // below.
      base.OnClosed(e);


      traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
      try {
        // Only an unfinished interaction counts as cancelled. After InsertTemplateAndClose has set
        // IsDone, this guard keeps the chosen template from being cleared when the window later
        // closes. A null view model throws here and is only traced.
        if (!TemplateListViewModel.IsDone) {
          TemplateListViewModel.SelectedTemplate = null;
          TemplateListViewModel.IsDone = true;
        }
      } catch (Exception exc) {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", exc);
      } finally {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    // Private Methods (6) 

    /// <summary>
    /// InsertTemplate_CanExecute
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void InsertTemplate_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
      try {
        // Enabled only with both a view model and a selection: no view model gives false, a view
        // model with SelectedTemplate null gives false, anything else gives true.
        if (TemplateListViewModel == null) {
          e.CanExecute = false;
        } else if (TemplateListViewModel.SelectedTemplate == null) {
          e.CanExecute = false;
        } else {
          e.CanExecute = true;
        }
      } catch (Exception exc) {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in InsertTemplate_CanExecute: {0}", exc);
        // Any exception while checking leaves the command disabled instead of propagating.
        e.CanExecute = false;
      }
    }

    /// <summary>
    /// InsertTemplate_Executed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void InsertTemplate_Executed(object sender, ExecutedRoutedEventArgs e) {
      traceSource.TraceEvent(TraceEventType.Start, 0, "InsertTemplate_Executed");
      try {
        // The whole view model is the command parameter. Any exception from the command, or from a
        // missing command, lands in the catch, which traces it and shows a status message.
        TemplateListViewModel.InsertCommand.Execute(TemplateListViewModel);
      } catch (Exception exc) {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in InsertTemplate_Executed: {0}", exc);
        TemplateListViewModel.StatusMessage = "Unable to Insert Template.";
      } finally {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    /// <summary>
    /// InsertTemplateAndClose_CanExecute
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void InsertTemplateAndClose_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
      try {
        if (TemplateListViewModel == null) {
          e.CanExecute = false;
        } else if (TemplateListViewModel.SelectedTemplate == null) {
          e.CanExecute = false;
        } else {
          e.CanExecute = true;
        }
      } catch (Exception exc) {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in InsertTemplateAndClose_CanExecute: {0}", exc);
        e.CanExecute = false;
      }
    }

    /// <summary>
    /// InsertTemplateAndClose_Executed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void InsertTemplateAndClose_Executed(object sender, ExecutedRoutedEventArgs e) {
      traceSource.TraceEvent(TraceEventType.Start, 0, "InsertTemplateAndClose_Executed");
      try {
        // Does not call InsertCommand; it only sets IsDone and leaves SelectedTemplate as chosen.
        TemplateListViewModel.IsDone = true;
      } catch (Exception exc) {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in InsertTemplateAndClose_Executed: {0}", exc);
        TemplateListViewModel.StatusMessage = "Unable to Insert Template.";
      } finally {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    /// <summary>
    /// Button_Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Button_Click(object sender, RoutedEventArgs e) {
      traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");
      try {
        // The selection is cleared before IsDone, so when the IsDone change is raised the
        // selection is already null.
        TemplateListViewModel.SelectedTemplate = null;
        TemplateListViewModel.IsDone = true;
      } catch (Exception exc) {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", exc);
        // If the view model cannot be updated, closing the window is the fallback; OnClosed then
        // tries the same cancel and traces its own failure.
        Close();
      } finally {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    /// <summary>
    /// ListBox_MouseDoubleClick
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
      traceSource.TraceEvent(TraceEventType.Start, 0, "ListBox_MouseDoubleClick");
      try {
        // Goes through the routed command with this window as target, so the double-click takes
        // the same path as any other InsertTemplateAndClose invocation.
        InsertTemplateAndClose.Execute(null, this);
      } catch (Exception exc) {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ListBox_MouseDoubleClick: {0}", exc);
        TemplateListViewModel.StatusMessage = "Unable to Insert Template.";
      } finally {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    #endregion Methods

    /// <summary>
    /// Ends the picker as cancelled and returns a result that is already complete: true after the
    /// view model update, false if it threw. In the false case the window is closed, and the
    /// finally still writes the stop trace before the catch's return takes effect.
    /// </summary>
    Task<bool> IJobSubsystemSink.CompletingJobAsync(Subsystems.Job.JobSubsystem subsystem, Subsystems.Job.Job job, CancellationToken cancellationToken) {
      traceSource.TraceEvent(TraceEventType.Start, 0, "CompletingJobAsync");
      try {
        TemplateListViewModel.SelectedTemplate = null;
        TemplateListViewModel.IsDone = true;
      } catch (Exception exc) {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in CompletingJobAsync: {0}", exc);
        Close();
        return Task.FromResult(false);
      } finally {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
      return Task.FromResult(true);
    }

    /// <summary>
    /// Notifications this window does not act on return an already completed task.
    /// </summary>
    Task IJobSubsystemSink.AddingJobAsync(JobSubsystem subsystem, Subsystems.Job.Job job) {
      return Task.FromResult(0);
    }

    Task IJobSubsystemSink.RemovingJobAsync(JobSubsystem subsystem, Subsystems.Job.Job job) {
      return Task.FromResult(0);
    }

    Task IJobSubsystemSink.ActivatingJobAsync(JobSubsystem subsystem, Subsystems.Job.Job job, CancellationToken cancellationToken) {
      return Task.FromResult(0);
    }

    Task IJobSubsystemSink.ActivatingJobFailedAsync(JobSubsystem subsystem, Subsystems.Job.Job job, CancellationToken cancellationToken) {
      return Task.FromResult(0);
    }

    Task IJobSubsystemSink.ActivatedJobAsync(JobSubsystem subsystem, Subsystems.Job.Job job, CancellationToken cancellationToken) {
      return Task.FromResult(0);
    }

    /// <summary>
    /// Cancels the picker like CompletingJobAsync, but the returned task carries no value, so a
    /// failure shows only as the trace entry and the window closing.
    /// </summary>
    Task IJobSubsystemSink.DeactivatingJobAsync(JobSubsystem subsystem, Subsystems.Job.Job job) {
      traceSource.TraceEvent(TraceEventType.Start, 0, "DeactivatingJobAsync");
      try {
        TemplateListViewModel.SelectedTemplate = null;
        TemplateListViewModel.IsDone = true;
      } catch (Exception exc) {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DeactivatingJobAsync: {0}", exc);
        Close();
      } finally {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
      return Task.FromResult(0);
    }

    Task IJobSubsystemSink.CompletedJobAsync(JobSubsystem subsystem, Subsystems.Job.Job job, CancellationToken cancellationToken) {
      return Task.FromResult(0);
    }

    Task IJobSubsystemSink.UncompletedJobAsync(JobSubsystem jobSubsystem, Subsystems.Job.Job job) {
      return Task.FromResult(0);
    }

    /// <summary>
    /// Every job is allowed to queue: the answer is always true.
    /// </summary>
    Task<bool> IJobSubsystemSink.QueuingJobAsync(JobSubsystem jobSubsystem, Subsystems.Job.Job uploadJob, CancellationToken cancellationToken) {
      return Task.FromResult(true);
    }
  }
}
