/*
 * Provides the code-behind for a WPF window that searches for associates, pages through the
 * results and lets the user pick one from either a client result grid or a benchmark result grid.
 * The constructor builds command mediators over the AssociateSearchViewModel dependency property,
 * and each CanExecute handler chains one or more of them before checking the matching view-model
 * command. Executed handlers hand the work to commands on the view model or set properties on it
 * directly, and failures go to a TraceSource and to StatusMessage. When the view model raises
 * IsSearchComplete, the handler moves keyboard focus to the grid that matches
 * UseBenchmarkSearchResult. The window signals its outcome by setting IsDone: with a selection
 * left in place after a pick, or with both selections cleared after a cancel or a close.
 */
namespace Solridex.InScribe.Windows.Associates
{
    using Solridex.InScribe.Extensions;
    using Solridex.WpfPatterns.CommandMediators;
    using System;
    using System.Diagnostics;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;

    public partial class AssociateSearchWindow : Window
    {
        /// <summary>
        /// Routed commands are owned by this window type, so XAML command bindings attach the
        /// CanExecute/Executed handler pairs below, and key and mouse handlers raise them with this
        /// window as the target.
        /// </summary>
        public static RoutedCommand SearchAssociates = new RoutedCommand("Search for Associates", typeof(AssociateSearchWindow));
        public static RoutedCommand SelectAssociate = new RoutedCommand("Select Associate", typeof(AssociateSearchWindow));
        public static RoutedCommand SetCity = new RoutedCommand("Set City", typeof(AssociateSearchWindow));
        public static RoutedCommand SetState = new RoutedCommand("Set State", typeof(AssociateSearchWindow));
        public static RoutedCommand SetZipCode = new RoutedCommand("Set Zip Code", typeof(AssociateSearchWindow));
        public static RoutedCommand NextPage = new RoutedCommand("Next Page", typeof(AssociateSearchWindow));
        public static RoutedCommand PreviousPage = new RoutedCommand("Previous Page", typeof(AssociateSearchWindow));

        /// <summary>
        /// Identifies the <see cref="AssociateSearchViewModel"/> dependency property.
        /// </summary>
		public static readonly DependencyProperty AssociateSearchViewModelProperty = DependencyProperty.Register(
			"AssociateSearchViewModel",
			typeof(AssociateSearchViewModel),
			typeof(AssociateSearchWindow),
			new PropertyMetadata(null));

		/// <summary>
		/// Holds the view model that every command, mediator and focus step reads, since each
		/// mediator's getter closes over this property.
		/// </summary>
		public AssociateSearchViewModel AssociateSearchViewModel
        {
			get
			{
				return (AssociateSearchViewModel)GetValue(AssociateSearchViewModelProperty);
			}
			set
			{
				// Assigning through this setter moves the PropertyChanged subscription from the
				// old view model to the new one, so only one view model at a time drives focus
				// changes; null on either side just skips that half.
				var oldValue = (AssociateSearchViewModel)GetValue(AssociateSearchViewModelProperty);

				if (oldValue != null)
				{
					oldValue.PropertyChanged -= AssociateSearchViewModel_PropertyChanged;
				}

				if (value != null)
				{
					value.PropertyChanged += AssociateSearchViewModel_PropertyChanged;
				}

				// The subscription is updated before SetValue, so the handler is already attached
				// when the new value becomes visible.
				SetValue(AssociateSearchViewModelProperty, value);
			}
        }


