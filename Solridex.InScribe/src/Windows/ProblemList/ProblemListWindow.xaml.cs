/*
 * Keeps one editor control and the problem list in step. When the view model's CurrentProblem
 * changes, the window copies the editor's HTML back into the problem it last loaded, then loads
 * the new problem's document through a memory stream. The insert and save commands take the same
 * documentLock to flush the editor before running the view model's command, so two copies never
 * interleave. Nothing reaches the editor until InitializeCKEditorAsync sets isEditorReady. Finish
 * records Result and IsDone once, whichever way the window ends first.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.ProblemList
{
    /// <summary>
    /// Edits the patient's problem list: the chosen problem's document is in the editor, and is
    /// put back into the problem before another is chosen, inserted or saved. The editor starts
    /// once the window shows (InitializeCKEditorAsync); it takes the user's shortcut keys for its
    /// edit commands.
    /// </summary>
    public partial class ProblemListWindow : Window
    {
        /// <summary>
        /// The Save Problems command is also what the user's Save key is bound to in
        /// AddShortcutKeys.
        /// </summary>
        public static RoutedCommand InsertProblem = new RoutedCommand("Insert Problem", typeof(ProblemListWindow));
        public static RoutedCommand InsertAllProblems = new RoutedCommand("Insert All Problems", typeof(ProblemListWindow));
        public static RoutedCommand SaveProblems = new RoutedCommand("Save Problems", typeof(ProblemListWindow));
        public static RoutedCommand FinishProblems = new RoutedCommand("Finish Problems", typeof(ProblemListWindow));

        /// <summary>
        /// The change callback moves the PropertyChanged subscription from the old view model to
        /// the new one, so a replaced view model no longer drives the editor.
        /// </summary>
        public static readonly DependencyProperty ProblemListViewModelProperty = DependencyProperty.Register("ProblemListViewModel", typeof(ProblemListViewModel), typeof(ProblemListWindow), new PropertyMetadata(null, OnProblemListViewModelChanged));

        /// <summary>
        /// UTF-8 with no byte-order mark, used for both loading and saving the editor, so the HTML
        /// bytes carry no marker ahead of the markup.
        /// </summary>
        private static readonly Encoding documentEncoding = new UTF8Encoding(false);

        private TraceSource traceSource;

        /// <summary>
        /// One document moves between the editor and the problems at a time, since the editor
        /// takes one content change at a time.
        /// </summary>
        private readonly SemaphoreSlim documentLock = new SemaphoreSlim(1);

        /// <summary>
        /// The problem whose document the editor holds; null until the editor has started.
        /// </summary>
        private PatientProblemViewModel editedProblem;

        /// <summary>
        /// False until the editor is initialised and its shortcuts are added. Until then,
        /// CurrentProblem changes are ignored, and InitializeCKEditorAsync shows whatever is
        /// current at that point.
        /// </summary>
        private bool isEditorReady;

        public ProblemListWindow()
        {
            this.traceSource = new TraceSource(this.GetType().FullName);
            this.InitializeComponent();
        }

        public ProblemListViewModel ProblemListViewModel
        {
            get { return (ProblemListViewModel)GetValue(ProblemListViewModelProperty); }
            set { SetValue(ProblemListViewModelProperty, value); }
        }

        private static void OnProblemListViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var window = (ProblemListWindow)d;
            // The type pattern also skips null, so a first assignment only subscribes and clearing
            // the property only unsubscribes.
            if (e.OldValue is ProblemListViewModel oldViewModel)
            {
                oldViewModel.PropertyChanged -= window.ProblemListViewModel_PropertyChanged;
            }
            if (e.NewValue is ProblemListViewModel newViewModel)
            {
                newViewModel.PropertyChanged += window.ProblemListViewModel_PropertyChanged;
            }
        }

        /// <summary>
        /// Async void because it is an event handler. The exception is caught here because nothing
        /// awaits this method.
        /// </summary>
        private async void ProblemListViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Filters out every other property. This includes the StatusMessage set in the catch
            // below, which raises PropertyChanged and re-enters this handler.
            if (e.PropertyName != nameof(ProblemListViewModel.CurrentProblem))
            {
                return;
            }

            try
            {
                await this.ShowCurrentProblemAsync();
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ProblemListViewModel_PropertyChanged: {0}", ex);
                this.ProblemListViewModel.StatusMessage = "Unable to show the problem.";
            }
        }

        /// <summary>
        /// Starts the editor at the given endpoint and shows the first problem. The window must
        /// be shown first.
        /// </summary>
        public async Task InitializeCKEditorAsync(Uri ckEditorEndpoint)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "InitializeCKEditorAsync");
            try
            {
                await this.editorControl.InitializeAsync(ckEditorEndpoint);
                this.AddShortcutKeys();
                this.isEditorReady = true;

                var viewModel = this.ProblemListViewModel;
                // If no problem is chosen yet, the first one is chosen. On an empty list,
                // FirstOrDefault gives null, the setter sees no change and raises nothing, and the
                // editor stays empty. If a problem was chosen while the editor was not ready, that
                // earlier change was ignored, so it is loaded here.
                if (viewModel.CurrentProblem == null && viewModel.PatientProblems != null)
                {
                    // Showing it follows from the change notification.
                    viewModel.CurrentProblem = viewModel.PatientProblems.FirstOrDefault();
                }
                else
                {
                    await this.ShowCurrentProblemAsync();
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The editor's own commands under the keys the user chose for them.
        /// </summary>
        private void AddShortcutKeys()
        {
            // A null set of shortcut keys leaves the window without editor key bindings.
            var keys = this.ProblemListViewModel.ShortcutKeys;
            if (keys == null)
            {
                return;
            }

            var bindings = new[]
            {
                Tuple.Create(keys.Undo, (ICommand)ApplicationCommands.Undo),
                Tuple.Create(keys.Redo, (ICommand)ApplicationCommands.Redo),
                Tuple.Create(keys.Cut, (ICommand)ApplicationCommands.Cut),
                Tuple.Create(keys.Copy, (ICommand)ApplicationCommands.Copy),
                Tuple.Create(keys.Paste, (ICommand)ApplicationCommands.Paste),
                Tuple.Create(keys.Find, (ICommand)ApplicationCommands.Find),
                Tuple.Create(keys.Replace, (ICommand)ApplicationCommands.Replace),
                Tuple.Create(keys.Indent, (ICommand)EditorCommands.Indent),
                Tuple.Create(keys.Outdent, (ICommand)EditorCommands.Outdent),
                Tuple.Create(keys.BulletedList, (ICommand)EditorCommands.BulletedList),
                Tuple.Create(keys.Save, (ICommand)SaveProblems),
            };
            // Actions the user gave no key are skipped, so only assigned keys become bindings.
            foreach (var binding in bindings.Where(i => i.Item1 != null))
            {
                // The editor is the command target, so Undo, Paste and the rest act on it even
                // when focus is elsewhere in the window. SaveProblems routes from the editor up
                // through its ancestors.
                this.InputBindings.Add(new KeyBinding(binding.Item2, binding.Item1) { CommandTarget = this.editorControl });
            }
        }

        /// <summary>
        /// Puts the edited document back into its problem, then loads the current problem's.
        /// </summary>
        private async Task ShowCurrentProblemAsync()
        {
            // Changes made before the editor is ready are dropped here. InitializeCKEditorAsync
            // shows the current problem once it is ready.
            if (!this.isEditorReady)
            {
                return;
            }

            // The lock is held across both the save and the load. If selection changes twice
            // quickly, the second run waits, then saves what the first run loaded back into the
            // first run's problem.
            await this.documentLock.WaitAsync();
            try
            {
                // This must run before editedProblem is reassigned. In the other order, the old
                // problem's text would be written into the newly chosen problem.
                await this.KeepEditedDocumentAsync();

                // Assigned even when null, so after the selection is cleared the next flush writes
                // nothing.
                this.editedProblem = this.ProblemListViewModel.CurrentProblem;
                if (this.editedProblem != null)
                {
                    using (var stream = new MemoryStream())
                    {
                        await this.editedProblem.SaveDocumentAsync(stream);
                        // SaveDocumentAsync leaves the stream positioned at its end, so it is
                        // rewound for the editor to read from the start.
                        stream.Seek(0, SeekOrigin.Begin);
                        await this.editorControl.LoadDocumentAsync(stream, ContentFormat.HTML, documentEncoding);
                    }
                }
            }
            finally
            {
                this.documentLock.Release();
            }
        }

        /// <summary>
        /// Copies the editor's document into editedProblem. Callers hold documentLock while it
        /// runs.
        /// </summary>
        private async Task KeepEditedDocumentAsync()
        {
            // Null before any problem has been shown, or after the selection was cleared.
            if (this.editedProblem == null)
            {
                return;
            }

            using (var stream = new MemoryStream())
            {
                await this.editorControl.SaveDocumentAsync(stream, documentEncoding);
                await this.editedProblem.LoadDocumentAsync(stream);
            }
        }

        /// <summary>
        /// Runs one of the main window's commands once the editor's document is back in its
        /// problem, so the command sees what the user typed.
        /// </summary>
        private async Task RunWithEditedDocumentAsync(ICommand command, string failure)
        {
            try
            {
                // The lock covers only the flush. It is released before the command runs, so a
                // selection change during the command is not blocked by it.
                await this.documentLock.WaitAsync();
                try
                {
                    await this.KeepEditedDocumentAsync();
                }
                finally
                {
                    this.documentLock.Release();
                }

                // A null parameter: the command works from the view model's problems, which now
                // include the editor's text.
                command.Execute(null);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in RunWithEditedDocumentAsync: {0}", ex);
                // The caller's failure text covers both a failed flush and a failed command.
                this.ProblemListViewModel.StatusMessage = failure;
            }
        }

        /// <summary>
        /// Example: with an empty list, Save stays enabled while Insert All is disabled (Count is
        /// 0) and Insert is disabled (no current problem).
        /// </summary>
        private void InsertProblem_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var viewModel = this.ProblemListViewModel;
            e.CanExecute = viewModel != null && viewModel.SelectCommand != null && viewModel.CurrentProblem != null;
        }

        private async void InsertProblem_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            await this.RunWithEditedDocumentAsync(this.ProblemListViewModel.SelectCommand, "Unable to Select Problem.");
        }

        private void InsertAllProblems_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var viewModel = this.ProblemListViewModel;
            e.CanExecute = viewModel != null && viewModel.SelectAllCommand != null && viewModel.PatientProblems != null && viewModel.PatientProblems.Count > 0;
        }

        private async void InsertAllProblems_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            await this.RunWithEditedDocumentAsync(this.ProblemListViewModel.SelectAllCommand, "Unable to Select Problem List.");
        }

        private void SaveProblems_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var viewModel = this.ProblemListViewModel;
            e.CanExecute = viewModel != null && viewModel.SaveCommand != null && viewModel.PatientProblems != null;
        }

        private async void SaveProblems_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            await this.RunWithEditedDocumentAsync(this.ProblemListViewModel.SaveCommand, "Unable to Save Problem List.");
        }

        private void FinishProblems_Executed(object sender, ExecutedRoutedEventArgs e)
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
            base.OnClosed(e);
            // Finish ignores a view model that is already done. So if Finish set Result to true
            // before the window closed, this Finish(false) leaves it true.
            this.Finish(false);
        }

        private void Finish(bool result)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Finish");
            try
            {
                var viewModel = this.ProblemListViewModel;
                if (viewModel != null && !viewModel.IsDone)
                {
                    // Result is written before IsDone, so whoever waits on IsDone reads the final
                    // outcome.
                    viewModel.Result = result;
                    viewModel.IsDone = true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from IsDone listeners are logged and not rethrown, so closing or
                // cancelling does not fail.
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Finish: {0}", ex);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
