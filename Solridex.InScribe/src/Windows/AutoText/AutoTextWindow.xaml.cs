/*
 * Edits auto-text scripts in an editor control that holds at most one item, editedItem, at a time.
 * Before another item is loaded, and on Save, Close and Insert, the editor's unsaved script is
 * written back to that item through the auto-text subsystem. Selection and filter changes are
 * handled only after InitializeCKEditorAsync subscribes to the view model, so nothing loads before
 * the editor is ready. New items, named in a dialog with empty content or quickly added as encoded
 * text, are saved, listed and then selected, and selecting them loads them. Insert is enabled only
 * while a job is active.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Subsystems.Analytics;
using Solridex.InScribe.Subsystems.AutoText;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.ViewModels;
using Timer = Solridex.InScribe.Subsystems.Analytics.Timer;

namespace Solridex.InScribe.Windows.AutoText
{
    /// <summary>
    /// The AutoText manager: the user's auto-texts in a filtered list, the selected one's script
    /// in a CKEditor to edit, new ones named in AutoTextNameWindow or quickly added as plain text,
    /// the demographic fields and field functions to insert into the script. Insert hands the
    /// selected auto-text back (CurrentItem) for the transcription, which a job must be active
    /// for; the window follows the jobs to know.
    /// </summary>
    public partial class AutoTextWindow : Window, IJobSubsystemSink
    {
        #region Fields

        /// <summary>
        /// Named after the runtime type's full name, as in the other windows.
        /// </summary>
        private readonly TraceSource traceSource;

        /// <summary>
        /// The four subsystems arrive through the constructor and are used for file content, the
        /// session cancellation token, the zoom setting and load timings.
        /// </summary>
        private readonly AutoTextSubsystem autoTextSubsystem;
        private readonly SessionSubsystem sessionSubsystem;
        private readonly SettingsSubsystem settingsSubsystem;
        private readonly AnalyticsSubsystem analyticsSubsystem;

        /// <summary>
        /// The auto-text whose script the editor holds; its edits are saved back to it before
        /// another is loaded and when the window is done. Null while the editor holds none.
        /// </summary>
        private AutoTextFileViewModel editedItem;

        #endregion

        #region Properties

        /// <summary>
        /// Registered without a change callback. PropertyChanged is hooked once in
        /// InitializeCKEditorAsync and unhooked from whatever view model is set when the window
        /// closes.
        /// </summary>
        public static readonly DependencyProperty AutoTextViewModelProperty =
            DependencyProperty.Register("AutoTextViewModel", typeof(AutoTextViewModel), typeof(AutoTextWindow));

        public static RoutedCommand NewItem = new RoutedCommand("New AutoText", typeof(AutoTextWindow));
        public static RoutedCommand SaveItem = new RoutedCommand("Save AutoText", typeof(AutoTextWindow));
        public static RoutedCommand QuickAdd = new RoutedCommand("Quick Add AutoText", typeof(AutoTextWindow));
        public static RoutedCommand InsertField = new RoutedCommand("Insert Field", typeof(AutoTextWindow));
        public static RoutedCommand InsertFunction = new RoutedCommand("Insert Function", typeof(AutoTextWindow));
        /// <summary>
        /// Despite the field's name, this is the Insert command that hands the selected auto-text
        /// back.
        /// </summary>
        public static RoutedCommand SelectItem = new RoutedCommand("Insert AutoText", typeof(AutoTextWindow));

        public AutoTextViewModel AutoTextViewModel
        {
            get { return (AutoTextViewModel)GetValue(AutoTextViewModelProperty); }
            set { SetValue(AutoTextViewModelProperty, value); }
        }

        #endregion

        #region Constructors

        public AutoTextWindow(AutoTextSubsystem autoTextSubsystem, SessionSubsystem sessionSubsystem, SettingsSubsystem settingsSubsystem, AnalyticsSubsystem analyticsSubsystem)
        {
            // Created before InitializeComponent, so handlers run during XAML loading already have
            // a trace source.
            this.traceSource = new TraceSource(GetType().FullName);
            this.autoTextSubsystem = autoTextSubsystem;
            this.sessionSubsystem = sessionSubsystem;
            this.settingsSubsystem = settingsSubsystem;
            this.analyticsSubsystem = analyticsSubsystem;
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Starts the script editor; the window must be shown first. From then on the selected
        /// auto-text is loaded into it.
        /// </summary>
        public async Task InitializeCKEditorAsync(Uri ckEditorEndpoint)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "InitializeCKEditorAsync");

            try
            {
                // Awaited before zoom and subscription, so a selection made earlier is not loaded
                // into an editor that is not ready. Errors are not caught here and reach the
                // caller.
                await this.editorControl.InitializeAsync(ckEditorEndpoint);

                // The script is shown at the zoom the user keeps for transcriptions.
                this.editorControl.ZoomLevel = this.settingsSubsystem.GetInScribeUserSettingsWithDefaults().EditorZoomLevel ?? 1.0;

                // From here on, each SelectedItem change saves the editor and loads the new item.
                AutoTextViewModel.PropertyChanged += AutoTextViewModel_PropertyChanged;
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region Methods

        protected override void OnClosed(EventArgs e)
        {
            // Trace starts after the base close has run.
            base.OnClosed(e);
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");

            try
            {
                // Unhooked first, so later view model changes do not load into the closed editor.
                AutoTextViewModel.PropertyChanged -= AutoTextViewModel_PropertyChanged;

                // Any close that did not pass through Insert or Close inserts nothing.
                if (!AutoTextViewModel.IsDone)
                {
                    AutoTextViewModel.CurrentItem = null;
                    AutoTextViewModel.IsDone = true;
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

        /// <summary>
        /// Being async void, this handler catches everything itself. An exception that escaped
        /// would surface on the dispatcher instead of in a status message.
        /// </summary>
        private async void AutoTextViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Properties are matched by name string. Changes to all other properties are
                // ignored.
                if (e.PropertyName == "SelectedItem")
                {
                    await ShowSelectedItemAsync();
                }
                else if (e.PropertyName == "Filter")
                {
                    string filter = AutoTextViewModel.Filter;
                    // A null filter shows every item. Otherwise each item is kept when its name
                    // contains the text, ignoring case in the current culture. For example, "ab"
                    // keeps "Lab Result" and "ABDOMEN" and hides "Chest". The cast expects every
                    // item to be an AutoTextFileViewModel.
                    CollectionViewSource.GetDefaultView(AutoTextViewModel.AutoTextItems).Filter = string.IsNullOrEmpty(filter)
                        ? null
                        : new Predicate<object>(i => ((AutoTextFileViewModel)i).Name.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0);
                }
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in AutoTextViewModel_PropertyChanged: {0}", exception);
                // A failure while saving the previous script also lands here and is reported as a
                // load failure.
                AutoTextViewModel.StatusMessage = "Unable to Load AutoText.";
            }
        }

        /// <summary>
        /// Saves the script in the editor, then loads the selected auto-text's.
        /// </summary>
        private async Task ShowSelectedItemAsync()
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "ShowSelectedItemAsync");

            try
            {
                // If this save throws, editedItem is left set and the editor keeps the previous
                // item. The exception then goes on to the handler's catch.
                await SaveEditedItemAsync();

                // Cleared first, so a load that fails leaves no item to be overwritten with the
                // previous script.
                this.editedItem = null;
                // With editedItem null, Save, Insert Field and Insert Function are disabled
                // through their CanExecute handlers. Read-only blocks typing that belongs to no
                // item.
                this.editorControl.IsReadOnly = true;

                var item = AutoTextViewModel.SelectedItem;
                // With nothing selected, the editor keeps showing its last content, read-only.
                if (item == null)
                {
                    return;
                }

                // The timing covers both fetching the content and loading it into the editor. It
                // is reported only when both succeed.
                var loadDocumentTimer = new Timer();
                using (var stream = new MemoryStream())
                {
                    await this.autoTextSubsystem.LoadContentAsync(ModelFactory.CreateAutoTextFile(item), stream, this.sessionSubsystem.ActiveSessionCancellationToken);
                    // Rewound so the editor reads what was just written from its start.
                    stream.Position = 0;
                    await this.editorControl.LoadDocumentAsync(stream, ContentFormat.HTML, Encoding.UTF8);
                }
                this.analyticsSubsystem.TrackAggregateTiming(loadDocumentTimer, Category.Editor, TimingVariable.EditorLoadDocumentAsync, "Load AutoText");

                // Set only after a successful load, so a failed load leaves the editor read-only
                // with no item to save to.
                this.editedItem = item;
                this.editorControl.IsReadOnly = false;
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private async Task SaveEditedItemAsync()
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SaveEditedItemAsync");

            try
            {
                // Does nothing, and shows no status, when no item is loaded or the editor has no
                // unsaved edits.
                if (this.editedItem == null || !this.editorControl.IsDirty)
                {
                    return;
                }

                using (var stream = new MemoryStream())
                {
                    // Without a byte-order mark: the main window reads the comments' auto-text
                    // straight into a string.
                    await this.editorControl.SaveDocumentAsync(stream, new UTF8Encoding(false));
                    // Rewound so the subsystem reads the saved script from its start.
                    stream.Position = 0;
                    await this.autoTextSubsystem.SaveContentAsync(ModelFactory.CreateAutoTextFile(this.editedItem), stream, this.sessionSubsystem.ActiveSessionCancellationToken);
                }
                AutoTextViewModel.StatusMessage = "AutoText Saved.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Writes the new auto-text, lists it and selects it, which loads it into the editor.
        /// </summary>
        private async Task AddItemAsync(string name, string content)
        {
            // Encoded like saved scripts, without a byte-order mark. Empty content gives an empty
            // file.
            using (var stream = new MemoryStream(new UTF8Encoding(false).GetBytes(content)))
            {
                var autoTextFile = await this.autoTextSubsystem.AddFileAsync(name, stream, this.sessionSubsystem.ActiveSessionCancellationToken);
                var item = ViewModelFactory.CreateAutoTextFileViewModel(autoTextFile);
                // Appended to the list, which the current filter view may still hide.
                AutoTextViewModel.AutoTextItems.Add(item);
                // Selecting raises the handler that saves the previous script and loads this one.
                // The handler reports its own failures, so an add can succeed while its load
                // fails.
                AutoTextViewModel.SelectedItem = item;
            }
        }

        /// <summary>
        /// The Close button. It saves, then ends the window with nothing to insert.
        /// </summary>
        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");

            try
            {
                // If the save fails, IsDone stays false and the window stays open showing the
                // error.
                await SaveEditedItemAsync();
                AutoTextViewModel.CurrentItem = null;
                AutoTextViewModel.IsDone = true;
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", exception);
                AutoTextViewModel.StatusMessage = "Unable to Save AutoText.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void ListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Raises the Insert command with this window as target, so a double-click runs the
            // Insert handler.
            SelectItem.Execute(null, this);
        }

        #endregion

        #region Commands

        private void NewItem_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // New is offered once the view model has its item list.
            e.CanExecute = AutoTextViewModel != null && AutoTextViewModel.AutoTextItems != null;
        }

        private async void NewItem_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "NewItem_Executed");

            try
            {
                var autoTextNameViewModel = new AutoTextNameViewModel();
                var autoTextNameWindow = new AutoTextNameWindow
                {
                    AutoTextSubsystem = this.autoTextSubsystem,
                    AutoTextNameViewModel = autoTextNameViewModel,
                    Owner = this,
                    Language = Language
                };
                // Awaited with the session's token, so an ending session also ends the wait.
                await autoTextNameWindow.ShowDialogAsync(autoTextNameViewModel, this.sessionSubsystem.ActiveSessionCancellationToken);

                // A cancelled name dialog leaves Name null.
                if (autoTextNameViewModel.Name != null)
                {
                    // The new item starts with an empty script.
                    await AddItemAsync(autoTextNameViewModel.Name, string.Empty);
                    AutoTextViewModel.StatusMessage = "AutoText Added.";
                }
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in NewItem_Executed: {0}", exception);
                AutoTextViewModel.StatusMessage = "Unable to Add AutoText.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void SaveItem_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Does not test IsDirty, so Save on an unchanged script does nothing and shows no
            // message.
            e.CanExecute = this.editedItem != null;
        }

        private async void SaveItem_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SaveItem_Executed");

            try
            {
                await SaveEditedItemAsync();
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SaveItem_Executed: {0}", exception);
                AutoTextViewModel.StatusMessage = "Unable to Save AutoText.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void QuickAdd_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                // The name must pass the subsystem's validity check and the text must be
                // non-empty. Any exception, such as a throwing check, disables the command.
                e.CanExecute = AutoTextViewModel != null
                    && AutoTextViewModel.AutoTextItems != null
                    && !string.IsNullOrEmpty(AutoTextViewModel.QuickAddValue)
                    && this.autoTextSubsystem.IsValid(AutoTextViewModel.QuickAddName);
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in QuickAdd_CanExecute: {0}", exception);
                e.CanExecute = false;
            }
        }

        private async void QuickAdd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "QuickAdd_Executed");

            try
            {
                // The text is typed plain and kept as HTML, as the transcription takes auto-text.
                await AddItemAsync(AutoTextViewModel.QuickAddName, WebUtility.HtmlEncode(AutoTextViewModel.QuickAddValue));
                // Cleared only after the add succeeds, so a failed add keeps what the user typed.
                AutoTextViewModel.QuickAddName = null;
                AutoTextViewModel.QuickAddValue = null;
                AutoTextViewModel.StatusMessage = "AutoText Added.";
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in QuickAdd_Executed: {0}", exception);
                AutoTextViewModel.StatusMessage = "Unable to Add AutoText.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void InsertField_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Fields need a loaded item, because the editor is read-only without one.
            e.CanExecute = this.editedItem != null && AutoTextViewModel.SelectedField != null;
        }

        private void InsertField_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            InsertIntoScript("InsertField_Executed", AutoTextViewModel.SelectedField);
        }

        private void InsertFunction_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.editedItem != null && AutoTextViewModel.SelectedFunction != null;
        }

        private void InsertFunction_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            InsertIntoScript("InsertFunction_Executed", AutoTextViewModel.SelectedFunction);
        }

        /// <summary>
        /// Fields and functions are bracketed field strings, typed into the script at the cursor.
        /// </summary>
        private void InsertIntoScript(string name, string fieldString)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, name);

            try
            {
                // The text goes in at the editor's cursor.
                this.editorControl.InsertText(fieldString);
                // Focus returns to the editor, so typing continues in the script.
                this.editorControl.Focus();
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", name, exception);
                AutoTextViewModel.StatusMessage = "Unable to Insert Field.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Inserting into the transcription needs an active job (CanSelectItem).
        /// </summary>
        private void SelectItem_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // CanSelectItem is switched by the job notifications below.
            e.CanExecute = AutoTextViewModel != null && AutoTextViewModel.CanSelectItem && AutoTextViewModel.SelectedItem != null;
        }

        private async void SelectItem_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SelectItem_Executed");

            try
            {
                // Saved first, so the transcription gets the script as edited.
                await SaveEditedItemAsync();
                // CurrentItem is set before IsDone, so whatever reacts to IsDone reads the chosen
                // item. If the save fails, neither is set and the window stays open.
                AutoTextViewModel.CurrentItem = AutoTextViewModel.SelectedItem;
                AutoTextViewModel.IsDone = true;
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SelectItem_Executed: {0}", exception);
                AutoTextViewModel.StatusMessage = "Unable to Insert AutoText.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region IJobSubsystemSink

        /// <summary>
        /// An auto-text can be inserted while a job is active.
        /// </summary>
        Task IJobSubsystemSink.ActivatedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
        {
            AutoTextViewModel.CanSelectItem = true;
            // A completed Task, since there is nothing to await.
            return Task.FromResult(0);
        }

        Task IJobSubsystemSink.DeactivatingJobAsync(JobSubsystem subsystem, Job job)
        {
            // Insert is disabled as soon as the job begins deactivating.
            AutoTextViewModel.CanSelectItem = false;
            return Task.FromResult(0);
        }

        /// <summary>
        /// This window ignores the other notifications; each returns a completed task, and the
        /// questions are answered yes.
        /// </summary>
        Task IJobSubsystemSink.AddingJobAsync(JobSubsystem subsystem, Job job)
        {
            return Task.FromResult(0);
        }

        Task IJobSubsystemSink.RemovingJobAsync(JobSubsystem subsystem, Job job)
        {
            return Task.FromResult(0);
        }

        Task IJobSubsystemSink.ActivatingJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
        {
            return Task.FromResult(0);
        }

        Task IJobSubsystemSink.ActivatingJobFailedAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
        {
            return Task.FromResult(0);
        }

        Task<bool> IJobSubsystemSink.CompletingJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
        {
            // Answering true does not hold up completing the job.
            return Task.FromResult(true);
        }

        Task IJobSubsystemSink.CompletedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
        {
            return Task.FromResult(0);
        }

        Task IJobSubsystemSink.UncompletedJobAsync(JobSubsystem jobSubsystem, Job job)
        {
            return Task.FromResult(0);
        }

        Task<bool> IJobSubsystemSink.QueuingJobAsync(JobSubsystem jobSubsystem, Job uploadJob, CancellationToken cancellationToken)
        {
            // Answering true does not hold up queuing the job.
            return Task.FromResult(true);
        }

        #endregion
    }
}
