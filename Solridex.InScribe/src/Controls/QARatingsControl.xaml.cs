/*
 * QARatingsControl shows QA ratings in a tree and a comments box bound to a MainWindowViewModel.
 * The view model is taken from DataContext and mirrored into a dependency property, and the
 * handlers use that property. Selecting a tree item sets the view model's SelectedQARating. An
 * unmodified letter or digit key jumps to the next rating whose Shortcut matches, wrapping to the
 * first match. The control also takes part in jump navigation: it offers Ratings and Comments as
 * targets and moves focus to the one named.
 */
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Main;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solridex.InScribe.Controls
{
    /// <summary>
    /// Interaction logic for QARatingsControl.xaml
    /// </summary>
    public partial class QARatingsControl : UserControl, IJumpSubsystemSink
    {
        private TraceSource traceSource = null;
        
        public static readonly DependencyProperty QARatingsControlViewModelProperty =
            DependencyProperty.Register("QARatingsControlViewModel", typeof(MainWindowViewModel), typeof(QARatingsControl));

        /// <summary>
        /// The handlers that read this skip their view-model work when it is null.
        /// </summary>
        public MainWindowViewModel QARatingsControlViewModel
        {
            get { return (MainWindowViewModel)GetValue(QARatingsControlViewModelProperty); }
            set { SetValue(QARatingsControlViewModelProperty, value); }
        }

        public QARatingsControl()
        {
            // Instantiate the TraceSource (for tracing events)
            traceSource = new TraceSource(this.GetType().FullName);

            InitializeComponent();
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == FrameworkElement.DataContextProperty)
            {
                // A DataContext of any other type gives null here.
                QARatingsControlViewModel = this.DataContext as MainWindowViewModel;
            }
        }

        void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            try
            {
                if (QARatingsControlViewModel != null)
                {
                    // A selected item that is not a QARatingTreeViewModel is passed on as null.
                    QARatingTreeViewModel viewModel = e.NewValue as QARatingTreeViewModel;
                    QARatingsControlViewModel.SelectedQARating = viewModel;
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in TreeView_SelectedItemChanged: {0}", ex);
            }

        }

        /// <summary>
        /// The notes are written into the chosen feedback as they are typed; leaving the box
        /// brings them into the job (the main window's QARatingNotesChanged).
        /// </summary>
        private void commentsControl_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ICommand command = QARatingsControlViewModel?.QARatingNotesChanged;
            if (command != null && command.CanExecute(null))
            {
                command.Execute(null);
            }
        }

        private void treeRatings_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (QARatingsControlViewModel != null)
                {
                    Key keyDown = e.Key;

                    // Only unmodified keys count, so Ctrl, Alt or Shift combinations reach the
                    // tree untouched.
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.None)
                    {
                        //This is not a control/alt/shift combo key... so we should take it
                        //Check for 0-9 keys, A-Z keys
                        //This is dependent on the Key enum in c#
                        if ((keyDown >= Key.D0 && keyDown <= Key.D9) || (keyDown >= Key.A && keyDown <= Key.Z))
                        {
                            KeyConverter keyConverter = new KeyConverter();
                            var pressedKey = keyConverter.ConvertToString(e.Key);

                            //Find a match
                            QARatingTreeViewModel selectedRatingNode = QARatingsControlViewModel.SelectedQARating;
                            QARatingViewModel selectedRating = null;
                            // The tree is flattened into a list of each category followed by its
                            // direct children, in order; deeper levels are not added.
                            List<QARatingTreeViewModel> currentRatings = new List<QARatingTreeViewModel>();

                            foreach (QARatingTreeViewModel category in QARatingsControlViewModel.QARatings)
                            {
                                currentRatings.Add(category);
                                foreach (QARatingTreeViewModel child in category.Items)
                                {
                                    currentRatings.Add(child);
                                }
                            }

                            // A feedback node is replaced by its parent, so the search starts from
                            // the rating that owns it.
                            if (selectedRatingNode != null && selectedRatingNode is QAFeedbackRatingViewModel)
                            {
                                selectedRatingNode = selectedRatingNode.Parent;
                            }

                            if (selectedRatingNode != null)
                            {
                                var currentIndex = currentRatings.IndexOf(selectedRatingNode);
                                // Only entries after the current position are searched for a
                                // case-insensitive Shortcut match. Example: category A has
                                // children a1 and a2, and category B has child b1, where a1 and b1
                                // both have shortcut X. With a1 selected (index 1), pressing X
                                // finds b1 (index 4).
                                selectedRating = currentRatings.Where(i => currentRatings.IndexOf(i) > currentIndex).OfType<QARatingViewModel>().Where(i => string.Equals(i.Shortcut, pressedKey, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
                            }

                            if (selectedRating == null)
                            {
                                // If nothing matches after the selection, or nothing is selected,
                                // the first match in the whole list is used. In the example,
                                // pressing X again with b1 selected goes back to a1.
                                selectedRating = currentRatings.OfType<QARatingViewModel>().Where(i => string.Equals(i.Shortcut, pressedKey, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
                            }

                            if (selectedRating != null)
                            {
                                //Expand the category, nothing will happen if this is already the case
                                selectedRating.Parent.IsExpanded = true;
                                selectedRating.IsSelected = true;
                                QARatingsControlViewModel.SelectedQARating = selectedRating;
                            }
                            // Any letter or digit is marked handled, even when no rating matches,
                            // so it is not passed on to the tree's own key handling.
                            e.Handled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in treeRatings_PreviewKeyDown: {0}", ex);
                // After a failure the key is left unhandled, so the tree can still process it.
                e.Handled = false;
            }
        }

        /// <summary>
        /// The names given here are the ones SelectTargetAsync switches on.
        /// </summary>
        public IEnumerable<JumpTarget> GetJumpTargets()
        {
            return new JumpTarget[]
            {
                new JumpTarget('R', "Ratings", this.treeRatings),
                new JumpTarget('C', "Comments", this.commentsControl),
            };
        }

        public Task SelectTargetAsync(IEnumerable<string> identifierChain)
        {
            // Only the first identifier in the chain is used; an empty chain completes at once
            // without moving focus.
            string next = identifierChain.FirstOrDefault();
            if (next == null)
                return Task.FromResult(0);

            switch (next)
            {
                case "Ratings":
                    this.treeRatings.Focus();

                    // If nothing is selected yet, the first top-level entry is selected, expanded
                    // and sent to the view model, giving keyboard shortcuts a starting point.
                    if (this.QARatingsControlViewModel != null && this.QARatingsControlViewModel.SelectedQARating == null)
                    {
                        var firstRating = this.QARatingsControlViewModel.QARatings.FirstOrDefault();
                        if (firstRating != null)
                        {
                            firstRating.IsSelected = true;
                            firstRating.IsExpanded = true;
                            this.QARatingsControlViewModel.SelectedQARating = firstRating;
                        }
                    }

                    break;
                case "Comments":
                    this.commentsControl.Focus();
                    break;
                default:
                    // Any other name throws here instead of returning a faulted task.
                    throw new InvalidOperationException("Unexpected selection target: " + next);
            }

            // The work is synchronous; a completed task is returned to fit the signature.
            return Task.FromResult(0);
        }
    }
}
