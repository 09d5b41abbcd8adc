/*
 * Hosts the prior-transcription search window for a PriorTranscriptionsViewModel supplied through
 * a dependency property. The constructor builds a chain of command mediators that read that
 * property each time they run, and each routed command's CanExecute handler defers to one of them.
 * If a mediator throws, the handler disables the command. Executed handlers pass the view model to
 * its own command and turn a failure into a status message. Closing the window, pressing Cancel
 * and deactivation of a job all clear the selected result and set IsDone. The other job-subsystem
 * callbacks return completed tasks.
 */
namespace Solridex.InScribe.Windows.PriorTranscriptions {
	using Subsystems.Job;
	using System;
	using System.Diagnostics;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Windows;
	using System.Windows.Input;
	using ViewModels;

	using Solridex.WpfPatterns.CommandMediators;
	using Extensions;

	/// <summary>
	/// Interaction logic for PriorTranscriptionsWindow.xaml
	/// </summary>
	public partial class PriorTranscriptionsWindow: Window, IJobSubsystemSink {

		#region Constructors

		/// <summary>
		/// The mediator fields are readonly, so they can only be assigned here. They are set before
		/// InitializeComponent, so they are in place before the window's controls are created.
		/// </summary>
		public PriorTranscriptionsWindow() {
			// Named after the full type name, so trace configuration can target this window by
			// that name.
			traceSource = new TraceSource(this.GetType().FullName);

			// Source the ViewModel
			var hasViewModel = CommandMediatorFactory.Create<PriorTranscriptionsViewModel>(() => this.PriorTranscriptionsViewModel);

			//CanSearch
			var canSearch =
				CommandMediatorFactory.Filter<PriorTranscriptionsViewModel>(hasViewModel, vm =>
					vm.IsSearching != true &&
					((vm.ByPatient && vm.HasPatient == true) ||
					(vm.ByAuthor && vm.HasAuthor == true) ||
					(vm.ByDocumentType && vm.HasDocumentType == true)));

			//SelectedSearchResult
			var selectedSearchResult =
				CommandMediatorFactory.Extend<PriorTranscriptionsViewModel, TranscriptionViewModel>(hasViewModel, vm => vm.SelectedSearchResult);

			//NonArchive
			var nonArchiveTranscription =
				CommandMediatorFactory.Filter<PriorTranscriptionsViewModel, TranscriptionViewModel>(selectedSearchResult, (vm, result) =>
					result.IsArchived != true);

			//CanCorrect
			var canCorrectNonArchive =
				CommandMediatorFactory.Filter<PriorTranscriptionsViewModel, TranscriptionViewModel>(nonArchiveTranscription,
					(vm, result) => vm.CanCorrect);

			//CanAppend
			var hasResultsWithNoJob =
				CommandMediatorFactory.Filter<PriorTranscriptionsViewModel, TranscriptionViewModel>(selectedSearchResult, (vm, result) => vm.IsJobAppended != true && vm.IsFilteredByPatient == true);

			// CanUnappend
			var isJobAppended = CommandMediatorFactory.Filter<PriorTranscriptionsViewModel>(hasViewModel, vm => vm.IsJobAppended == true);

			//CanViewTranscription
			var canViewNonArchiveTranscription =
				CommandMediatorFactory.Filter<PriorTranscriptionsViewModel, TranscriptionViewModel>(nonArchiveTranscription,
					(vm, result) =>
						vm.ViewWithTemplate ? result.PreviewURL != null : result.ContentVersionFormatURL != null);

			// Each Filter narrows the mediator it wraps, and Extend adds the selected search
			// result. Search needs IsSearching not true and at least one enabled criterion with a
			// value. For example, ByAuthor true with HasAuthor true and IsSearching null enables
			// it, because null is not true. View and Correct both need a non-archived selection.
			// View also needs PreviewURL when ViewWithTemplate is set, otherwise
			// ContentVersionFormatURL; Correct also needs CanCorrect. Append needs a selection, no
			// appended job, and a patient filter. Unappend only needs IsJobAppended.
			canSearchCommandMediator = canSearch;
			canViewTranscriptionCommandMediator = canViewNonArchiveTranscription;
			canCorrectCommandMediator = canCorrectNonArchive;
			canAppendCommandMediator = hasResultsWithNoJob;
			canUnappendCommandMediator = isJobAppended;

			this.InitializeComponent();
		}

