/*
 * Asks the user to confirm a workflow override and reports the answer through a shared
 * WorkflowOverrideViewModel. Confirming sets only IsDone, so whatever OverrideLevel the view model
 * holds at that moment stands. The button, or closing the window while IsDone is false, clears
 * OverrideLevel to null before setting IsDone. Every handler wraps its work in Start and Stop
 * trace events and logs any exception.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.WorkflowOverride
{
	/// <summary>
	/// Interaction logic for WorkflowOverrideWindow.xaml
	/// </summary>
	public partial class WorkflowOverrideWindow : Window
	{
		#region Fields

		/// <summary>
		/// Created from the runtime type's full name before InitializeComponent, and shared by
		/// every handler for logging.
		/// </summary>
		private TraceSource traceSource;

		#endregion

		#region Commands

		public static RoutedCommand ConfirmWorkflowOverride = new RoutedCommand("Confirm Workflow Override", typeof(WorkflowOverrideWindow));

		#endregion

		#region Constructors
        public WorkflowOverrideWindow()
        {
			traceSource = new TraceSource(GetType().FullName);
			InitializeComponent();
		}
		#endregion

		#region Dependency Properties

		/// <summary>
		/// Defaults to null; ConfirmWorkflowOverride_CanExecute keeps the command disabled until a
		/// view model is assigned.
		/// </summary>
		public static readonly DependencyProperty WorkflowOverrideViewModelProperty = DependencyProperty.Register("WorkflowOverrideViewModel", typeof(WorkflowOverrideViewModel), typeof(WorkflowOverrideWindow), new PropertyMetadata(null));

		/// <summary>
		/// Backing property for the WorkflowOverrideViewModelProperty dependency property.
		/// </summary>
		/// <value>
		/// The WorkflowOverrideViewModel.
		/// </value>
		public WorkflowOverrideViewModel WorkflowOverrideViewModel
		{
			get {
				return (WorkflowOverrideViewModel)GetValue(WorkflowOverrideViewModelProperty);
			}
			set {
				SetValue(WorkflowOverrideViewModelProperty, value);
			}
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Window.Closed"/> event.
		/// </summary>
		/// <param name="e">A <see cref="T:System.EventArgs"/> that contains the event data.</param>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
			try {
                // Example: the user picks a level but closes the window without confirming, so
                // IsDone is false and OverrideLevel is reset to null. After confirming, IsDone is
                // true and the chosen level is kept.
                if (!WorkflowOverrideViewModel.IsDone) {
                    WorkflowOverrideViewModel.OverrideLevel = null;
                    WorkflowOverrideViewModel.IsDone = true;
                }
            } catch (Exception err) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", err);
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		#endregion

		#region Command Handlers
		private void ConfirmWorkflowOverride_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			try {
				// The only precondition is a view model; no particular OverrideLevel is required
				// for the command to be enabled.
				if (WorkflowOverrideViewModel == null) {
					e.CanExecute = false;
				}
				else {
					e.CanExecute = true;
				}
			} catch (Exception err) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ConfirmWorkflowOverride_CanExecute: {0}", err);
				e.CanExecute = false;
			}
		}

		private void ConfirmWorkflowOverride_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "ConfirmWorkflowOverride_Executed");
			try {
				// OverrideLevel is left as it stands, so the level currently held by the view
				// model becomes the result.
				WorkflowOverrideViewModel.IsDone = true;
			} catch (Exception err) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ConfirmWorkflowOverride_Executed: {0}", err);
				// A failure is reported through StatusMessage instead of a message box, and the
				// window is not closed.
				WorkflowOverrideViewModel.StatusMessage = "Unable to Override Workflow.";
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}
		#endregion
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");
			try {
                // OverrideLevel is cleared before IsDone is set, so anything reacting to IsDone
                // already sees null. The window is closed here only if these assignments throw.
                WorkflowOverrideViewModel.OverrideLevel = null;
                WorkflowOverrideViewModel.IsDone = true;
            } catch (Exception err) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", err);
				Close();
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}
	}
}
