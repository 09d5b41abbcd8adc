/*
 * Window for the list-based field dialog, driving a FieldListDetailsViewModel held in a dependency
 * property. It listens to the view model so that typed free text becomes the current selection. It
 * mirrors the multi-select list box into CurrentSelections in pick order, and on load it focuses
 * and selects the first item of whichever list matches CanSelectMultiple. Saving keeps
 * CurrentField, while the cancel button and an unsaved close clear it before setting IsDone.
 * Handlers trace Start and Stop events and log exceptions rather than let them escape.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows.Input;


namespace Solridex.InScribe.Windows.Fields
{
    /// <summary>
    /// Interaction logic for FieldListDetailsWindow.xaml
    /// </summary>
    public partial class FieldListDetailsWindow : Window
    {
        private readonly TraceSource traceSource;

        /// <summary>
        /// Static routed command owned by this window type; SaveField_CanExecute and
        /// SaveField_Executed below supply its availability and action.
        /// </summary>
        public static RoutedCommand SaveField = new RoutedCommand("Save Field", typeof(FieldListDetailsWindow));

        #region View Models

        public static readonly DependencyProperty FieldListDetailsViewModelProperty =
            DependencyProperty.Register("FieldListDetailsViewModel", typeof(FieldListDetailsViewModel), typeof(FieldListDetailsWindow));

        public FieldListDetailsViewModel FieldListDetailsViewModel
        {
            get => (FieldListDetailsViewModel)GetValue(FieldListDetailsViewModelProperty);
            set => SetValue(FieldListDetailsViewModelProperty, value);
        }

        /// <summary>
        /// Moves the PropertyChanged subscription whenever the view model is replaced, so a
        /// discarded view model no longer reaches this window and the new one is heard as soon as
        /// it is set. The as casts let a null old or new value skip its step.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == FieldListDetailsViewModelProperty)
            {
                FieldListDetailsViewModel oldViewModel = e.OldValue as FieldListDetailsViewModel;
                FieldListDetailsViewModel newViewModel = e.NewValue as FieldListDetailsViewModel;

                if (oldViewModel != null)
                    oldViewModel.PropertyChanged -= fieldListDetailsViewModel_PropertyChanged;

                if (newViewModel != null)
                    newViewModel.PropertyChanged += fieldListDetailsViewModel_PropertyChanged;
            }
        }

        /// <summary>
        /// Only a non-empty OtherValue is copied into CurrentSelection, which makes the view model
        /// recompute the field value; clearing the text leaves the previous selection in place.
        /// Example: typing "x" sets CurrentSelection to "x" and, in single mode, CurrentField.Value
        /// to "x".
        /// </summary>
        private void fieldListDetailsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName == "OtherValue" && !string.IsNullOrEmpty(FieldListDetailsViewModel.OtherValue))
                    FieldListDetailsViewModel.CurrentSelection = FieldListDetailsViewModel.OtherValue;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in fieldListDetailsViewModel_PropertyChanged: {0}", ex);
            }
        }
        
        #endregion

        public FieldListDetailsWindow()
        {
            traceSource = new TraceSource(GetType().FullName);
            InitializeComponent();
        }

        /// <summary>
        /// Closing an unfinished dialog ends it as cancelled: the field is cleared, then IsDone is
        /// set. base.OnClosed runs first, so Closed listeners see the view model before this
        /// update.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");

            try
            {
                if (!FieldListDetailsViewModel.IsDone)
                {
                    FieldListDetailsViewModel.CurrentField = null;
                    FieldListDetailsViewModel.IsDone = true;
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", ex);                
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Cancel path; if clearing fails, Close() is called, and OnClosed repeats the IsDone
        /// check.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");

            try
            {
                FieldListDetailsViewModel.CurrentField = null;
                FieldListDetailsViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", ex);
                Close();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Window_Loaded");

            try
            {
                // A null CanSelectMultiple counts as false here, as in the view model, so the
                // single list gets the focus.
                if (FieldListDetailsViewModel.CanSelectMultiple.GetValueOrDefault())
                    SelectAndFocusFirstItem(multiList);
                else
                    SelectAndFocusFirstItem(singleList);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Window_Loaded: {0}", ex);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// CurrentSelections follows the multiple list's selection in the order the items were
        /// picked, which is the order the field value joins them in. An entry the list does not
        /// show as selected, such as the preset default, goes at the first change.
        /// </summary>
        private void multiList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var currentSelections = FieldListDetailsViewModel.CurrentSelections;

                // ToList snapshots the entries to drop before any removal, because removing from
                // the collection while the Where query still enumerates it would throw.
                foreach (string item in currentSelections.Where(i => !multiList.SelectedItems.Contains(i)).ToList())
                    currentSelections.Remove(item);

                // Only newly added items are appended, and ones already present are skipped, so
                // earlier picks keep their place. Example: picking b and then a gives b, a, and
                // with connector "and" the field reads "b and a".
                foreach (string item in e.AddedItems)
                {
                    if (!currentSelections.Contains(item))
                        currentSelections.Add(item);
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in multiList_SelectionChanged: {0}", ex);
            }
        }

        /// <summary>
        /// Focuses the list box and moves keyboard focus to its first element, then selects index 0
        /// when the list has items; an empty list is focused but nothing is selected.
        /// </summary>
        private static void SelectAndFocusFirstItem(ListBox listBox)
        {
            listBox.Focus();
            listBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));

            if (listBox.HasItems)
                listBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Enabled only with a view model, HasField exactly true and a field whose HasValue is
        /// true; the checks stop before CurrentField is read when HasField is not true. Any
        /// exception disables the command.
        /// </summary>
        private void SaveField_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (FieldListDetailsViewModel == null)
                    e.CanExecute = false;
                else if (FieldListDetailsViewModel.HasField != true)
                    e.CanExecute = false;
                else if (FieldListDetailsViewModel.CurrentField.HasValue != true)
                    e.CanExecute = false;
                else
                    e.CanExecute = true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SaveField_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Marks the dialog done with CurrentField and its composed value kept; a failure keeps the
        /// user in the dialog and shows StatusMessage instead.
        /// </summary>
        private void SaveField_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "SaveField_Executed");

            try
            {
                FieldListDetailsViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SaveField_Executed: {0}", ex);
                FieldListDetailsViewModel.StatusMessage = "Unable to Save Field.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
