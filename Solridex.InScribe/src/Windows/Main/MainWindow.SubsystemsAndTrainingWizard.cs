/*
 * Part of the main window that takes the application's shared subsystems, two async callbacks and
 * some version and state values from a host sink, and creates the jump subsystem locally.
 * Subsystems that report back to the window are assigned through setters that detach the window
 * from the old instance and attach it to the new one. Some of these setters also fill or empty a
 * matching container, and the connection settings setter pushes that subsystem's proxy into the
 * window. The same part shows the dictation template list one window at a time and inserts a
 * chosen template into the editor. It also builds the command that submits a support ticket, and
 * handles the training wizard's buttons; each button handler logs a start/stop pair and turns
 * exceptions into a status message. InitializeGlobalSubsystems has to run before the forwarding
 * methods AskUserToChangePasswordAsync and SubmitTicketAsync are called, because they invoke
 * delegates that it stores.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Solridex.DataFlow;
using Solridex.Encryption;
using Solridex.FootPedals;
using Solridex.InScribe.Editor.CKEditor;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.Action;
using Solridex.InScribe.Subsystems.Analytics;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.AutoText;
using Solridex.InScribe.Subsystems.Backup;
using Solridex.InScribe.Subsystems.Caching;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Dictionary;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Localization;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Reporting;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Shortcuts;
using Solridex.InScribe.Subsystems.Storage;
using Solridex.InScribe.Subsystems.Training;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.TrainingProxy;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Tickets;
using Solridex.InScribe.Windows.Training;
using Solridex.InScribe.Windows.Templates;
using IFX.KB.Services.Contracts;
using Application = System.Windows.Application;
using Button = System.Windows.Controls.Button;
using Clipboard = System.Windows.Clipboard;
using ComboBox = System.Windows.Controls.ComboBox;
using Control = System.Windows.Controls.Control;
using ListBox = System.Windows.Controls.ListBox;
using MessageBox = System.Windows.MessageBox;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;
using SaveFileDialog = Microsoft.Win32.SaveFileDialog;
using TextBox = System.Windows.Controls.TextBox;
using Solridex.WpfPatterns.Commands;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow : Subsystems.AudioPlayer.IAudioPlayerSubsystemSink, Subsystems.ConnectionSettings.IConnectionSettingsSubsystemSink, Editor.Common.IEditorSink, Subsystems.FootPedal.IFootPedalSubsystemSink, Subsystems.HotKeys.IHotKeySubsystemSink, Subsystems.Job.IJobSubsystemSink, Subsystems.Jump.IJumpSubsystemSink, Subsystems.Operation.IOperationSubsystemSink, Subsystems.Session.ISessionSubsystemSink, Subsystems.Settings.ISettingsSubsystemSink, Subsystems.Transfer.ITransferSubsystemSink
    {
        #region Subsystems

        #region Initialize

        /// <summary>
        /// Copies every subsystem reference, both callbacks and the three information values from
        /// the sink. The assignments go through the properties, so subsystems with custom setters
        /// get this window registered as a listener as a side effect, while the rest are plain
        /// auto-properties. If the sink is null, the first access throws; the finally still writes
        /// the Stop event.
        /// </summary>
        [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
        private void InitializeGlobalSubsystems(IMainWindowSink sink)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "InitializeGlobalSubsystems");

            // Assignments run in order with no catch. If one setter throws, for example while
            // registering a listener or while fetching and applying the connection proxy, every
            // later property keeps its previous value.
            try
            {
                #region General

                JobSubsystem = sink.JobSubsystem;
                DatabaseSubsystem = sink.DatabaseSubsystem;
                SessionSubsystem = sink.SessionSubsystem;
                StorageSubsystem = sink.StorageSubsystem;
                ActionSubsystem = sink.ActionSubsystem;
                // Assigning the operation subsystem also fills the operation container, and the
                // connection settings assignment below calls SetProxy, so these lines do more than
                // store a reference.
                OperationSubsystem = sink.OperationSubsystem;
                AutoTextSubsystem = sink.AutoTextSubsystem;
                ReportingSubsystem = sink.ReportingSubsystem;
                DictionarySubsystem = sink.DictionarySubsystem;
                BackupSubsystem = sink.BackupSubsystem;
                LocalizationSubsystem = sink.LocalizationSubsystem;
                SettingsSubsystem = sink.SettingsSubsystem;
                ShortcutSubsystem = sink.ShortcutSubsystem;
                HotKeySubsystem = sink.HotKeySubsystem;
                TrainingSubsystem = sink.TrainingSubsystem;
                ConnectionSettingsSubsystem = sink.ConnectionSettingsSubsystem;
                CachingSubsystem = sink.CachingSubsystem;
                TransferSubsystem = sink.TransferSubsystem;
                AnalyticsSubsystem = sink.AnalyticsSubsystem;
                AudioPlayerSubsystem = sink.AudioPlayerSubsystem;
                FootPedalSubsystem = sink.FootPedalSubsystem;

                #endregion

                #region Functions

                // Until these two lines run, the public forwarding methods invoke a null delegate
                // and throw NullReferenceException.
                _AskUserToChangePasswordAsyncFunc = sink.AskUserToChangePasswordAsync;
                _SubmitTicketAsyncFunc = sink.SubmitTicketAsync;

                #endregion

                #region Information

                // Plain copies with public setters, so anything holding the window can overwrite
                // them later.
                ApplicationVersion = sink.ApplicationVersion;
                IEVersion = sink.IEVersion;
                ApplicationState = sink.ApplicationState;

                #endregion
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The jump subsystem is built here from this window and jumpCanvas rather than taken from
        /// the sink. The setter then registers the window as a listener and fills the jump
        /// container. A second call creates a new instance, and the setter detaches the window from
        /// the old one.
        /// </summary>
        [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
        private void InitializeLocalSubsystems()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "InitializeLocalSubsystems");

            try
            {
                JumpSubsystem = new JumpSubsystem(this, jumpCanvas);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region Jump

        /// <summary>
        /// Reference comparison makes assigning the same instance a no-op, so the window is never
        /// added as a listener twice. For example, assigning instance A twice runs AddListener
        /// once; assigning B afterwards removes the window from A before adding it to B.
        /// </summary>
        public JumpSubsystem JumpSubsystem
        {
            get { return _JumpSubsystem; }
            private set
            {
                if (!ReferenceEquals(value, _JumpSubsystem))
                {
                    if (_JumpSubsystem != null)
                    {
                        // Detaching before the field changes stops the old subsystem from calling
                        // back into a window that no longer refers to it.
                        _JumpSubsystem.RemoveListener(this);
                    }

                    _JumpSubsystem = value;

                    if (value != null)
                    {
                        value.AddListener(this);
                        // The container follows the field: it is filled with every non-null
                        // instance and emptied when null is assigned.
                        _JumpSubsystemContainer.Fill(value);
                    }
                    else
                    {
                        _JumpSubsystemContainer.Empty();
                    }
                }
            }
        }

        #endregion

        #region Job

        /// <summary>
        /// Same detach-then-attach pattern as the jump subsystem, without a container.
        /// </summary>
        public JobSubsystem JobSubsystem
        {
            get { return _JobSubsystem; }
            private set
            {
                if (!ReferenceEquals(value, _JobSubsystem))
                {
                    if (_JobSubsystem != null)
                    {
                        _JobSubsystem.RemoveListener(this);
                    }

                    _JobSubsystem = value;

                    if (value != null)
                    {
                        _JobSubsystem.AddListener(this);
                    }
                }
            }
        }

        #endregion

        #region Transfer

        /// <summary>
        /// Unlike the other subsystem properties this setter is public, so callers outside the
        /// window can swap the transfer subsystem; listener registration still follows the same
        /// rules.
        /// </summary>
        public TransferSubsystem TransferSubsystem
        {
            get { return _TransferSubsystem; }
            set
            {
                if (!ReferenceEquals(value, _TransferSubsystem))
                {
                    if (_TransferSubsystem != null)
                    {
                        _TransferSubsystem.RemoveListener(this);
                    }

                    _TransferSubsystem = value;

                    if (value != null)
                    {
                        _TransferSubsystem.AddListener(this);
                    }
                }
            }
        }

        #endregion

        #region Settings

        /// <summary>
        /// Detach-then-attach pattern; a null assignment only removes the window from the old
        /// subsystem.
        /// </summary>
        public SettingsSubsystem SettingsSubsystem
        {
            get { return _SettingsSubsystem; }
            private set
            {
                if (!ReferenceEquals(value, _SettingsSubsystem))
                {
                    if (_SettingsSubsystem != null)
                    {
                        _SettingsSubsystem.RemoveListener(this);
                    }

                    _SettingsSubsystem = value;

                    if (value != null)
                    {
                        _SettingsSubsystem.AddListener(this);
                    }
                }
            }
        }

        #endregion

        #region Database

        /// <summary>
        /// This and the other auto-properties below do no listener wiring and are set once from the
        /// sink.
        /// </summary>
        public DatabaseSubsystem DatabaseSubsystem { get; private set; }

        #endregion

        #region Session

        /// <summary>
        /// Detach-then-attach pattern; assigning the current instance again does nothing.
        /// </summary>
        public SessionSubsystem SessionSubsystem
        {
            get { return _SessionSubsystem; }
            private set
            {
                if (!ReferenceEquals(value, _SessionSubsystem))
                {
                    if (_SessionSubsystem != null)
                    {
                        _SessionSubsystem.RemoveListener(this);
                    }

                    _SessionSubsystem = value;

                    if (value != null)
                    {
                        _SessionSubsystem.AddListener(this);
                    }
                }
            }
        }
        #endregion

        #region Storage

        public StorageSubsystem StorageSubsystem { get; private set; }

        #endregion

        #region Action

        public ActionSubsystem ActionSubsystem { get; private set; }

        #endregion

        #region Shortcut

        public ShortcutSubsystem ShortcutSubsystem { get; private set; }

        #endregion

        #region FootPedal

        /// <summary>
        /// Detach-then-attach pattern; a null assignment leaves the window with no foot pedal
        /// subsystem registered.
        /// </summary>
        public FootPedalSubsystem FootPedalSubsystem
        {
            get { return _FootPedalSubsystem; }
            private set
            {
                if (!ReferenceEquals(value, _FootPedalSubsystem))
                {
                    if (_FootPedalSubsystem != null)
                    {
                        _FootPedalSubsystem.RemoveListener(this);
                    }

                    _FootPedalSubsystem = value;

                    if (value != null)
                    {
                        _FootPedalSubsystem.AddListener(this);
                    }
                }
            }
        }

        #endregion

        #region Operation

        /// <summary>
        /// Besides the listener handling, keeps the operation container filled with the current
        /// instance or emptied on null.
        /// </summary>
        public OperationSubsystem OperationSubsystem
        {
            get { return _OperationSubsystem; }
            private set
            {
                if (!ReferenceEquals(value, _OperationSubsystem))
                {
                    if (_OperationSubsystem != null)
                    {
                        _OperationSubsystem.RemoveListener(this);
                    }

                    _OperationSubsystem = value;

                    if (value != null)
                    {
                        value.AddListener(this);
                        _OperationSubsystemContainer.Fill(value);
                    }
                    else
                    {
                        _OperationSubsystemContainer.Empty();
                    }
                }
            }
        }

        #endregion

        #region AutoText

        public AutoTextSubsystem AutoTextSubsystem { get; private set; }

        #endregion

        #region Reporting

        public ReportingSubsystem ReportingSubsystem { get; private set; }

        #endregion

        #region Dictionary

        public DictionarySubsystem DictionarySubsystem { get; private set; }

        #endregion

        #region Backup

        public BackupSubsystem BackupSubsystem { get; private set; }

        #endregion

        #region Localization

        public LocalizationSubsystem LocalizationSubsystem { get; private set; }

        #endregion

        #region HotKey

        public HotKeySubsystem HotKeySubsystem { get; private set; }

        #endregion

        #region Training

        public TrainingSubsystem TrainingSubsystem { get; private set; }

        #endregion

        #region ConnectionSettings

        /// <summary>
        /// Besides the listener handling, this setter keeps the window's proxy matched to the
        /// subsystem. A new instance supplies its proxy, and null clears it with SetProxy(null).
        /// </summary>
        public ConnectionSettingsSubsystem ConnectionSettingsSubsystem
        {
            get { return _ConnectionSettingsSubsystem; }
            private set
            {
                if (!ReferenceEquals(value, _ConnectionSettingsSubsystem))
                {
                    if (_ConnectionSettingsSubsystem != null)
                    {
                        _ConnectionSettingsSubsystem.RemoveListener(this);
                    }

                    _ConnectionSettingsSubsystem = value;

                    if (_ConnectionSettingsSubsystem != null)
                    {
                        _ConnectionSettingsSubsystem.AddListener(this);
                        // The proxy is read once, at assignment, from the newly stored subsystem.
                        IProxy proxy = _ConnectionSettingsSubsystem.GetProxy();
                        SetProxy(proxy);
                    }
                    else
                    {
                        SetProxy(null);
                    }
                }
            }
        }

        #endregion

        #region Caching

        public CachingSubsystem CachingSubsystem { get; private set; }

        #endregion

        #region Analytics

        public AnalyticsSubsystem AnalyticsSubsystem { get; private set; }

        #endregion

        #region AudioPlayer

        /// <summary>
        /// Listener handling plus the audio player container, which is filled with the new instance
        /// or emptied on null.
        /// </summary>
        public AudioPlayerSubsystem AudioPlayerSubsystem
        {
            get { return _AudioPlayerSubsystem; }
            private set
            {
                if (!ReferenceEquals(value, _AudioPlayerSubsystem))
                {
                    if (_AudioPlayerSubsystem != null)
                    {
                        _AudioPlayerSubsystem.RemoveListener(this);
                    }

                    _AudioPlayerSubsystem = value;

                    if (value != null)
                    {
                        _AudioPlayerSubsystem.AddListener(this);
                        _AudioPlayerSubsystemContainer.Fill(value);
                    }
                    else
                    {
                        _AudioPlayerSubsystemContainer.Empty();
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Functions
        #region AskUserToChangePassword

        /// <summary>
        /// Passes every argument unchanged to the delegate taken from the sink and returns its
        /// task. There is no null check on the delegate.
        /// </summary>
        public Task<string> AskUserToChangePasswordAsync(string userName, string companyCode, string currentPassword, bool isExpired, bool isTrainingMode, PasswordComplexitySettingsViewModel passwordComplexitySettings, CancellationToken cancellationToken)
        {
            return _AskUserToChangePasswordAsyncFunc(userName, companyCode, currentPassword, isExpired, isTrainingMode, passwordComplexitySettings, cancellationToken);
        }

        #endregion

        #region SubmitTicket

        /// <summary>
        /// Forwards to the sink's delegate. The returned nullable int is the ticket number that the
        /// submit command shows to the user.
        /// </summary>
        public Task<int?> SubmitTicketAsync(string email, string phone, string comments, CompanyUser companyUser, Session currentSession, CancellationToken cancellationToken)
        {
            return _SubmitTicketAsyncFunc(email, phone, comments, companyUser, currentSession, cancellationToken);
        }
        #endregion
        #endregion

        #region Information

        /// <summary>
        /// Set from the sink in InitializeGlobalSubsystems.
        /// </summary>
        public string ApplicationVersion { get; set; }

        public string IEVersion { get; set; }

        public ApplicationState ApplicationState { get; set; }

        #endregion

        #region ShowDictationTemplates_Local

        /// <summary>
        /// Allows only one template list window, tracked in templateListWindow. If one is already
        /// open, it is restored and brought forward and this call returns null at once. Otherwise a
        /// new owned window is shown non-modally, and the call awaits the view model and returns
        /// its SelectedTemplate. Nested finally blocks close the window and clear the field even if
        /// the wait throws.
        /// </summary>
        [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
        public async Task<TemplateViewModel> ShowDictationTemplatesAsync(TemplateListViewModel templateListViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ShowDictationTemplatesAsync");

            try
            {
                if (templateListWindow != null)
                {
                    // Show and Activate do not change the window state, so a minimized window is
                    // first set back to Normal.
                    if (templateListWindow.WindowState == WindowState.Minimized)
                    {
                        templateListWindow.WindowState = WindowState.Normal;
                    }

                    templateListWindow.Show();
                    templateListWindow.Activate();

                    // The caller of this second request gets null; only the call that opened the
                    // window receives the selection.
                    return null;
                }
                else
                {
                    TemplateListWindow window = new TemplateListWindow
                    {
                        TemplateListViewModel = templateListViewModel,
                        Owner = this,
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        Language = Language,
                    };
                    // The field is set before Show, so a call made during the await below takes
                    // the first branch instead of opening a second window.
                    templateListWindow = window;

                    try
                    {
                        window.Show();

                        try
                        {
                            // The window stays open while this waits for the view model to report
                            // it is done.
                            await templateListViewModel.WaitUntilDoneAsync(cancellationToken);
                            return templateListViewModel.SelectedTemplate;
                        }
                        finally
                        {
                            // Closes the window whether the wait returned or threw.
                            window.Close();
                        }
                    }
                    finally
                    {
                        // Cleared last so the next call builds a fresh window.
                        templateListWindow = null;
                    }
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion
        #region InsertDictationTemplate_Local

        /// <summary>
        /// Reads the bracket-field user setting, downloads the template text through the proxy
        /// using the entity's EditMediaURL and the session token, and inserts it into the editor as
        /// a UTF-8 stream. Then, if the template carries MT notes, they are stored on the current
        /// job and shown. There is no catch, so failures reach the caller after the Stop event is
        /// logged.
        /// </summary>
        [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
        private async Task InsertDictationTemplateAsync(ClientUserDictationTemplate templateEntity, Subsystems.Job.Job currentJob, IProxy proxy, Subsystems.Session.Session session, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "InsertDictationTemplateAsync");

            try
            {
                Subsystems.Settings.Entities.User inScribeUserSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                // A missing setting (null) counts as false, so bracketed fields are left
                // unprocessed.
                bool processTemplateBracketFields = inScribeUserSettings.ProcessBracketedFieldsAfterInsertingDictationTemplate.GetValueOrDefault();

                ServiceProxy.Data.StringMediaContent templateContent = await proxy.GetDictationTemplateContentAsync(templateEntity.EditMediaURL, session.Token, cancellationToken);
                // A null response or null string skips the insert, but MT notes are still handled
                // below.
                if (templateContent != null && templateContent.ContentString != null)
                {
                    // The text is encoded as UTF-8 bytes to match the UTF8Encoding passed to the
                    // editor; for example, "é" becomes two bytes.
                    byte[] templateContentBytes = Encoding.UTF8.GetBytes(templateContent.ContentString);
                    // The await sits inside the using block, so the stream is disposed only after
                    // the editor has finished reading it.
                    using (MemoryStream stream = new MemoryStream(templateContentBytes))
                    {
                        await editorControl.InsertTemplateAsync(stream, new UTF8Encoding(true), processTemplateBracketFields);
                    }
                }

                // Runs whether or not any content was inserted; an empty or null MTNotes leaves
                // the job's entry unchanged.
                if (!string.IsNullOrEmpty(templateEntity.MTNotes))
                {
                    currentJob.MTNotesEntry = ModelFactory.CreateMTNotesEntry(templateEntity);

                    await ShowMTNotesAsync(currentJob.MTNotesEntry, false, cancellationToken);
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Builds an ActionCommand that starts the async submit function without awaiting it. The
        /// function marks the view model as sending and submits the ticket's email, phone and
        /// comments. On success it reports the new ticket number, then sets Result and IsDone. On
        /// failure it shows an error box and leaves IsDone unset, so the user can retry.
        /// </summary>
        private ICommand CreateSubmitTicketCommand(TicketViewModel ticketViewModel, Subsystems.Session.Session session, CompanyUser companyUser, Subsystems.Operation.Operation operation, CancellationToken cancellationToken)
        {
            // The lambda catches every exception itself, which matters because the Task it returns
            // is discarded by the command action and nothing else would observe a failure.
            Func<Task> submitTicketFunction = async () =>
            {
                ticketViewModel.IsSending = true;
                ticketViewModel.StatusMessage = "Submitting Ticket...";

                traceSource.TraceEvent(TraceEventType.Start, 0, "submitTicketFunction");
                try
                {
                    // The support number is read before submitting. If reading it throws, no
                    // ticket is sent and the failure box appears.
                    string supportNumber = SettingsSubsystem.GetSupportPhoneNumber();
                    int? createdTicketID = await SubmitTicketAsync(ticketViewModel.Email, ticketViewModel.Phone, ticketViewModel.Comments, companyUser, session, cancellationToken);
                    // A null ticket ID interpolates as empty text, giving "Ticket  Created."; an
                    // ID of 42 gives "Ticket 42 Created."
                    ticketViewModel.StatusMessage = $"Ticket {createdTicketID} Created.";
                    MessageBox.Show($"Ticket {createdTicketID} was created. To check on the status of your ticket please call support at: {supportNumber}.", "Ticket Created", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    // Result is set before IsDone so it is already in place when completion is
                    // signalled.
                    ticketViewModel.Result = true;
                    ticketViewModel.IsDone = true;
                }
                catch (Exception x)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in submitTicketFunction: {0}", x);
                    // IsDone stays false here, so the ticket view remains available for another
                    // attempt.
                    MessageBox.Show("Unable to submit ticket.", "Submit Ticket Failed", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                finally
                {
                    traceSource.TraceEvent(TraceEventType.Stop, 0);
                    // Reset in finally so the sending state clears after both success and failure.
                    ticketViewModel.IsSending = false;
                }
            };

            // The command parameter is ignored. The task is started and dropped, so the command's
            // execution returns at the first await inside the function.
            Action<object> submitTicketAction = i =>
            {
                submitTicketFunction();
            };

            return new ActionCommand(submitTicketAction);
        }

        #endregion

        #region TrainingWizard

        /// <summary>
        /// Sets IsSelected to the given value on every lesson of the program; an empty lesson list
        /// changes nothing.
        /// </summary>
        private void SetOrUnsetAllLessons(TrainingProgramViewModel programViewModel, bool setChecked)
        {
            foreach (TrainingLessonViewModel lessonViewModel in programViewModel.TrainingLessons)
            {
                lessonViewModel.IsSelected = setChecked;
            }
        }

        /// <summary>
        /// Gets the training proxy and awaits a program refresh. It then reads the programs from
        /// the proxy, maps each one to a view model and replaces TrainingPrograms with a new
        /// collection. On cancellation the status message is cleared; on any other error a message
        /// is set and the existing program list is kept.
        /// </summary>
        [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
        private async Task OnRefreshTrainingProgramsAsync(TrainingWizardViewModel trainingWizardViewModel, TrainingWizardPage page)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "OnRefreshTrainingProgramsAsync");
            try
            {
                TrainingProxy.TrainingProxy trainingProxy = TrainingSubsystem.GetProxy();
                await TrainingSubsystem.RefreshProgramsAsync();

                // Select is lazy; the mapping actually runs when the ObservableCollection
                // constructor enumerates it on the next line, still inside the try, so factory
                // errors are caught.
                IEnumerable<TrainingProgramViewModel> trainingProgramViewModels = trainingProxy.GetPrograms().Select(i => ViewModelFactory.CreateTrainingProgramViewModel(i));
                trainingWizardViewModel.TrainingPrograms = new ObservableCollection<TrainingProgramViewModel>(trainingProgramViewModels);
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "{0} was canceled.", "OnRefreshTrainingProgramsAsync");
                trainingWizardViewModel.StatusMessage = null;
            }
            catch (Exception x)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Error in {0}: {1}", "OnRefreshTrainingProgramsAsync", x);
                trainingWizardViewModel.StatusMessage = "Unable to refresh training programs.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Works synchronously and returns a completed task, so it fits the same handler shape as
        /// the async refresh. It picks an address and opens it. Any exception, including a null
        /// current session, becomes the install status message.
        /// </summary>
        [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
        private Task OnInstallTrainingPrograms(TrainingWizardViewModel trainingWizardViewModel, TrainingWizardPage page)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "OnInstallTrainingPrograms");
            try
            {
                Uri softwareURL = null;
                Subsystems.Session.Session currentSession = SessionSubsystem.GetCurrentSession();
                CompanyUserSettings companyUserSettings;
                // The company user's own settings, looked up by the session identity, take
                // priority when a record exists.
                if (DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(currentSession.Identity, out companyUserSettings))
                {
                    softwareURL = companyUserSettings.SoftwareURL;
                }
                // The fallback covers both a missing settings record and a record whose
                // SoftwareURL is null; for example, with no record the InScribe website address
                // from settings is used.
                softwareURL = softwareURL ?? SettingsSubsystem.GetInScribeWebsiteAddress();
                // The address is opened with shell execute, so the default browser takes it. A
                // null address from both sources makes ToString throw, which the general catch
                // turns into the status message.
                Process.Start(new ProcessStartInfo(softwareURL.ToString()) { UseShellExecute = true });
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "{0} was canceled.", "OnInstallTrainingPrograms");
                trainingWizardViewModel.StatusMessage = null;
            }
            catch (Exception x)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Error in {0}: {1}", "OnInstallTrainingPrograms", x);
                trainingWizardViewModel.StatusMessage = "Unable to install training programs.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }

            // Already-completed task, so callers can await this handler like the async ones.
            return Task.FromResult(0);
        }

        /// <summary>
        /// Moves the wizard to the Lesson page. The try/catch matches the other handlers, so an
        /// exception from the page setter becomes the "Unable to load lessons." message.
        /// </summary>
        [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
        private Task OnNextTrainingWizardPage(TrainingWizardViewModel trainingWizardViewModel, TrainingProgramViewModel programViewModel, TrainingWizardPage page)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "OnNextTrainingWizardPage");
            try
            {
                trainingWizardViewModel.CurrentPage = TrainingWizardPage.Lesson;
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "{0} was canceled.", "OnNextTrainingWizardPage");
                trainingWizardViewModel.StatusMessage = null;
            }
            catch (Exception x)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Error in {0}: {1}", "OnNextTrainingWizardPage", x);
                trainingWizardViewModel.StatusMessage = "Unable to load lessons.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }

            return Task.FromResult(0);
        }

        /// <summary>
        /// Moves the wizard back to the Program page; failures become the "Unable to load
        /// programs." message.
        /// </summary>
        [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
        private Task OnPreviousTrainingWizardPage(TrainingWizardViewModel trainingWizardViewModel, TrainingWizardPage page)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "OnPreviousTrainingWizardPage");
            try
            {
                trainingWizardViewModel.CurrentPage = TrainingWizardPage.Program;
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "{0} was canceled.", "OnPreviousTrainingWizardPage");
                trainingWizardViewModel.StatusMessage = null;
            }
            catch (Exception x)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Error in {0}: {1}", "OnPreviousTrainingWizardPage", x);
                trainingWizardViewModel.StatusMessage = "Unable to load programs.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }

            return Task.FromResult(0);
        }

        /// <summary>
        /// Completes the wizard only when the program has at least one selected lesson. Otherwise a
        /// message box asks for one and the wizard stays open. A null program or lesson list throws
        /// inside the try and becomes the finish status message.
        /// </summary>
        [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
        private Task OnFinishTrainingWizardPage(TrainingWizardViewModel trainingWizardViewModel, TrainingProgramViewModel programViewModel, TrainingWizardPage page)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "OnFinishTrainingWizardPage");
            try
            {
                // For example, three lessons with none selected makes Any return false, so the
                // prompt is shown and IsDone stays unset.
                if (!programViewModel.TrainingLessons.Any(i => i.IsSelected))
                {
                    string caption = "Select a lesson";
                    MessageBox.Show("Please select a lesson.", caption, MessageBoxButton.OK);
                }
                else
                {
                    trainingWizardViewModel.IsDone = true;
                }
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "{0} was canceled.", "OnFinishTrainingWizardPage");
                trainingWizardViewModel.StatusMessage = null;
            }
            catch (Exception x)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Error in {0}: {1}", "OnFinishTrainingWizardPage", x);
                trainingWizardViewModel.StatusMessage = "Unable to finish wizard.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }

            return Task.FromResult(0);
        }

        /// <summary>
        /// Selects every lesson of the given program through SetOrUnsetAllLessons, with the same
        /// logging and error-to-status handling as the other wizard handlers.
        /// </summary>
        private Task OnSelectAllTrainingLessons(TrainingWizardViewModel trainingWizardViewModel, TrainingProgramViewModel programViewModel, TrainingWizardPage page)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "OnSelectAllTrainingLessons");
            try
            {
                SetOrUnsetAllLessons(programViewModel, true);
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "{0} was canceled.", "OnSelectAllTrainingLessons");
                trainingWizardViewModel.StatusMessage = null;
            }
            catch (Exception x)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Error in {0}: {1}", "OnSelectAllTrainingLessons", x);
                trainingWizardViewModel.StatusMessage = "Unable to select lessons.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }

            return Task.FromResult(0);
        }

        /// <summary>
        /// Clears the selection on every lesson of the given program; an error sets "Unable to
        /// unselect lessons." as the status.
        /// </summary>
        private Task OnUnselectAllTrainingLessons(TrainingWizardViewModel trainingWizardViewModel, TrainingProgramViewModel programViewModel, TrainingWizardPage page)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "OnUnselectAllTrainingLessons");
            try
            {
                SetOrUnsetAllLessons(programViewModel, false);
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "{0} was canceled.", "OnUnselectAllTrainingLessons");
                trainingWizardViewModel.StatusMessage = null;
            }
            catch (Exception x)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Error in {0}: {1}", "OnUnselectAllTrainingLessons", x);
                trainingWizardViewModel.StatusMessage = "Unable to unselect lessons.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }

            return Task.FromResult(0);
        }

        #endregion
    }
}
