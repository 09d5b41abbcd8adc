using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using Solridex.DataFlow;
using Solridex.InScribe.Controls;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.Analytics;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The window's start and end: the view model, the subsystems handed in by the sink, the
    /// flows the commands are built on, and what happens when the window is loaded and closed.
    /// </summary>
    public partial class MainWindow
    {
        #region Flows

        // The sources the command flows of InitializeCommandBindings are built on. The session,
        // job and header configuration are filled as they start; the subsystems as they are set;
        // the panels' controls when a job is activated and the demographic controls when its
        // header configuration is built.
        private readonly Source<Session> __sessionContainer = new Source<Session>();
        private readonly Source<Job> __jobContainer = new Source<Job>();
        private readonly Source<HeaderConfigurationContainer> __headerConfigurationContainer = new Source<HeaderConfigurationContainer>();
        private readonly Source<Subsystems.AudioPlayer.AudioPlayerSubsystem> _AudioPlayerSubsystemContainer = new Source<Subsystems.AudioPlayer.AudioPlayerSubsystem>();
        private readonly Source<Subsystems.Operation.OperationSubsystem> _OperationSubsystemContainer = new Source<Subsystems.Operation.OperationSubsystem>();
        private readonly Source<JumpSubsystem> _JumpSubsystemContainer = new Source<JumpSubsystem>();
        private readonly Source<TranscriptionCCsControl> __ccControlContainer = new Source<TranscriptionCCsControl>();
        private readonly Source<AdditionalAuthenticatorsControl> __additionalAuthenticatorsControlContainer = new Source<AdditionalAuthenticatorsControl>();
        private readonly Source<CommentTagsControl> __commentTagsControlContainer = new Source<CommentTagsControl>();
        private readonly Source<CommentsControl> __commentsControlContainer = new Source<CommentsControl>();
        private readonly Source<DiscreteDataControl> __discreteDataControlContainer = new Source<DiscreteDataControl>();
        private readonly Source<UIElement> __demographicsControlContainer = new Source<UIElement>();
        private readonly Source<UIElement> __patientIdControlContainer = new Source<UIElement>();
        private readonly Source<UIElement> __patientNameControlContainer = new Source<UIElement>();
        private readonly Source<UIElement> __patientGenderControlContainer = new Source<UIElement>();
        private readonly Source<UIElement> __patientBirthdateControlContainer = new Source<UIElement>();
        private readonly Source<UIElement> __appointmentDateControlContainer = new Source<UIElement>();
        private readonly Source<UIElement> __orderNumberControlContainer = new Source<UIElement>();
        private readonly Source<UIElement> __authorControlContainer = new Source<UIElement>();
        private readonly Source<UIElement> __documentTypeControlContainer = new Source<UIElement>();
        private readonly Source<UIElement> __locationControlContainer = new Source<UIElement>();
        private readonly Source<UIElement> __patientLetterControlContainer = new Source<UIElement>();
        private readonly Source<UIElement> __userField1ControlContainer = new Source<UIElement>();
        private readonly Source<UIElement> __userField2ControlContainer = new Source<UIElement>();
        private readonly Source<UIElement> __userField3ControlContainer = new Source<UIElement>();
        private readonly Source<UIElement> __userField4ControlContainer = new Source<UIElement>();
        private readonly Source<UIElement> __userField5ControlContainer = new Source<UIElement>();

        /// <summary>
        /// The jump targets of the demographic controls of the current header configuration (key
        /// tips 1 to 9 under the demographics tab), rebuilt with the panel.
        /// </summary>
        private readonly List<JumpTarget> demographicsControlJumpTargets = new List<JumpTarget>();

        #endregion

        public MainWindowViewModel MainWindowViewModel { get; private set; }

        #region Constructor

        public MainWindow(IMainWindowSink sink)
        {
            this.traceSource = new TraceSource(this.GetType().FullName);

            this.MainWindowViewModel = new MainWindowViewModel
            {
                ZoomLevel = 1.0,
                ZoomLevels = new ObservableCollection<NameDoubleValueViewModel>(ViewModelFactory.CreateZoomLevelList()),
                FocusedControlLabelBrush = SystemColors.HighlightBrush
            };
            // The field visitors bind the demographic lists to these views, so that a selection
            // in one list does not move the current item of another bound to the same list.
            this.MainWindowViewModel.AuthorsCollectionViewSource = this.CreateCollectionViewSource(nameof(MainWindowViewModel.Authors));
            this.MainWindowViewModel.DocumentTypesCollectionViewSource = this.CreateCollectionViewSource(nameof(MainWindowViewModel.DocumentTypes));
            this.MainWindowViewModel.LocationsCollectionViewSource = this.CreateCollectionViewSource(nameof(MainWindowViewModel.Locations));
            this.MainWindowViewModel.PatientLettersCollectionViewSource = this.CreateCollectionViewSource(nameof(MainWindowViewModel.PatientLetters));
            this.DataContext = this.MainWindowViewModel;

            this.InitializeComponent();

            this.InitializeGlobalSubsystems(sink);
            this.applicationUptimeAnalyticsTimer = sink.Uptime;
            this.InitializeLocalSubsystems();
            // The commands' flows read the subsystems' sources, so they are built once those are in.
            this.InitializeCommandBindings();

            this.MainWindowViewModel.LocalizedStrings = this.LocalizationSubsystem.Current;
            this.ApplyUserSettings(this.SettingsSubsystem.GetInScribeUserSettingsWithDefaults());

            this.InitializeRecentJobTimer();
            this.InitializeJobTimer();
            this.InitializeSaveJobTimer();

            this.Loaded += this.MainWindow_Loaded;
            this.Closing += this.MainWindow_Closing;
        }

        #endregion

        #region Private Methods

        private CollectionViewSource CreateCollectionViewSource(string listPropertyName)
        {
            var collectionViewSource = new CollectionViewSource();
            BindingOperations.SetBinding(collectionViewSource, CollectionViewSource.SourceProperty,
                new Binding(listPropertyName) { Source = this.MainWindowViewModel });
            return collectionViewSource;
        }

        /// <summary>
        /// The user's settings the window shows: its place and panel sizes, the function keys'
        /// actions and the shortcut keys (the window's key bindings), spell checking as you type,
        /// document types by description, what the settings' load and save set (pedals, rewind and
        /// fast forward, the pool count), and the dictation's playback rate and volume.
        /// </summary>
        private void ApplyUserSettings(User userSettings)
        {
            WindowConfiguration windowConfiguration = userSettings.WindowConfiguration ?? new WindowConfiguration();
            this.SetWindowState(windowConfiguration);
            this.MainWindowViewModel.WindowConfiguration = ViewModelFactory.CreateWindowConfigurationViewModel(windowConfiguration);
            this.MainWindowViewModel.FunctionKeys = ViewModelFactory.CreateFunctionKeysViewModel(userSettings.FunctionKeyAssignments, this.ActionSubsystem);
            this.MainWindowViewModel.ShortcutKeys = ViewModelFactory.CreateShortcutKeysViewModel(this.ShortcutSubsystem.GetShortcutKeys(userSettings.ShortcutSettings));
            this.UpdateInputBindings();
            this.MainWindowViewModel.EnableSpellcheckAsYouType = userSettings.SpellcheckSettings?.SpellcheckAsYouType ?? false;
            this.MainWindowViewModel.ShowDocumentTypesByDescription = userSettings.ShowDocumentTypesByDescription ?? false;
            // The settings were loaded before this window listened to them, so the window takes
            // what their load would have set.
            this.OnUpdateMainWindowViewModelForSettingsChanged(new Subsystems.Settings.Entities.Settings { InScribeUser = userSettings });
            // The rate and volume the playback commands last kept; where the user keeps them by
            // author, the author's own replace them when the author's dictation loads.
            PlaybackSettings playbackSettings = userSettings.PlaybackSettings ?? new PlaybackSettings();
            this.MainWindowViewModel.DictationSpeed = playbackSettings.Rate ?? PlaybackAndZoomSteps.NormalPlaybackRate;
            this.MainWindowViewModel.DictationVolume = playbackSettings.Volume ?? PlaybackAndZoomSteps.MaximumVolume;
        }

        /// <summary>
        /// The editor page loads from the settings' CKEditor address; the window's handle then
        /// takes the foot pedals' device-change messages and, where the user asked for them, the
        /// function keys whose actions are valid hot keys as system-wide hot keys.
        /// </summary>
        private async void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "MainWindow_Loaded");
            try
            {
                HwndSource hwndSource = PresentationSource.FromVisual(this) as HwndSource;
                if (hwndSource != null)
                {
                    this.FootPedalSubsystem.RegisterForDeviceNotification(hwndSource);
                }

                if (this.SettingsSubsystem.GetInScribeUserSettingsWithDefaults().UseGlobalFunctionKeys == true)
                {
                    this.HotKeySubsystem.RegisterHotKeys(this, ModelFactory.CreateHotKeys(this.MainWindowViewModel.FunctionKeys));
                }

                await this.InitializeCKEditorAsync(this.SettingsSubsystem.GetCKEditorEndpoint());
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in MainWindow_Loaded: {0}", ex);
                this.OperationSubsystem.UpdateStatus("Unable to load the editor.");
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The window's keys made anew from the user's: a function key runs the action assigned to
        /// it; a shortcut key runs the window's command of its name (JumpToBirthDate's is written
        /// JumpToBirthdate), else the action of that id (the zoom keys, cut, copy, paste, indent,
        /// ...), else the editor's own command of that name (undo, redo). The function keys come
        /// first, as the first binding of a gesture wins; those registered as global hot keys never
        /// reach the window.
        /// </summary>
        private void UpdateInputBindings()
        {
            this.InputBindings.Clear();
            for (Key key = Key.F1; key <= Key.F12; key++)
            {
                var action = (ActionViewModel)typeof(FunctionKeysViewModel).GetProperty(key.ToString()).GetValue(this.MainWindowViewModel.FunctionKeys);
                if (action.Command != null)
                {
                    this.InputBindings.Add(new KeyBinding(action.Command, new KeyGesture(key)) { CommandTarget = this.editorControl });
                }
            }

            IEnumerable<RoutedCommand> editorCommands = this.editorControl.CommandBindings.Cast<CommandBinding>().Select(i => i.Command).OfType<RoutedCommand>();
            foreach (var property in typeof(ShortcutKeysViewModel).GetProperties())
            {
                var keyGesture = (KeyGesture)property.GetValue(this.MainWindowViewModel.ShortcutKeys);
                ICommand command = typeof(MainWindowViewModel).GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)?.GetValue(this.MainWindowViewModel) as ICommand
                    ?? this.ActionSubsystem.GetAction(property.Name).Command
                    ?? editorCommands.FirstOrDefault(i => i.Name == property.Name);
                if (keyGesture != null && command != null)
                {
                    this.InputBindings.Add(new KeyBinding(command, keyGesture) { CommandTarget = this.editorControl });
                }
            }
        }

        /// <summary>
        /// The first close request is held while the job is saved, finished jobs are offered for
        /// upload and the session is cleared; the window then closes itself. A second request
        /// while that runs asks for an immediate shutdown: the upload question is skipped.
        /// </summary>
        private async void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            if (this._isClosingPermitted)
            {
                return;
            }

            e.Cancel = true;
            if (this._closingInProgress)
            {
                this._wasImmediateShutdownInitiated = true;
                return;
            }

            this.traceSource.TraceEvent(TraceEventType.Start, 0, "MainWindow_Closing");
            this._closingInProgress = true;
            try
            {
                Job currentJob = this.MainWindowViewModel.CurrentJob;
                if (currentJob != null)
                {
                    await this.SaveJobToDiskAsync(currentJob);
                }

                Session session = this.SessionSubsystem.GetCurrentSession();
                Job[] finishedJobs = this.JobSubsystem.GetLoadedJobs().Where(i => i.IsDone && !i.IsLocked).ToArray();
                if (session != null && finishedJobs.Length > 0 && !this._wasImmediateShutdownInitiated)
                {
                    MessageBoxResult answer = MessageBox.Show(this,
                        string.Format("{0} finished job(s) have not been uploaded. Upload them before exiting?", finishedJobs.Length),
                        "Exit", MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Yes);
                    if (answer == MessageBoxResult.Cancel)
                    {
                        return;
                    }

                    if (answer == MessageBoxResult.Yes)
                    {
                        // As the Upload button does: a job still current when uploaded would be
                        // saved back among the active jobs when it is deactivated.
                        await this.JobSubsystem.DeactivateJobAsync(this.GetSessionCancellationToken());
                        UploadResult uploadResult = await this.DoUploadsAsync(session, this.GetSessionCancellationToken());
                        this.OperationSubsystem.UpdateStatus(this.GetUploadResultStatusMessage(uploadResult));
                    }
                }

                this.SaveWindowConfiguration();
                await this.SettingsSubsystem.SaveAsync();
                // Before the session is cleared, which sends the session's aggregates.
                this.AnalyticsSubsystem.TrackAggregateTiming(this.applicationUptimeAnalyticsTimer, Category.Application, TimingVariable.ApplicationUptime, EventAction.ExitApplication);
                await this.SessionSubsystem.ClearSessionAsync();

                // Closed from the dispatcher: a window can't be closed while its Closing runs,
                // which it still does if nothing above had to wait.
                this._isClosingPermitted = true;
                this.Dispatcher.BeginInvoke(new Action(this.Close));
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in MainWindow_Closing: {0}", ex);
                this._isClosingPermitted = true;
                this.Dispatcher.BeginInvoke(new Action(this.Close));
            }
            finally
            {
                this._closingInProgress = false;
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The window's place and panel sizes go back into the user's settings, to be restored at
        /// the next start.
        /// </summary>
        private void SaveWindowConfiguration()
        {
            User userSettings = this.SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
            WindowConfiguration windowConfiguration = ModelFactory.CreateWindowConfigurationEntity(this.MainWindowViewModel.WindowConfiguration);
            this.UpdateWindowState(windowConfiguration);
            userSettings.WindowConfiguration = windowConfiguration;
            this.SettingsSubsystem.UpdateInScribeUserSettings(userSettings);
        }

        #endregion
    }
}
