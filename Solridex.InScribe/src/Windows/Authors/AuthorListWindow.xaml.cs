/*
 * Code-behind for a WPF window that lets the user pick an author from a filtered list bound to an
 * AuthorListViewModel. The SelectAuthor routed command confirms a choice, and double-clicking the
 * list raises that command too. Confirming sets IsDone and leaves SelectedAuthor as the result.
 * The cancel button, and closing the window before IsDone is set, both clear SelectedAuthor and
 * then set IsDone, so a null selection means nothing was chosen. Up and Down arrows pressed in the
 * filter box move the list selection, so the user can type and choose without leaving the box.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Authors
{
    public partial class AuthorListWindow
    {
        public static RoutedCommand SelectAuthor = new RoutedCommand("Select Author", typeof(AuthorListWindow));
        public static readonly DependencyProperty AuthorListViewModelProperty = DependencyProperty.Register("AuthorListViewModel", typeof(AuthorListViewModel), typeof(AuthorListWindow), null);

        public AuthorListWindow()
        {
            traceSource = new TraceSource(GetType().FullName);
            InitializeComponent();
        }

        public AuthorListViewModel AuthorListViewModel
        {
            get { return (AuthorListViewModel)GetValue(AuthorListViewModelProperty); }
            set { SetValue(AuthorListViewModelProperty, value); }
        }

        async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Window_Loaded");
            try
            {
                // Focus starts in the filter box, where the KeyUp handler lets the arrow keys
                // drive the list.
                txtAuthorFilter.Focus();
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
        /// Enabled only when a view model is assigned and it has a SelectedAuthor. Any exception
        /// also disables the command.
        /// </summary>
        void SelectAuthor_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (AuthorListViewModel == null)
                {
                    e.CanExecute = false;
                }
                else if (AuthorListViewModel.SelectedAuthor == null)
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
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SelectAuthor_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        void SelectAuthor_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "SelectAuthor_Executed");
            try
            {
                // SelectedAuthor is left unchanged, so it serves as the chosen result once IsDone
                // is raised.
                AuthorListViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SelectAuthor_Executed: {0}", ex);
                AuthorListViewModel.StatusMessage = "Unable to Select Clinician.";
            }
            finally
            {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
            }
        }

        void Button_Click(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "Button_Click");
            try
            {
                // The selection is cleared before IsDone, so cancelling gives the same outcome as
                // closing the window, which OnClosed handles the same way.
                AuthorListViewModel.SelectedAuthor = null;
                AuthorListViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", ex);
                Close();
            }
            finally
            {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "OnClosed");
            try
            {
                // Skipped when a selection or a cancel has already finished the dialog, so a
                // confirmed SelectedAuthor is not wiped on close.
                if (!AuthorListViewModel.IsDone)
                {
                    AuthorListViewModel.SelectedAuthor = null;
                    AuthorListViewModel.IsDone = true;
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", ex);
                return;
            }
            finally
            {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
            }
        }

        void ListBox_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "ListBox_MouseDoubleClick");
            try
            {
                // With a null target, the routed command starts from the element that has keyboard
                // focus.
                SelectAuthor.Execute(null, null);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ListBox_MouseDoubleClick: {0}", ex);
                AuthorListViewModel.StatusMessage = "Unable to Select Clinician.";
            }
            finally
            {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
            }
        }

        void txtAuthorFilter_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Up:
                    // Up stops at the first item. With no selection (-1), 0 > -1 fails and nothing
                    // happens.
                    if (lbAuthors.SelectedIndex > 0)
                    {
                        lbAuthors.SelectedIndex--;
                    }
                    break;
                case Key.Down:
                    // Example: with 3 items and index 2 selected, Down checks 3 > 3 and stays put.
                    // With no selection (-1), it checks 3 > 0 and selects index 0.
                    if (lbAuthors.Items.Count > lbAuthors.SelectedIndex + 1)
                    {
                        lbAuthors.SelectedIndex++;
                    }
                    break;
            }
        }

        #region private members
        private TraceSource traceSource;
        #endregion
    }
}
