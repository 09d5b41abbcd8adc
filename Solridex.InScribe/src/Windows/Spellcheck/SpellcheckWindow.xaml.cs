using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Solridex.InScribe.Editor.Common.Spellchecking;

namespace Solridex.InScribe.Windows.Spellcheck
{
    /// <summary>
    /// The dialog of the editor's interactive spell check, and the consumer the editor's run waits
    /// on: each bad word is shown with its suggestions and the run goes on with the user's choice.
    /// The run decides when the window appears (OnShowUI) and when it is over (OnFinish); closing
    /// the window before then cancels the run.
    /// </summary>
    public partial class SpellcheckWindow : Window, ISpellcheckConsumer
    {
        #region Fields

        /// <summary>
        /// Named after the runtime type's full name, so trace settings are keyed to this window
        /// class.
        /// </summary>
        private readonly TraceSource traceSource;

        /// <summary>
        /// The running check, from OnStart on.
        /// </summary>
        private ISpellcheckProducer producer;

        private CancellationTokenRegistration cancellationRegistration;

        private bool isClosed;

        #endregion

        #region Properties

        public static readonly DependencyProperty SpellcheckViewModelProperty =
            DependencyProperty.Register("SpellcheckViewModel", typeof(SpellcheckViewModel), typeof(SpellcheckWindow));

        public static RoutedCommand Ignore = new RoutedCommand("Ignore", typeof(SpellcheckWindow));
        public static RoutedCommand IgnoreAll = new RoutedCommand("Ignore All", typeof(SpellcheckWindow));
        public static RoutedCommand Add = new RoutedCommand("Add", typeof(SpellcheckWindow));
        public static RoutedCommand Change = new RoutedCommand("Change", typeof(SpellcheckWindow));
        public static RoutedCommand ChangeAll = new RoutedCommand("Change All", typeof(SpellcheckWindow));
        public static RoutedCommand Delete = new RoutedCommand("Delete", typeof(SpellcheckWindow));
        public static RoutedCommand Undo = new RoutedCommand("Undo", typeof(SpellcheckWindow));
        public static RoutedCommand Suggest = new RoutedCommand("Suggest", typeof(SpellcheckWindow));

        /// <summary>
        /// The action each button hands on to the run.
        /// </summary>
        private static readonly Dictionary<ICommand, SpellcheckAction> actions = new Dictionary<ICommand, SpellcheckAction>
        {
            { Ignore, SpellcheckAction.Ignore },
            { IgnoreAll, SpellcheckAction.IgnoreAll },
            { Add, SpellcheckAction.Add },
            { Change, SpellcheckAction.Change },
            { ChangeAll, SpellcheckAction.ChangeAll },
            { Delete, SpellcheckAction.Delete },
            { Undo, SpellcheckAction.Undo }
        };

        public SpellcheckViewModel SpellcheckViewModel
        {
            get { return (SpellcheckViewModel)GetValue(SpellcheckViewModelProperty); }
            set { SetValue(SpellcheckViewModelProperty, value); }
        }

        /// <summary>
        /// Cancels the run when cancelled, as the session's end does.
        /// </summary>
        public CancellationToken CancellationToken { get; set; }

        #endregion

        #region Constructors

        public SpellcheckWindow()
        {
            this.traceSource = new TraceSource(GetType().FullName);
            InitializeComponent();
        }

        #endregion

        #region Methods

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");

            try
            {
                this.isClosed = true;

                // Closed by the user before the run ended: the run stops, and the cursor stays at
                // the word shown.
                if (!SpellcheckViewModel.IsDone && this.producer != null)
                {
                    this.producer.Cancel(SpellcheckCursor.CurrentWord);
                }
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", exception);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Change.Execute(null, this);
        }

        #endregion

        #region Commands

        /// <summary>
        /// An action is offered while a word waits for the user and the run says it applies.
        /// </summary>
        private void Action_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var viewModel = SpellcheckViewModel;
            if (this.producer == null || viewModel == null || viewModel.IsProcessing != false)
            {
                e.CanExecute = false;
                return;
            }

            switch (actions[e.Command])
            {
                case SpellcheckAction.Ignore:
                    e.CanExecute = viewModel.CanIgnore == true;
                    break;
                case SpellcheckAction.IgnoreAll:
                    e.CanExecute = viewModel.CanIgnoreAll == true;
                    break;
                case SpellcheckAction.Add:
                    e.CanExecute = viewModel.CanAdd == true;
                    break;
                case SpellcheckAction.Change:
                    e.CanExecute = viewModel.CanChange == true;
                    break;
                case SpellcheckAction.ChangeAll:
                    e.CanExecute = viewModel.CanChangeAll == true;
                    break;
                case SpellcheckAction.Delete:
                    e.CanExecute = viewModel.CanDelete == true;
                    break;
                default:
                    e.CanExecute = viewModel.CanUndo == true;
                    break;
            }
        }

