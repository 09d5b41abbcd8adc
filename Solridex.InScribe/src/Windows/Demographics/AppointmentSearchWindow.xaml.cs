/*
 * Code-behind for a WPF window where the user picks one appointment from search results held in
 * AppointmentSearchViewModel, and the window reports the outcome only through that view model. A
 * double-click on a row goes through the SelectAppointment routed command, which is enabled only
 * while a result is selected. The Return key in the grid, Cancel and closing the window all set
 * IsDone; Cancel and an unfinished close first clear SelectedSearchResult, so a null selection
 * means nothing was chosen. On load, and whenever the grid's visibility changes, focus moves to
 * the selected result if the grid is visible and has results, and every handler logs its
 * exceptions instead of rethrowing them.
 */
using Solridex.InScribe.Extensions;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Demographics
{
    public partial class AppointmentSearchWindow : Window
    {
        /// <summary>
        /// String identifiers for the result grid's columns, kept public so code outside the window
        /// can name a column without a literal.
        /// </summary>
        public const string AppointmentDateColumnId = "AppointmentDate";
        public const string AppointmentTimeColumnId = "AppointmentTime";
        public const string DescriptionColumnId = "Description";
        public const string GenderColumnId = "Gender";
        public const string PatientCodeColumnId = "PatientCode";
        public const string PatientNameColumnId = "PatientName";
        public const string BirthdateColumnId = "Birthdate";

        public const string LocationIdColumnId = "LocationId";
        public const string LocationNameColumnId = "LocationName";
        public const string OrderNumberColumnId = "OrderNumber";
        public const string UserField1ColumnId = "UserField1";
        public const string UserField2ColumnId = "UserField2";
        public const string UserField3ColumnId = "UserField3";
        public const string UserField4ColumnId = "UserField4";
        public const string UserField5ColumnId = "UserField5";

        /// <summary>
        /// Backing store for AppointmentSearchViewModel, defaulting to null; every handler except
        /// SelectAppointment_CanExecute dereferences it, so it must be set before the window raises
        /// events.
        /// </summary>
        public static readonly DependencyProperty AppointmentSearchViewModelProperty = DependencyProperty.Register("AppointmentSearchViewModel", typeof(AppointmentSearchViewModel), typeof(AppointmentSearchWindow), new PropertyMetadata(null));
        /// <summary>
        /// Static routed commands owned by this window type; SelectAppointment is raised from a row
        /// double-click and handled by SelectAppointment_CanExecute and SelectAppointment_Executed.
        /// </summary>
        public static RoutedCommand SelectAppointment = new RoutedCommand("Select Appointment", typeof(AppointmentSearchWindow));
        public static RoutedCommand SearchAppointments = new RoutedCommand("Search for Appointments", typeof(AppointmentSearchWindow));

        private TraceSource traceSource;

        public AppointmentSearchViewModel AppointmentSearchViewModel
        {
            get { return (AppointmentSearchViewModel)GetValue(AppointmentSearchViewModelProperty); }
            set { SetValue(AppointmentSearchViewModelProperty, value); }
        }

        public AppointmentSearchWindow()
        {
            // Created before InitializeComponent so handlers raised during initialization can
            // already trace; it is named by the runtime type's full name, which is the name trace
            // configuration uses to enable it.
            this.traceSource = new TraceSource(GetType().FullName);
            InitializeComponent();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
            try
            {
                // IsDone is still false only when no selection, Return key or Cancel finished the
                // dialog first. Clearing the selection before setting IsDone makes this close
                // count as a cancel for anything that watches IsDone.
                if (!this.AppointmentSearchViewModel.IsDone)
                {
                    this.AppointmentSearchViewModel.SelectedSearchResult = null;
                    this.AppointmentSearchViewModel.IsDone = true;
                }
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", ex);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Window_Loaded");
            try
            {
                // This needs a visible grid and at least one result, so an empty or null result
                // list leaves focus alone. Because the await is inside the try, a failure after it
                // is still caught despite async void.
                if (this.dataGrid.Visibility == Visibility.Visible && this.AppointmentSearchViewModel.SearchResults != null && this.AppointmentSearchViewModel.SearchResults.Count > 0)
                {
                    await this.dataGrid.SetFocusToItemAsync(this.AppointmentSearchViewModel.SelectedSearchResult);
                }
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Window_Loaded: {0}", ex);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "CancelButton_Click");
            try
            {
                // The selection is nulled before IsDone so the outcome reads as cancelled. If this
                // throws, the window is closed directly, and OnClosed then retries the same reset.
                this.AppointmentSearchViewModel.SelectedSearchResult = null;
                this.AppointmentSearchViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in CancelButton_Click: {0}", ex);
                this.Close();
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void DataGridRow_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "DataGridRow_MouseDoubleClick");
            try
            {
                // The row that was clicked becomes the command target, so routing starts at that
                // row and bubbles up to the window's handlers. CanExecute is checked first, so a
                // double-click with nothing selected does nothing.
                var element = sender as IInputElement;

                if (SelectAppointment.CanExecute(null, element))
                {
                    SelectAppointment.Execute(null, element);
                }
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DataGridRow_MouseDoubleClick: {0}", ex);
                this.AppointmentSearchViewModel.StatusMessage = "Unable to Select Appointment.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void SelectAppointment_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                // The null check on the view model is here because WPF can query CanExecute at any
                // time, including before the property is set; an exception also yields false.
                e.CanExecute = this.AppointmentSearchViewModel != null && this.AppointmentSearchViewModel.SelectedSearchResult != null;
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SelectAppointment_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        private void SelectAppointment_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SelectAppointment_Executed");
            try
            {
                // Only IsDone is set: the SelectedSearchResult already in the view model is the
                // chosen appointment.
                this.AppointmentSearchViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SelectAppointment_Executed: {0}", ex);
                this.AppointmentSearchViewModel.StatusMessage = "Unable to Select Appointment.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void dataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Handling Return in the preview phase keeps the DataGrid's own Enter behaviour,
                // moving to the next row, from changing the selection before IsDone is set.
                if (e.Key == Key.Return)
                {
                    e.Handled = true;
                    this.AppointmentSearchViewModel.IsDone = true;
                }
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in dataGrid_PreviewKeyDown: {0}", ex);
                // After a failure the key is released so the grid processes Return normally.
                e.Handled = false;
            }
        }

        private async void dataGrid_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "dataGrid_IsVisibleChanged");
            try
            {
                // Same test as Window_Loaded; it covers the grid becoming visible after load, when
                // results arrive later.
                if (this.dataGrid.Visibility == Visibility.Visible && this.AppointmentSearchViewModel.SearchResults != null && this.AppointmentSearchViewModel.SearchResults.Count > 0)
                {
                    await this.dataGrid.SetFocusToItemAsync(this.AppointmentSearchViewModel.SelectedSearchResult);
                }
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in dataGrid_IsVisibleChanged: {0}", ex);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