		/// <summary>
		/// An async void handler that reacts only to IsSearchComplete notifications and ignores
		/// every other property name.
		/// </summary>
		private async void AssociateSearchViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(AssociateSearchViewModel.IsSearchComplete))
			{
				// False here means that when a search finishes with no results, focus stays where
				// the user left it instead of jumping to the last-name box.
				var setDefaultFocus = false;
				await FocusResultsAsync(setDefaultFocus);
			}
		}

        public AssociateSearchWindow()
        {
            // The getter lambda reads AssociateSearchViewModel each time it runs, not once here,
            // so a view model assigned after construction is still seen.
            var hasAssociateSearchViewModel = CommandMediatorFactory
                            .Create<AssociateSearchViewModel>(
								() => AssociateSearchViewModel
							);

			// Client and NewSearchCriteria are taken from the same root, and the SetCity, SetState
			// and SetZipCode handlers require both.
			var hasClientViewModel = CommandMediatorFactory.Extend(hasAssociateSearchViewModel, vm => vm.Client);

			var hasAssociateSearchCriteriaViewModel = CommandMediatorFactory.Extend(hasAssociateSearchViewModel, vm => vm.NewSearchCriteria);

			// Criteria count as valid when any of Code, LastName or FirstName is filled; for
			// example Code null, LastName "" and FirstName "Ann" passes, while City, State or
			// ZipCode alone never does.
			var hasValidSearchCriteriaViewModel = CommandMediatorFactory.Filter(hasAssociateSearchCriteriaViewModel, (vm, cvm) => cvm.Code != null || !String.IsNullOrEmpty(cvm.LastName) || !String.IsNullOrEmpty(cvm.FirstName));

			// IsSearching is nullable, and GetValueOrDefault maps null to false, so an unset flag
			// counts as not searching.
			var isNotSearching = CommandMediatorFactory.Filter(hasAssociateSearchViewModel, vm => !vm.IsSearching.GetValueOrDefault());

			// Selection is checked only on the active result set: with UseBenchmarkSearchResult
			// true, a selected client row does not enable selection.
			var isAssociateSelected = CommandMediatorFactory.Filter(hasAssociateSearchViewModel, vm => vm.UseBenchmarkSearchResult ? vm.SelectedBenchmarkSearchResult != null : vm.SelectedClientSearchResult != null);


			// Criteria and results come from the same source, benchmark or client, chosen by
			// UseBenchmarkSearchResult, so the paging tests below never mix one source's page data
			// with the other's results.
			var hasAssociateSearchCriteriaViewModelAndResults = CommandMediatorFactory.Extend(CommandMediatorFactory.Extend(hasAssociateSearchViewModel, vm => vm.UseBenchmarkSearchResult ? vm.BenchmarkSearchCriteria : vm.ClientSearchCriteria), (vm, c) => vm.UseBenchmarkSearchResult ? vm.BenchmarkSearchResults : vm.PagedClientSearchResults);

			// PageIndex is compared with zero, so the first page (index 0) disables Previous Page
			// and index 1 or higher enables it.
			var hasPreviousPage = CommandMediatorFactory.Filter(hasAssociateSearchCriteriaViewModelAndResults, (vm, c, r) =>  c.PageIndex > 0);

			// A full page enables Next Page: with PageSize 20, a count of 20 enables it and a
			// count of 13 disables it, so a count of exactly PageSize is treated as possibly
			// having more.
			var hasNextPage = CommandMediatorFactory.Filter(hasAssociateSearchCriteriaViewModelAndResults, (vm, c, r) => r.Count >= c.PageSize);

            // Initialize the trace source.
            this.traceSource = new TraceSource(this.GetType().FullName);

            // Save the command mediators.
			this.hasClientCommandMediator = hasClientViewModel;
			this.hasNewSearchCriteriaCommandMediator = hasAssociateSearchCriteriaViewModel;
			this.hasValidSearchCriteriaCommandMediator = hasValidSearchCriteriaViewModel;
			this.isNotSearchingCommandMediator = isNotSearching;
			this.isAssociateSelectedCommandMediator = isAssociateSelected;
			this.hasPreviousPageCommandMediator = hasPreviousPage;
			this.hasNextPageCommandMediator = hasNextPage;

            // The mediator fields and the trace source are assigned before InitializeComponent, so
            // they are set by the time any handler wired in markup runs.
            InitializeComponent();
        }

        /// <summary>
        /// Search is enabled only if three checks pass in order: not already searching, criteria
        /// valid, and a SearchCommand present; each mediator call sets e.CanExecute, and the
        /// handler stops at the first false.
        /// </summary>
        private void SearchAssociates_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                this.isNotSearchingCommandMediator.OnCanExecute(e);

                if (!e.CanExecute)
                {
                    return;
                }

                this.hasValidSearchCriteriaCommandMediator.OnCanExecute(e);

                if (!e.CanExecute)
                {
                    return;
                }

                // The view model's own command is the final gate, so a view model without a
                // SearchCommand leaves the button disabled rather than throwing in the Executed
                // handler.
                if (AssociateSearchViewModel.SearchCommand == null)
                {
                    e.CanExecute = false;
                }
                else
                {
                    e.CanExecute = true;
                }
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SearchAssociates_CanExecute: {0}", exception);
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Runs the view model's SearchCommand with the view model itself as parameter; focus on
        /// the results follows later through the IsSearchComplete notification, not here.
        /// </summary>
        private void SearchAssociates_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SearchAssociates_CanExecute");

            try
            {
                AssociateSearchViewModel.SearchCommand.Execute(AssociateSearchViewModel);
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SearchAssociates_CanExecute: {0}", exception);
                // A failure is shown to the user through StatusMessage rather than rethrown.
                AssociateSearchViewModel.StatusMessage = "Unable to Search Associates.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Selection is decided by the single selection mediator, so any state except a selected
        /// row in the active grid leaves the command disabled.
        /// </summary>
        private void SelectAssociate_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                this.isAssociateSelectedCommandMediator.OnCanExecute(e);

                if (!e.CanExecute)
                {
                    return;
                }
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SelectAssociate_CanExecute: {0}", exception);
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Picking an associate only sets IsDone; the chosen row stays in
        /// SelectedClientSearchResult or SelectedBenchmarkSearchResult, which distinguishes it from
        /// the cancel paths that clear both first.
        /// </summary>
        private void SelectAssociate_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SelectAssociate_Executed");

            try
            {

                AssociateSearchViewModel.IsDone = true;
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SelectAssociate_Executed: {0}", exception);
                AssociateSearchViewModel.StatusMessage = "Unable to Select Associate";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Requires both a Client and NewSearchCriteria, because the Executed handler dereferences
        /// both; the State and ZipCode handlers use the same pair of checks.
        /// </summary>
        private void SetCity_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                this.hasClientCommandMediator.OnCanExecute(e);

                if (!e.CanExecute)
                {
                    return;
                }

                this.hasNewSearchCriteriaCommandMediator.OnCanExecute(e);

                if (!e.CanExecute)
                {
                    return;
                }
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SetCity_CanExecute: {0}", exception);
                e.CanExecute = false;
            }
        }

        private void SetCity_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SetCity_Executed");

            try
            {
                // Copies the client's city into the criteria for the next search; the current
                // results are not changed.
                AssociateSearchViewModel.NewSearchCriteria.City = AssociateSearchViewModel.Client.City;
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SetCity_Executed: {0}", exception);
                AssociateSearchViewModel.StatusMessage = "Unable to Set City.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Same two-step check as SetCity: a Client to copy from and criteria to copy into.
        /// </summary>
        private void SetState_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                this.hasClientCommandMediator.OnCanExecute(e);

                if (!e.CanExecute)
                {
                    return;
                }

                this.hasNewSearchCriteriaCommandMediator.OnCanExecute(e);

                if (!e.CanExecute)
                {
                    return;
                }
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SetState_CanExecute: {0}", exception);
                e.CanExecute = false;
            }
        }

        private void SetState_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SetState_Executed");

            try
            {
                // Copies only State; city and zip code in the criteria keep their current values.
                AssociateSearchViewModel.NewSearchCriteria.State = AssociateSearchViewModel.Client.State;
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SetState_Executed: {0}", exception);
                AssociateSearchViewModel.StatusMessage = "Unable to Set State.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Same Client and NewSearchCriteria requirement as the other Set commands.
        /// </summary>
        private void SetZipCode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                this.hasClientCommandMediator.OnCanExecute(e);

                if (!e.CanExecute)
                {
                    return;
                }

                this.hasNewSearchCriteriaCommandMediator.OnCanExecute(e);

                if (!e.CanExecute)
                {
                    return;
                }
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SetZipCode_CanExecute: {0}", exception);
                e.CanExecute = false;
            }
        }

        private void SetZipCode_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SetZipCodeExecuted");

            try
            {
                // Copies only ZipCode from the client into the new search criteria.
                AssociateSearchViewModel.NewSearchCriteria.ZipCode = AssociateSearchViewModel.Client.ZipCode;
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SetZipCode_Executed: {0}", exception);
                AssociateSearchViewModel.StatusMessage = "Unable to Set Zip Code.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Next Page needs no search in progress, a full current page, and a NextPageCommand on the
        /// view model, checked in that order.
        /// </summary>
        private void NextPage_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                this.isNotSearchingCommandMediator.OnCanExecute(e);

                if (!e.CanExecute)
                {
                    return;
                }

                this.hasNextPageCommandMediator.OnCanExecute(e);

                if (!e.CanExecute)
                {
                    return;
                }

                if (AssociateSearchViewModel.NextPageCommand == null)
                {
                    e.CanExecute = false;
                }
                else
                {
                    e.CanExecute = true;
                }
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in NextPage_CanExecute: {0}", exception);
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Paging is carried out by the view model's NextPageCommand with the view model as
        /// parameter, and a failure reports the same status text as a failed search.
        /// </summary>
        private void NextPage_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "NextPage_Executed");

            try
            {
                AssociateSearchViewModel.NextPageCommand.Execute(AssociateSearchViewModel);
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in NextPage_Executed: {0}", exception);
                AssociateSearchViewModel.StatusMessage = "Unable to Search Associates.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Mirrors NextPage_CanExecute, with the PageIndex &gt; 0 test in place of the full-page
        /// test.
        /// </summary>
        private void PreviousPage_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
             try
            {
                this.isNotSearchingCommandMediator.OnCanExecute(e);

                if (!e.CanExecute)
                {
                    return;
                }

                this.hasPreviousPageCommandMediator.OnCanExecute(e);

                if (!e.CanExecute)
                {
                    return;
                }

                if (AssociateSearchViewModel.PreviousPageCommand == null)
                {
                    e.CanExecute = false;
                }
                else
                {
                    e.CanExecute = true;
                }
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in PreviousPAge_CanExecute: {0}", exception);
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Hands the move back one page to PreviousPageCommand, with the same error handling as
        /// Next Page.
        /// </summary>
        private void PreviousPage_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "PreviousPage_Executed");

            try
            {
                AssociateSearchViewModel.PreviousPageCommand.Execute(AssociateSearchViewModel);
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in PreviousPage_Executed: {0}", exception);
                AssociateSearchViewModel.StatusMessage = "Unable to Search Associates.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Enter in a criteria text box raises the search command with this window as target, so it
        /// goes through the same command binding as the search button.
        /// </summary>
        private void TextBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                switch (e.Key)
                {
                case Key.Return:
                    SearchAssociates.Execute(null, this);
                    // Marking Enter handled stops the text box and the window from processing the
                    // key further; every other key passes through untouched.
                    e.Handled = true;
                    return;
                default:
                    break;
                }
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in TextBox_PreviewKeyDown: {0}", exception);
                // On error the key is left unhandled so normal key processing continues.
                e.Handled = false;
            }
        }

        /// <summary>
        /// Focus goes to the client grid only when client results exist and the client source is
        /// active, else to the benchmark grid under the mirrored condition; otherwise the last-name
        /// box is focused only when setDefaultFocus is true.
        /// </summary>
        private async Task FocusResultsAsync(bool setDefaultFocus)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "FocusResultsAsync");

            try
            {
                if (AssociateSearchViewModel.PagedClientSearchResults != null && AssociateSearchViewModel.PagedClientSearchResults.Count > 0 && !AssociateSearchViewModel.UseBenchmarkSearchResult)
                {
                    // Awaits the grid extension with the currently selected client row, which may
                    // be null if nothing is selected.
                    await associateGrid.SetFocusToItemAsync(AssociateSearchViewModel.SelectedClientSearchResult);
                }
                else if (AssociateSearchViewModel.BenchmarkSearchResults != null && AssociateSearchViewModel.BenchmarkSearchResults.Count > 0 && AssociateSearchViewModel.UseBenchmarkSearchResult)
                {
                    await benchmarkGrid.SetFocusToItemAsync(AssociateSearchViewModel.SelectedBenchmarkSearchResult);
                }
                else if (setDefaultFocus)
                {
                    // With no results to show, the last-name box is the starting point for
                    // entering criteria.
                    this.txtLastName.Focus();
                }
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in TabControl_IsVisibleChanged: {0}", exception);
                // Focus failures are reported through StatusMessage, the same channel the command
                // handlers use.
                AssociateSearchViewModel.StatusMessage = "Unable to Load Associates.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Cancels the search: both selections are cleared before IsDone is set, so nothing is
        /// reported as chosen.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");

            try
            {
                AssociateSearchViewModel.SelectedClientSearchResult = null;
                AssociateSearchViewModel.SelectedBenchmarkSearchResult = null;

                AssociateSearchViewModel.IsDone = true;
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", exception);
                // If the view model cannot be updated, the window is closed directly, and OnClosed
                // then tries to mark the view model done.
                Close();
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }

        }

        /// <summary>
        /// On load, setDefaultFocus is true, so a window opened with no results puts the cursor in
        /// the last-name box, while one opened with existing results focuses the matching grid.
        /// </summary>
        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Window_Loaded");

            try
            {
                var setDefaultFocus = true;
                await FocusResultsAsync(setDefaultFocus);
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Window_Loaded: {0}", exception);
                AssociateSearchViewModel.StatusMessage = "Unable to Load Associates";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }           
        }

        /// <summary>
        /// Enter in a result grid raises SelectAssociate, which needs a selected row in the active
        /// grid before it can run.
        /// </summary>
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.Key)
                {
                    case Key.Return:
                        SelectAssociate.Execute(null, this);
                        // Handling Enter here keeps the grid from processing the key itself.
                        e.Handled = true;
                        return;
                    default:
                        break;
                }
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DataGrid_PreviewKeyDown: {0}", exception);
                e.Handled = false;
            }
        }

        /// <summary>
        /// A double-click selects through the same routed command as Enter.
        /// </summary>
        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "DataGrid");

            try
            {
                SelectAssociate.Execute(null, this);
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DataGrid: {0}", exception);
                AssociateSearchViewModel.StatusMessage = "Unable to Select Associate";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// A close that has not already set IsDone is treated as a cancel: both selections are
        /// cleared and IsDone is set, so the view model always ends in a done state.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            Debug.Assert(e != null);
            // The base close processing runs first; the view model is updated afterward.
            base.OnClosed(e);

            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");

            try
            {
                // The IsDone guard keeps a selection made through SelectAssociate from being
                // cleared when the window then closes.
                if (!AssociateSearchViewModel.IsDone)
                {
                    AssociateSearchViewModel.SelectedClientSearchResult = null;
                    AssociateSearchViewModel.SelectedBenchmarkSearchResult = null;

                    AssociateSearchViewModel.IsDone = true;
                }
            }
            catch (Exception exception)
            {
                // Errors here are only traced, because the window is already closed and has no
                // status line to show them.
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", exception);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

		#region Private Fields

		// Command mediators.
		private ICommandMediator hasClientCommandMediator;
		/// <summary>
		/// Enables a Set command only when the view model has NewSearchCriteria to write into.
		/// </summary>
		private ICommandMediator hasNewSearchCriteriaCommandMediator;
		/// <summary>
		/// Passes when Code, LastName or FirstName is filled in the new criteria.
		/// </summary>
		private ICommandMediator hasValidSearchCriteriaCommandMediator;
		/// <summary>
		/// Blocks search and paging while IsSearching is true.
		/// </summary>
		private ICommandMediator isNotSearchingCommandMediator;
		/// <summary>
		/// Passes when the active result source has a selected row.
		/// </summary>
		private ICommandMediator isAssociateSelectedCommandMediator;
		/// <summary>
		/// Passes when the active criteria's PageIndex is above zero.
		/// </summary>
		private ICommandMediator hasPreviousPageCommandMediator;
		/// <summary>
		/// Passes when the active result count reaches the active criteria's PageSize.
		/// </summary>
		private ICommandMediator hasNextPageCommandMediator;

		/// <summary>
		/// Declares the <see cref="TraceSource"/> field.
		/// </summary>
		private TraceSource traceSource;

		#endregion
	}
}