        private void Action_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Action_Executed");

            try
            {
                var action = actions[e.Command];

                // Add puts the word shown into the dictionary (and then keeps it); Change and
                // Change All put in the replacement. The other actions take no word.
                string word = action == SpellcheckAction.Add ? SpellcheckViewModel.CurrentText : SpellcheckViewModel.ReplacementText ?? string.Empty;

                SpellcheckViewModel.IsProcessing = true;
                this.producer.ContinueWithAction(action, word);
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Action_Executed: {0}", exception);
                SpellcheckViewModel.ErrorText = "Unable to Continue Spellcheck.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void Suggest_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var viewModel = SpellcheckViewModel;
            e.CanExecute = this.producer != null && viewModel != null && viewModel.IsProcessing == false && viewModel.CanSuggest == true && !string.IsNullOrWhiteSpace(viewModel.ReplacementText);
        }

        /// <summary>
        /// Suggestions for the replacement as typed.
        /// </summary>
        private void Suggest_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Suggest_Executed");

            try
            {
                SpellcheckViewModel.Suggestions = new ObservableCollection<string>(this.producer.GetSuggestions(SpellcheckViewModel.ReplacementText));
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Suggest_Executed: {0}", exception);
                SpellcheckViewModel.ErrorText = "Unable to Get Suggestions.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region ISpellcheckConsumer

        void ISpellcheckConsumer.OnStart(ISpellcheckProducer producer)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnStart");

            try
            {
                this.producer = producer;
                SpellcheckViewModel.IsProcessing = true;

                // A token already cancelled (no session) stops the run at once.
                this.cancellationRegistration = CancellationToken.Register(() => producer.Cancel(SpellcheckCursor.Restore));
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The window appears before the run selects the word, which would lose its selection
        /// to a window shown later.
        /// </summary>
        void ISpellcheckConsumer.OnShowUI(ISpellcheckProducer producer)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnShowUI");

            try
            {
                if (!IsVisible && !this.isClosed)
                {
                    Show();
                }
                producer.ContinueWithUI();
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        void ISpellcheckConsumer.OnBadWord(CheckResult result)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnBadWord");

            try
            {
                var viewModel = SpellcheckViewModel;

                // The run has chosen the replacement (empty for a doubled word, which is removed),
                // so the previous word's selection must not overwrite it.
                viewModel.SelectedSuggestion = null;
                viewModel.CurrentText = result.Word;
                viewModel.Suggestions = result.Suggestions == null ? null : new ObservableCollection<string>(result.Suggestions);
                viewModel.ReplacementText = result.Replacement;

                viewModel.CanIgnore = this.producer.CanExecuteAction(SpellcheckAction.Ignore);
                viewModel.CanIgnoreAll = this.producer.CanExecuteAction(SpellcheckAction.IgnoreAll);
                viewModel.CanAdd = this.producer.CanExecuteAction(SpellcheckAction.Add);
                viewModel.CanChange = this.producer.CanExecuteAction(SpellcheckAction.Change);
                viewModel.CanChangeAll = this.producer.CanExecuteAction(SpellcheckAction.ChangeAll);
                viewModel.CanDelete = this.producer.CanExecuteAction(SpellcheckAction.Delete);
                viewModel.CanUndo = this.producer.CanExecuteAction(SpellcheckAction.Undo);
                viewModel.CanSuggest = true;
                viewModel.IsProcessing = false;

                CommandManager.InvalidateRequerySuggested();
                this.replacementText.Focus();
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// A change of the text under the run cancels the run itself, and OnFinish follows.
        /// </summary>
        void ISpellcheckConsumer.OnTextChanged()
        {
        }

        /// <summary>
        /// The added word is then kept in the text through Change; nothing more to show.
        /// </summary>
        void ISpellcheckConsumer.OnWordAddedToDictionary()
        {
        }

        void ISpellcheckConsumer.OnFinish(ISpellcheckProducer producer)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnFinish");

            try
            {
                this.cancellationRegistration.Dispose();

                var viewModel = SpellcheckViewModel;
                viewModel.IsSuccess = producer.IsSucceeded;
                viewModel.ErrorText = producer.IsFaulted ? producer.Error.Message : null;
                viewModel.IsProcessing = false;
                viewModel.IsDone = true;

                // The run waits for this before it puts the editor back.
                producer.ContinueWithUI();

                if (!this.isClosed)
                {
                    Close();
                }
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion
    }
}
