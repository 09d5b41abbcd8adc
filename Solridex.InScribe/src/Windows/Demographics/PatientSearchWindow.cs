/*
 * Code-behind for a patient search dialog. The Search Patients and Select Patient routed commands
 * decide whether they may run through command mediators built in the constructor, and each
 * mediator reads the PatientSearchViewModel dependency property when it is queried. Searching
 * hands the view model to its own SearchCommand. Selecting, cancelling, pressing Return in the
 * grid and closing the window all end the dialog by setting IsDone, and cancel and close clear
 * SelectedSearchResult first. Handlers log failures and turn them into a status message, a
 * disabled command or a forced Close.
 */
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ViewModels;
using Solridex.WpfPatterns.CommandMediators;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Demographics
{
  /// <summary>
  /// Interaction logic for PatientSearchWindow.xaml
  /// </summary>
  public partial class PatientSearchWindow
  {
    public static RoutedCommand SearchPatients = new RoutedCommand("Search for Patients", typeof(PatientSearchWindow));
    public static RoutedCommand SelectPatient = new RoutedCommand("Select Patient", typeof(PatientSearchWindow));

    public const string FirstNameColumnId = "FirstName";
    public const string LastNameColumnId = "LastName";
    public const string GenderColumnId = "Gender";
    public const string BirthdateColumnId = "Birthdate";
    public const string AppointmentDateColumnId = "AppointmentDate";
    public const string PatientCodeColumnId = "PatientCode";

    private readonly TraceSource traceSource;
    private readonly ICommandMediator hasViewModelCommandMediator;
    private readonly ICommandMediator canInitiateSearchCommandMediator;
    private readonly ICommandMediator searchResultSelectedCommandMediator;

    public static readonly DependencyProperty PatientsWindowViewModelProperty =
      DependencyProperty.Register("PatientSearchViewModel", typeof(PatientSearchViewModel), typeof(PatientSearchWindow));

    public PatientSearchViewModel PatientSearchViewModel
    {
      get { return (PatientSearchViewModel)GetValue(PatientsWindowViewModelProperty); }
      set { SetValue(PatientsWindowViewModelProperty, value); }
    }

    public PatientSearchWindow()
    {
      // The lambda reads PatientSearchViewModel each time it runs, so the mediator works even
      // though the property is still null while the constructor runs.
      IProductionCommandMediator<PatientSearchViewModel> hasViewModelCommandMediator =
        CommandMediatorFactory.Create(() => PatientSearchViewModel);

      // Search needs at least one of Birthdate, LastName, Code or FullName filled and no search
      // running, with a null IsSearching read as not running; a LastName of "  " with the others
      // empty leaves the command disabled.
      IProductionCommandMediator<PatientSearchViewModel> canInitiateSearchCommandMediator =
        CommandMediatorFactory.Filter(hasViewModelCommandMediator,
          vm => (vm.Birthdate.HasValue || !string.IsNullOrWhiteSpace(vm.LastName) || !string.IsNullOrWhiteSpace(vm.Code) || !string.IsNullOrWhiteSpace(vm.FullName)) && !(vm.IsSearching ?? false));

      IProductionCommandMediator<PatientSearchViewModel, PatientViewModel> searchResultSelectedCommandMediator =
        CommandMediatorFactory.Extend(hasViewModelCommandMediator, vm => vm.SelectedSearchResult);

      traceSource = new TraceSource(GetType().FullName);
      this.hasViewModelCommandMediator = hasViewModelCommandMediator;
      this.canInitiateSearchCommandMediator = canInitiateSearchCommandMediator;
      this.searchResultSelectedCommandMediator = searchResultSelectedCommandMediator;
      InitializeComponent();
    }

    protected override void OnClosed(EventArgs e)
    {
      base.OnClosed(e);

      traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");

      try
      {
        // Closing without a finished selection counts as a cancel, and the IsDone guard keeps a
        // patient already chosen through Select Patient from being wiped when the window closes
        // afterwards.
        if (!PatientSearchViewModel.IsDone)
        {
          // The selection is cleared before IsDone is set, so by the time IsDone turns true a
          // cancelled search carries no patient.
          PatientSearchViewModel.SelectedSearchResult = null;
          PatientSearchViewModel.IsDone = true;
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

    private void DataGridRow_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, "DataGridRow_MouseDoubleClick");

      try
      {
        // The row is passed as the command target so CanExecute and Executed route from the
        // double-clicked row; a null target makes WPF route from the element with keyboard focus.
        if (SelectPatient.CanExecute(null, sender as IInputElement))
        {
          SelectPatient.Execute(null, sender as IInputElement);
        }
      }
      catch (Exception exception)
      {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DataGridRow_MouseDoubleClick: {0}", exception);
        PatientSearchViewModel.StatusMessage = "Unable to Select Patient.";
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    private void SearchPatients_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      try
      {
        // Any exception during evaluation, including a missing view model, disables the command
        // rather than escaping from the CanExecute query.
        canInitiateSearchCommandMediator.OnCanExecute(e);
      }
      catch (Exception exception)
      {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SearchPatients_CanExecute: {0}", exception);
        e.CanExecute = false;
      }
    }

    private void SearchPatients_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, "SearchPatients_Executed");

      try
      {
        // The view model is its own command's parameter, and that command's CanExecute is not
        // called here.
        PatientSearchViewModel.SearchCommand.Execute(PatientSearchViewModel);
      }
      catch (Exception exception)
      {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SearchPatients_Executed: {0}", exception);
        PatientSearchViewModel.StatusMessage = "Unable to Search Patients.";
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    private void SelectPatient_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      try
      {
        searchResultSelectedCommandMediator.OnCanExecute(e);
      }
      catch (Exception exception)
      {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SelectPatient_CanExecute: {0}", exception);
        e.CanExecute = false;
      }
    }

    private void SelectPatient_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, "SelectPatient_Executed");

      try
      {
        // Unlike cancel, SelectedSearchResult is left as chosen, so it stays the result once
        // IsDone is set.
        PatientSearchViewModel.IsDone = true;
      }
      catch (Exception exception)
      {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SelectPatient_Executed: {0}", exception);
        PatientSearchViewModel.StatusMessage = "Unable to Select Patient.";
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, "CancelButton_Click");

      try
      {
        PatientSearchViewModel.SelectedSearchResult = null;
        PatientSearchViewModel.IsDone = true;
      }
      catch (Exception exception)
      {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in CancelButton_Click: {0}", exception);
        // If the view model cannot be updated the window is closed directly, and OnClosed then
        // makes its own attempt to mark the search done.
        Close();
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      try
      {
        if (e.Key == Key.Return)
        {
          // Handling Return in the preview stage keeps the DataGrid from applying its own Enter
          // behaviour, such as moving to the next row, and the current selection becomes the
          // result.
          e.Handled = true;
          PatientSearchViewModel.IsDone = true;
        }
      }
      catch (Exception exception)
      {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DataGrid_PreviewKeyDown: {0}", exception);
        e.Handled = false;
      }
    }

    private async void dataGrid_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, "dataGrid_IsVisibleChange");

      try
      {
        // This test reads the Visibility property, not the event's new IsVisible value, and focus
        // moves only when there is at least one result.
        if (dataGrid.Visibility == Visibility.Visible)
        {
          if (PatientSearchViewModel.SearchResults != null && PatientSearchViewModel.SearchResults.Count > 0)
          {
            // In this async void method the try block still covers the awaited call, so exceptions
            // thrown after the await are logged here, and Stop is traced only after focusing
            // completes.
            await dataGrid.SetFocusToItemAsync(PatientSearchViewModel.SelectedSearchResult);
          }
        }
      }
      catch (Exception exception)
      {
        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in dataGrid_IsVisibleChange: {0}", exception);
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }
  }
}
