/*
 * Edits one associate's types through a multi-select list and ends the dialog through a single
 * exit path. When CurrentAssociate is replaced, the list selection is rebuilt from the associate.
 * A flag keeps that rebuild from being written back, while selections the user makes replace the
 * associate's type collection. The PropertyChanged subscription follows the dependency property
 * from the old view model to the new one and is removed on close. OK, Cancel and closing all go
 * through Finish, which sets IsDone at most once; only OK leaves CurrentAssociate in place.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Associates
{
    /// <summary>
    /// Adds or edits a carbon copy recipient. OK leaves the edited associate in the view model's
    /// CurrentAssociate; Cancel and closing clear it, so the caller gets null.
    /// </summary>
    public partial class AssociateDetailsWindow : Window
    {
        /// <summary>
        /// The OK command. SaveAssociate_Executed ends the dialog with Finish(true), the only call
        /// that keeps the associate.
        /// </summary>
        public static RoutedCommand SaveAssociate = new RoutedCommand("Save Associate", typeof(AssociateDetailsWindow));

        /// <summary>
        /// The change callback moves the PropertyChanged subscription from the old view model to
        /// the new one. It does not itself reselect the list.
        /// </summary>
        public static readonly DependencyProperty AssociateDetailsViewModelProperty = DependencyProperty.Register("AssociateDetailsViewModel", typeof(AssociateDetailsViewModel), typeof(AssociateDetailsWindow), new PropertyMetadata(null, OnAssociateDetailsViewModelChanged));

        private TraceSource traceSource;

        /// <summary>
        /// Set while the type list is being selected from the associate, so that selection is not
        /// written back.
        /// </summary>
        private bool isSelectingAssociateTypes;

        public AssociateDetailsWindow()
        {
            // Created before InitializeComponent, so any handler that runs while the XAML loads
            // already has a trace source.
            this.traceSource = new TraceSource(this.GetType().FullName);
            this.InitializeComponent();
        }

        public AssociateDetailsViewModel AssociateDetailsViewModel
        {
            get { return (AssociateDetailsViewModel)GetValue(AssociateDetailsViewModelProperty); }
            set { SetValue(AssociateDetailsViewModelProperty, value); }
        }

        /// <summary>
        /// A search or TWIMC replaces the whole associate, whose types the list must then show.
        /// </summary>
        private static void OnAssociateDetailsViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var window = (AssociateDetailsWindow)d;
            // Unhooking the old view model keeps a replaced view model from rebuilding this
            // window's list.
            if (e.OldValue is AssociateDetailsViewModel oldViewModel)
            {
                oldViewModel.PropertyChanged -= window.AssociateDetailsViewModel_PropertyChanged;
            }
            if (e.NewValue is AssociateDetailsViewModel newViewModel)
            {
                newViewModel.PropertyChanged += window.AssociateDetailsViewModel_PropertyChanged;
            }
        }

        private void AssociateDetailsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a replaced CurrentAssociate reselects the list. Changing AssociateTypes on the
            // same associate does not.
            if (e.PropertyName == nameof(AssociateDetailsViewModel.CurrentAssociate))
            {
                this.SelectAssociateTypes();
            }
        }

        /// <summary>
        /// The associate's types may be other instances than the client's list holds, so they are
        /// matched by Id.
        /// </summary>
        private void SelectAssociateTypes()
        {
            // Expects the view model to be set, because it is read here without a null check.
            var associate = this.AssociateDetailsViewModel.CurrentAssociate;
            // Set before Clear, because Clear and each Add raise SelectionChanged. Without the
            // flag, the first event would overwrite the associate's types with an empty collection
            // before they were read.
            this.isSelectingAssociateTypes = true;
            try
            {
                // Cleared first, so a null associate, or one with no types, shows nothing
                // selected.
                this.listAssociateTypes.SelectedItems.Clear();
                if (associate == null || associate.AssociateTypes == null)
                {
                    return;
                }
                // For example, the list holds types with Id 1, 2 and 3, and the associate carries
                // other instances with Id 2 and 3. List items 2 and 3 are selected.
                foreach (var associateType in this.listAssociateTypes.Items.OfType<AssociateTypeViewModel>())
                {
                    if (associate.AssociateTypes.Any(i => i.Id == associateType.Id))
                    {
                        this.listAssociateTypes.SelectedItems.Add(associateType);
                    }
                }
            }
            finally
            {
                // Reset in finally, so an exception cannot leave user selections permanently
                // ignored.
                this.isSelectingAssociateTypes = false;
            }
        }

        private void listAssociateTypes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Null-conditional, because the list can raise SelectionChanged before the view
                // model is set.
                var associate = this.AssociateDetailsViewModel?.CurrentAssociate;
                if (this.isSelectingAssociateTypes || associate == null)
                {
                    return;
                }
                // Builds a new collection on each change, replacing the associate's collection
                // rather than editing it. The new collection holds the list's own instances.
                associate.AssociateTypes = new ObservableCollection<AssociateTypeViewModel>(this.listAssociateTypes.SelectedItems.OfType<AssociateTypeViewModel>());
            }
            catch (Exception ex)
            {
                // Logged and swallowed, so a failing change never escapes the event handler.
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in listAssociateTypes_SelectionChanged: {0}", ex);
            }
        }

        /// <summary>
        /// A new copy starts with the name search when the user's associate settings ask for it.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Window_Loaded");

            try
            {
                // Setting the view model alone selects nothing, so the types are selected once
                // here on load.
                this.SelectAssociateTypes();
                this.textLastName.Focus();

                var viewModel = this.AssociateDetailsViewModel;
                // The != true and == true tests make a null value count as not editing and as
                // auto-search off.
                if (viewModel.IsEditMode != true
                    && viewModel.AssociateSettings != null
                    && viewModel.AssociateSettings.AutoSearchOnNewCopy == true
                    && viewModel.SearchByNameCommand != null)
                {
                    viewModel.SearchByNameCommand.Execute(null);
                }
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

        private void SaveAssociate_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                // OK is only allowed while there is an associate to hand back.
                e.CanExecute = this.AssociateDetailsViewModel != null && this.AssociateDetailsViewModel.CurrentAssociate != null;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SaveAssociate_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        private void SaveAssociate_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.Finish(true);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Finish(false);
        }

        /// <summary>
        /// Closing from the title bar is a Cancel.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            // If OK or Cancel already ran, IsDone is set and this Finish does nothing, so closing
            // after OK keeps the associate.
            base.OnClosed(e);
            this.Finish(false);
            // Unhooked so the view model, which outlives the window, no longer calls into it.
            this.AssociateDetailsViewModel.PropertyChanged -= this.AssociateDetailsViewModel_PropertyChanged;
        }

        /// <summary>
        /// Without keeping, the associate is cleared before IsDone, so the caller reads null.
        /// </summary>
        private void Finish(bool keepAssociate)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Finish");

            try
            {
                var viewModel = this.AssociateDetailsViewModel;
                // The IsDone test makes Finish act only once. A later call from OnClosed cannot
                // clear an associate that OK kept.
                if (viewModel != null && !viewModel.IsDone)
                {
                    if (!keepAssociate)
                    {
                        // Cleared before IsDone is set, so whatever reacts to IsDone already sees
                        // null.
                        viewModel.CurrentAssociate = null;
                    }
                    viewModel.IsDone = true;
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Finish: {0}", ex);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
