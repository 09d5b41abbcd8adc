/*
 * Code-behind for a window that manages a word list through a WordListViewModel supplied by a
 * dependency property. Add, remove and edit are static routed commands. Each CanExecute handler
 * checks that the view model and the matching view-model command exist, and remove and edit also
 * require a selected word. The Executed handlers forward to the view model's own command objects,
 * passing the view model as the parameter, and turn any exception into a status message instead of
 * letting it escape. Finishing sets Result to true and then IsDone, either from the button handler
 * or from OnClosed when the window is closed first.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;

namespace Solridex.InScribe.Windows.Dictionary
{
    /// <summary>
    /// Interaction logic for WordListWindow.xaml
    /// </summary>
    public partial class WordListWindow : Window
    {
        #region private-data
        /// <summary>
        /// Trace source keyed by this window's full type name; the Executed handlers, the button
        /// handler and OnClosed log Start and Stop to it, and errors carry the exception text.
        /// </summary>
        private TraceSource traceSource;

        #endregion

        #region public-data

        /// <summary>
        /// Window-level commands shared by all instances; each forwards to the view-model command
        /// with the same purpose rather than doing the work here.
        /// </summary>
        public static RoutedCommand AddWord = new RoutedCommand("Add Word", typeof(WordListWindow));
        public static RoutedCommand RemoveWord = new RoutedCommand("Remove Word", typeof(WordListWindow));
        public static RoutedCommand EditWord = new RoutedCommand("Edit Word", typeof(WordListWindow));

        /// <summary>
        /// Starts out null; all three CanExecute handlers disable their command until a view model
        /// is assigned.
        /// </summary>
        public static readonly DependencyProperty WordListViewModelProperty = DependencyProperty.Register("WordListViewModel", typeof(WordListViewModel), typeof(WordListWindow));

        #endregion

        #region public-properties

        public WordListViewModel WordListViewModel
        {
            get
            {
                return (WordListViewModel)GetValue(WordListViewModelProperty);
            }
            set
            {
                SetValue(WordListViewModelProperty, value);
            }
        }
        #endregion

        #region constructor

        public WordListWindow()
        {
            traceSource = new TraceSource(this.GetType().FullName);
            this.InitializeComponent();
        }

        #endregion

        #region protected-overrides

        /// <summary>
        /// Closing without the button counts as the same outcome as pressing it: Result becomes
        /// true. The IsDone check skips this when the button has already finished the view model,
        /// leaving the button's values untouched.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
            try
            {
                if (WordListViewModel.IsDone == false)
                {
                    WordListViewModel.Result = true;
                    WordListViewModel.IsDone = true;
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

        #endregion

        #region private-methods

        /// <summary>
        /// Disabled while there is no view model or no AddWordCommand on it; unlike remove and
        /// edit, no selected word is required.
        /// </summary>
        private void AddWord_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (WordListViewModel == null)
                {
                    e.CanExecute = false;
                }
                else if (WordListViewModel.AddWordCommand == null)
                {
                    e.CanExecute = false;
                }
                else
                {
                    e.CanExecute = true;
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in AddWord_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        private void AddWord_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AddWord_Executed");
            try
            {
                // The view model itself is passed as the parameter of its own command.
                WordListViewModel.AddWordCommand.Execute(WordListViewModel);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in AddWord_Executed: {0}", ex);
                // Failure is reported through StatusMessage rather than a dialog, and the window
                // stays open.
                WordListViewModel.StatusMessage = "Unable to Add Word.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Three guards in order: no view model, no RemoveWordCommand, or no SelectedWord each
        /// disables removal, so the command is offered only while a word is selected.
        /// </summary>
        private void RemoveWord_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (WordListViewModel == null)
                {
                    e.CanExecute = false;
                }
                else if (WordListViewModel.RemoveWordCommand == null)
                {
                    e.CanExecute = false;
                }
                else if (WordListViewModel.SelectedWord == null)
                {
                    e.CanExecute = false;
                }
                else
                {
                    e.CanExecute = true;
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in RemoveWord_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        private void RemoveWord_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "RemoveWord_Executed");
            try
            {
                // Same pattern as add: the view-model command performs the removal and receives
                // the view model as its parameter.
                WordListViewModel.RemoveWordCommand.Execute(WordListViewModel);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in RemoveWord_Executed: {0}", ex);
                WordListViewModel.StatusMessage = "Unable to Remove Word.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Mirrors RemoveWord_CanExecute with EditWordCommand; for example, with EditWordCommand
        /// set but SelectedWord null, the third branch disables editing.
        /// </summary>
        private void EditWord_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (WordListViewModel == null)
                {
                    e.CanExecute = false;
                }
                else if (WordListViewModel.EditWordCommand == null)
                {
                    e.CanExecute = false;
                }
                else if (WordListViewModel.SelectedWord == null)
                {
                    e.CanExecute = false;
                }
                else
                {
                    e.CanExecute = true;
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in EditWord_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        private void EditWord_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "EditWord_Executed");
            try
            {
                WordListViewModel.EditWordCommand.Execute(WordListViewModel);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in EditWord_Executed: {0}", ex);
                // As with add and remove, the error becomes a status message instead of
                // propagating out of the command handler.
                WordListViewModel.StatusMessage = "Unable to Edit Word.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Finishes the window the same way OnClosed does for an unfinished view model: Result
        /// true, then IsDone. Because IsDone is true afterward, OnClosed later skips its own
        /// assignments.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");
            try
            {
                WordListViewModel.Result = true;
                WordListViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", ex);
                // If the assignments fail, closing hands over to OnClosed, which sets Result and
                // IsDone itself if IsDone is still false.
                Close();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        #endregion
    }
}