		#endregion

		#region DependencyProperty

		/// <summary>
		/// The default is null, so handlers that run before a view model is assigned throw, and
		/// their catch blocks log the exception.
		/// </summary>
		public static readonly DependencyProperty PriorTranscriptionsViewModelProperty = DependencyProperty.Register(
		   "PriorTranscriptionsViewModel", typeof(PriorTranscriptionsViewModel), typeof(PriorTranscriptionsWindow), new PropertyMetadata(null));

		#endregion DependencyProperty

		#region Public Properties

		/// <summary>
		/// Only GetValue and SetValue are used, so values set by bindings or styles, which skip
		/// this wrapper, still reach the same storage.
		/// </summary>
		public PriorTranscriptionsViewModel PriorTranscriptionsViewModel {
			get {
				return (PriorTranscriptionsViewModel)GetValue(
				   PriorTranscriptionsViewModelProperty);
			}
			set {
				SetValue(PriorTranscriptionsViewModelProperty, value);
			}
		}

		#endregion Public Properties

		#region Event Overrides

		/// <summary>
		/// base.OnClosed runs first, and any failure after it is only logged, so closing always
		/// finishes.
		/// </summary>
		protected override void OnClosed(EventArgs e) {

			base.OnClosed(e);

			traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
			try {

				// Runs only while IsDone is false. A window closed by Cancel or by job
				// deactivation, which already set IsDone, keeps its selection untouched.
				if (PriorTranscriptionsViewModel.IsDone == false) {
					// Cleared before IsDone is set, so the selection is already null when the
					// IsDone change is announced.
					PriorTranscriptionsViewModel.SelectedSearchResult = null;
					PriorTranscriptionsViewModel.IsDone = true;
				}

			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", "OnClosed", ex);
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		#endregion Event Overrides

		#region CommandHandlers

		/// <summary>
		/// If the mediator throws, for example because no view model is set yet, the command is
		/// reported as unavailable and the error is logged.
		/// </summary>
		void SearchTranscriptions_CanExecute(object sender, CanExecuteRoutedEventArgs e) {

			try {
				this.canSearchCommandMediator.OnCanExecute(e);
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", "SearchTranscriptions_CanExecute", ex);
				e.CanExecute = false;
			}
		}

		/// <summary>
		/// Passes the view model as the command parameter. A failure is logged and shown to the
		/// user through StatusMessage rather than rethrown.
		/// </summary>
		void SearchTranscriptions_Executed(object sender, ExecutedRoutedEventArgs e) {
			traceSource.TraceEvent(TraceEventType.Start, 0, "SearchTranscriptions_Executed");
			try {
				this.PriorTranscriptionsViewModel.SearchCommand.Execute(PriorTranscriptionsViewModel);
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", "SearchTranscriptions_Executed", ex);
				PriorTranscriptionsViewModel.StatusMessage = "Unable to Search Prior Transcriptions.";
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Same fallback as the search check: any exception disables the command.
		/// </summary>
		void ViewTranscription_CanExecute(object sender, CanExecuteRoutedEventArgs e) {

			try {
				this.canViewTranscriptionCommandMediator.OnCanExecute(e);
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", "ViewTranscription_CanExecute", ex);
				e.CanExecute = false;
			}
		}

		/// <summary>
		/// Forwards to the view model's ViewCommand. Failures become a status message.
		/// </summary>
		void ViewTranscription_Executed(object sender, ExecutedRoutedEventArgs e) {
			traceSource.TraceEvent(TraceEventType.Start, 0, "ViewTranscription_Executed");
			try {
				this.PriorTranscriptionsViewModel.ViewCommand.Execute(PriorTranscriptionsViewModel);
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", "ViewTranscription_Executed", ex);
				PriorTranscriptionsViewModel.StatusMessage = "Unable to View Transcriptions.";
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// The mediator behind this check needs a selected result, no appended job, and a patient
		/// filter.
		/// </summary>
		void AppendTranscription_CanExecute(object sender, CanExecuteRoutedEventArgs e) {

			try {
				this.canAppendCommandMediator.OnCanExecute(e);
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", "AppendTranscription_CanExecute", ex);
				e.CanExecute = false;
			}
		}

		/// <summary>
		/// Forwards to AppendCommand. Failures become a status message.
		/// </summary>
		void AppendTranscription_Executed(object sender, ExecutedRoutedEventArgs e) {
			traceSource.TraceEvent(TraceEventType.Start, 0, "AppendTranscription_Executed");
			try {
				this.PriorTranscriptionsViewModel.AppendCommand.Execute(PriorTranscriptionsViewModel);
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", "AppendTranscription_Executed", ex);
				PriorTranscriptionsViewModel.StatusMessage = "Unable to Append Transcription.";
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Enabled only while the view model reports an appended job.
		/// </summary>
		void RemoveAppend_CanExecute(object sender, CanExecuteRoutedEventArgs e) {

			try {
				this.canUnappendCommandMediator.OnCanExecute(e);
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", "RemoveAppend_CanExecute", ex);
				e.CanExecute = false;
			}
		}

		/// <summary>
		/// Forwards to UnappendCommand. Failures become a status message.
		/// </summary>
		void RemoveAppend_Executed(object sender, ExecutedRoutedEventArgs e) {
			traceSource.TraceEvent(TraceEventType.Start, 0, "RemoveAppend_Executed");
			try {
				this.PriorTranscriptionsViewModel.UnappendCommand.Execute(PriorTranscriptionsViewModel);
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", "RemoveAppend_Executed", ex);
				PriorTranscriptionsViewModel.StatusMessage = "Unable to Unappend Transcription.";
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Needs a non-archived selection and CanCorrect.
		/// </summary>
		void RetrieveAndCorrect_CanExecute(object sender, CanExecuteRoutedEventArgs e) {

			try {
				this.canCorrectCommandMediator.OnCanExecute(e);
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", "RetrieveAndCorrect_CanExecute", ex);
				e.CanExecute = false;
			}
		}

		/// <summary>
		/// Forwards to CorrectCommand. Failures become a status message.
		/// </summary>
		void RetrieveAndCorrect_Executed(object sender, ExecutedRoutedEventArgs e) {
			traceSource.TraceEvent(TraceEventType.Start, 0, "RetrieveAndCorrect_Executed");
			try {
				this.PriorTranscriptionsViewModel.CorrectCommand.Execute(PriorTranscriptionsViewModel);
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", "RetrieveAndCorrect_Executed", ex);
				PriorTranscriptionsViewModel.StatusMessage = "Unable to Retrieve And Correct Transcription.";
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		#endregion CommandHandlers

		#region Event Handlers

		/// <summary>
		/// Cancels by clearing the selection and then marking the view model done, the same as
		/// OnClosed does.
		/// </summary>
		void CancelButton_Click(object sender, RoutedEventArgs e) {
			traceSource.TraceEvent(TraceEventType.Start, 0, "CancelButtonClick");
			try {

				this.PriorTranscriptionsViewModel.SelectedSearchResult = null;
				this.PriorTranscriptionsViewModel.IsDone = true;

			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", "CancelButtonClick", ex);
				// If the view model cannot be updated, the window is closed directly instead.
				Close();
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Because this handler is async void, exceptions are caught here, both before and after
		/// the await. Focus moves to the selected item only when the grid is shown and has results.
		/// </summary>
		async void Window_Loaded(object sender, RoutedEventArgs e) {
			traceSource.TraceEvent(TraceEventType.Start, 0, "Window_Loaded");
			try {

				if (dataGrid.Visibility == Visibility.Visible && PriorTranscriptionsViewModel.SearchResults != null && PriorTranscriptionsViewModel.SearchResults.Count > 0) {

					await dataGrid.SetFocusToItemAsync(PriorTranscriptionsViewModel.SelectedSearchResult);

				}

			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", "Window_Loaded", ex);
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Repeats the Loaded focus step, because the grid may become visible, or get results,
		/// after the window has loaded.
		/// </summary>
		async void dataGrid_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
			traceSource.TraceEvent(TraceEventType.Start, 0, "dataGrid_IsVisibleChanged");
			try {
				
				if (dataGrid.Visibility == Visibility.Visible && PriorTranscriptionsViewModel.SearchResults != null && PriorTranscriptionsViewModel.SearchResults.Count > 0) {

					await dataGrid.SetFocusToItemAsync(PriorTranscriptionsViewModel.SelectedSearchResult);

				}

			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", "dataGrid_IsVisibleChanged", ex);
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		#endregion Event Handlers


		#region Fields

		/// <summary>
		/// Assigned once, as the first step of the constructor, and used by every handler for
		/// Start, Stop and Error events.
		/// </summary>
		TraceSource traceSource;

		#endregion

		#region CommandMediators
		/// <summary>
		/// Built in the constructor from one shared source that reads PriorTranscriptionsViewModel
		/// on each query, so a new view model is picked up without rebuilding them.
		/// </summary>
		readonly ICommandMediator canSearchCommandMediator;
		readonly ICommandMediator canViewTranscriptionCommandMediator;
		readonly ICommandMediator canCorrectCommandMediator;
		readonly ICommandMediator canAppendCommandMediator;
		readonly ICommandMediator canUnappendCommandMediator;
		#endregion CommandMediators


		#region Commands
		/// <summary>
		/// Static and owned by this window type, so each instance shares the same command objects.
		/// </summary>
		public static RoutedCommand SearchTranscriptions = new RoutedCommand("Search Transcriptions", typeof(PriorTranscriptionsWindow));


		public static RoutedCommand AppendTranscription = new RoutedCommand("Append Transcription", typeof(PriorTranscriptionsWindow));
		public static RoutedCommand RemoveAppend = new RoutedCommand("Remove Append", typeof(PriorTranscriptionsWindow));

		public static RoutedCommand RetrieveAndCorrect = new RoutedCommand("Retrieve and Correct", typeof(PriorTranscriptionsWindow));

		public static RoutedCommand ViewTranscription = new RoutedCommand("View Transcription", typeof(PriorTranscriptionsWindow));
		#endregion Commands



		#region Interface Implementations

		#region IJobSubsystemSink

		/// <summary>
		/// Adding a job needs no work here, so an already completed task is returned.
		/// </summary>
		Task IJobSubsystemSink.AddingJobAsync(JobSubsystem subsystem, Job job) {
			return Task.FromResult(0);
		}

		Task IJobSubsystemSink.RemovingJobAsync(JobSubsystem subsystem, Job job) {
			return Task.FromResult(0);
		}

		Task IJobSubsystemSink.ActivatingJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken) {
			return Task.FromResult(0);
		}

		Task IJobSubsystemSink.ActivatingJobFailedAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken) {
			return Task.FromResult(0);
		}

		Task IJobSubsystemSink.ActivatedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken) {
			return Task.FromResult(0);
		}

		/// <summary>
		/// Reacts to job deactivation the same way Cancel does: the selection is cleared and the
		/// view model is marked done. The returned task is already complete.
		/// </summary>
		Task IJobSubsystemSink.DeactivatingJobAsync(JobSubsystem subsystem, Job job) {
			traceSource.TraceEvent(TraceEventType.Start, 0, "DeactivatingJobAsync");
			try {

				PriorTranscriptionsViewModel.SelectedSearchResult = null;
				PriorTranscriptionsViewModel.IsDone = true;

			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", "DeactivatingJobAsync", ex);
				// If the view model cannot be updated, the window closes itself.
				this.Close();
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
			return Task.FromResult(0);
		}

		/// <summary>
		/// Answers true without looking at the job.
		/// </summary>
		Task<bool> IJobSubsystemSink.CompletingJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken) {
			return Task.FromResult(true);
		}

		/// <summary>
		/// Completion needs no work here.
		/// </summary>
		Task IJobSubsystemSink.CompletedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken) {
			return Task.FromResult(0);
		}

		Task IJobSubsystemSink.UncompletedJobAsync(JobSubsystem jobSubsystem, Job job) {
			return Task.FromResult(0);
		}

		/// <summary>
		/// Answers true for any queued job without looking at it.
		/// </summary>
		Task<bool> IJobSubsystemSink.QueuingJobAsync(JobSubsystem jobSubsystem, Job uploadJob, CancellationToken cancellationToken) {
			return Task.FromResult(true);
		}

		#endregion

		#endregion
	}
}
