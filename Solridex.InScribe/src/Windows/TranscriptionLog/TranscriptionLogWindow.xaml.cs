/*
 * Hosts the transcription log search window: it binds a TranscriptionLogViewModel through a
 * dependency property, defines four routed commands and decides when each may run. The constructor
 * builds one mediator over whatever view model is current and derives four from it (valid
 * criteria, search complete, not searching, client selected); each CanExecute handler consults one
 * or two of them. The Executed handlers forward to the view model's own Search, Print and Save
 * commands, or clear the selected client, and turn any exception into a trace entry plus a
 * StatusMessage. Closing the window or clicking its button sets IsDone, and Enter in a date picker
 * runs the search.
 */
using System;
using System.Diagnostics;
using System.Timers;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.IO;
using System.Windows.Controls;

using Solridex.InScribe.ServiceProxy;

using Solridex.WpfPatterns.CommandMediators;
using Solridex.WpfPatterns;

using System.Printing;
using System.Windows.Xps;
using System.Windows.Controls.Primitives;
using System.Security;

using Solridex.InScribe.Extensions;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.TranscriptionLog
{
    /// <summary>
    /// Interaction logic for TranscriptionLogWindow.xaml
    /// </summary>
    public partial class TranscriptionLogWindow : Window
    {
        #region Member Fields

        /// <summary>
        /// Named after this window's full type name; every handler brackets its work with Start and
        /// Stop events on it.
        /// </summary>
        TraceSource traceSource;

        #endregion

        #region Static Routed Commands

        /// <summary>
        /// Static, so every instance shares the same command objects; each instance's own
        /// CanExecute and Executed handlers decide what they do.
        /// </summary>
        public static RoutedCommand SearchTranscriptions = new RoutedCommand("Search Transcriptions", typeof(TranscriptionLogWindow));
        public static RoutedCommand Print = new RoutedCommand("Print", typeof(TranscriptionLogWindow));
        public static RoutedCommand Save = new RoutedCommand("Save", typeof(TranscriptionLogWindow));

        public static RoutedCommand ClearClient = new RoutedCommand("Clear Client", typeof(TranscriptionLogWindow));

        #endregion Static Routed Commands

        #region Public Data Properties

        /// <summary>
        /// Registered with default metadata: no default value and no change callback. The view
        /// model is assigned from outside.
        /// </summary>
        public static readonly DependencyProperty TranscriptionLogViewModelProperty = DependencyProperty.Register(
            name: "TranscriptionLogViewModel",
            propertyType: typeof(TranscriptionLogViewModel),
            ownerType: typeof(TranscriptionLogWindow),
            typeMetadata: new PropertyMetadata()
            );

        public TranscriptionLogViewModel TranscriptionLogViewModel
        {
            get
            {
                return (TranscriptionLogViewModel)this.GetValue(TranscriptionLogViewModelProperty);
            }
            set
            {
                this.SetValue(TranscriptionLogViewModelProperty, value);
            }
        }

        #endregion Public Data Properties

        #region Member Variables

        /// <summary>
        /// Each is assigned once in the constructor from filters over the same base mediator and
        /// answers one CanExecute question.
        /// </summary>
        private readonly ICommandMediator isSearchCompleteCommandMediator;        
        private readonly ICommandMediator hasValidSearchCriteriaCommandMediator;
        private readonly ICommandMediator isNotSearchingCommandMediator;
        private readonly ICommandMediator hasClientCommandMediator;

        #endregion

        #region Constructor Block

        public TranscriptionLogWindow()
        {
            this.traceSource = new TraceSource(this.GetType().FullName);

            // The lambda reads the dependency property on every evaluation, so the mediators
            // follow whichever view model is assigned, including one set after construction.
            IProductionCommandMediator<TranscriptionLogViewModel> ctx = CommandMediatorFactory.Create<TranscriptionLogViewModel>(((Func<TranscriptionLogViewModel>)(() => this.TranscriptionLogViewModel)));
                        
            // All three must be set; for example, StartDate and EndDate filled in but
            // SelectedDateType null gives false.
            var hasValidSearchCriteria = CommandMediatorFactory.Filter<TranscriptionLogViewModel>(ctx, vm => vm.StartDate.HasValue && vm.EndDate.HasValue && vm.SelectedDateType != null);
            // Null counts as false, so Print and Save stay disabled until a search explicitly
            // reports completion.
            var isSearchComplete = CommandMediatorFactory.Filter<TranscriptionLogViewModel>(ctx, (vm => (vm.IsSearchComplete ?? false)));
            // Null counts as not searching, so a view model whose flag was never set still allows
            // a search.
            var isNotSearching = CommandMediatorFactory.Filter<TranscriptionLogViewModel>(ctx, (vm => !(vm.IsSearching ?? false)));
            // Projects the view model to its SelectedClient; ClearClient_CanExecute relies on this
            // mediator alone.
            var hasClient = CommandMediatorFactory.Extend<TranscriptionLogViewModel, ClientViewModel>(ctx, (vm => vm.SelectedClient));

            isSearchCompleteCommandMediator = isSearchComplete;           
            hasValidSearchCriteriaCommandMediator = hasValidSearchCriteria;
            isNotSearchingCommandMediator = isNotSearching;
            hasClientCommandMediator = hasClient;

            // The readonly mediators are assigned before InitializeComponent, so any CanExecute
            // query raised while the XAML loads finds them set instead of null.
            InitializeComponent();            
        }

        #endregion Constructor Block

        #region Protected Functions

        protected override void OnClosed(EventArgs e)
        {
            // The base call raises Closed first, so Closed subscribers see IsDone before it is set
            // below.
            base.OnClosed(e);

            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");

            try
            {
                // If no view model was ever assigned, this throws NullReferenceException, which
                // the catch traces.
                if (!this.TranscriptionLogViewModel.IsDone)
                {
                    this.TranscriptionLogViewModel.IsDone = true;
                }
            }
            catch (Exception exc)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", exc);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion Protected Functions

        #region Event Handler Functions

        /// <summary>
        /// Both conditions must hold. Criteria are checked first, and if they fail the
        /// not-searching mediator is never asked. Any exception disables the command instead of
        /// escaping command routing.
        /// </summary>
        private void SearchTranscriptions_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                this.hasValidSearchCriteriaCommandMediator.OnCanExecute(e);

                if (!e.CanExecute)
                {
                    return;
                }

                // Reached only when the criteria check left CanExecute true.
                this.isNotSearchingCommandMediator.OnCanExecute(e);
            }
            catch (Exception exc)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SearchTranscriptions_CanExecute: {0}", exc);
                e.CanExecute = false;
            }
        }

        private void SearchTranscriptions_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SearchTranscriptions_Executed");

            try
            {
                // The routed command's parameter is ignored; the view model itself is passed. A
                // null SearchCommand throws here and ends up in the catch below.
                this.TranscriptionLogViewModel.SearchCommand.Execute(this.TranscriptionLogViewModel);
            }
            catch (Exception exc)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SearchTranscriptions_Executed: {0}", exc);
                this.TranscriptionLogViewModel.StatusMessage = "Unable to Search Transcription Log.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Print and Save share one rule: enabled only once IsSearchComplete is true.
        /// </summary>
        private void Print_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                this.isSearchCompleteCommandMediator.OnCanExecute(e);
            }
            catch (Exception exc)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Print_CanExecute: {0}", exc);
                e.CanExecute = false;
            }
        }

        private void Print_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Print_Executed");

            try
            {
                this.TranscriptionLogViewModel.PrintCommand.Execute(this.TranscriptionLogViewModel);
            }
            catch (Exception exc)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Print_Executed: {0}", exc);
                this.TranscriptionLogViewModel.StatusMessage = "Unable to Print Transcription Log.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void Save_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                this.isSearchCompleteCommandMediator.OnCanExecute(e);
            }
            catch (Exception exc)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Save_CanExecute: {0}", exc);
                e.CanExecute = false;
            }
        }

        private void Save_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Save_Executed");

            try
            {
                this.TranscriptionLogViewModel.SaveCommand.Execute(this.TranscriptionLogViewModel);
            }
            catch (Exception exc)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Save_Executed: {0}", exc);
                this.TranscriptionLogViewModel.StatusMessage = "Unable to Save Transcription Log.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void ClearClient_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                this.hasClientCommandMediator.OnCanExecute(e);
            }
            catch (Exception exc)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ClearClient_CanExecute: {0}", exc);
                e.CanExecute = false;
            }
        }

        private void ClearClient_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "ClearClient_Executed");

            try
            {
                // Only SelectedClient is cleared; SelectedClientCode keeps its value.
                this.TranscriptionLogViewModel.SelectedClient = null;
            }
            catch (Exception exc)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ClearClient_Executed: {0}", exc);
                this.TranscriptionLogViewModel.StatusMessage = "Unable to Clear Client.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Puts keyboard focus on the start-date control once the window has loaded.
        /// </summary>
        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Window_Loaded");

            try
            {
                this.startDate.Focus();
            }
            catch (Exception exc)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Window_Loaded: {0}", exc);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The await sits inside the try, so a failure in the focus task is still caught and traced
        /// here instead of escaping this async void handler.
        /// </summary>
        private async void dataGrid_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "dataGrid_IsVisibleChanged");

            try
            {
                // Tests the grid's own Visibility property, not the IsVisible value carried in e,
                // and skips null or empty results so the focus helper is never asked to focus a
                // row in an empty grid.
                if (this.dataGrid.Visibility == Visibility.Visible && (this.TranscriptionLogViewModel.SearchResults != null && this.TranscriptionLogViewModel.SearchResults.Count > 0))
                {
                    await this.dataGrid.SetFocusToItemAsync(this.TranscriptionLogViewModel.SelectedSearchResult);
                }
            }
            catch (Exception exc)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in dataGrid_IsVisibleChanged: {0}", exc);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Marks the view model done instead of closing the window directly; the window closes here
        /// only if setting IsDone throws.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");

            try
            {
                this.TranscriptionLogViewModel.IsDone = true;
            }
            catch (Exception exc)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", exc);
                this.Close();
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void DatePicker_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.Key)
                {
                    case Key.Enter:
                        // Raises the search routed command with this window as the target; the
                        // null parameter does not matter because the Executed handler passes the
                        // view model itself.
                        SearchTranscriptions.Execute(null, this);
                        // Marked handled so the date picker does not go on to process Enter
                        // itself.
                        e.Handled = true;
                        break;
                }
            }
            catch (Exception exc)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DatePicker_PrevivewKeyDown: {0}", exc);
                // On failure the key is left unhandled, so the picker still receives it.
                e.Handled = false;
            }
        }

        #endregion Event Handler Functions
    }
}
