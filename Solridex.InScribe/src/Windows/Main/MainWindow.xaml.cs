/*
 * Runs the main window's email-verification checks and account editing, and builds the commands
 * the window exposes. A 60-second DispatcherTimer calls RefreshEmailVerificationStatusAsync, which
 * asks the service proxy for the user's verification status, prompts the user at most once, and
 * updates the banner fields on MainWindowViewModel. Its result decides whether the timer is
 * re-armed. DoModifyAccountInfoAsync opens the account dialog, writes the edits back through the
 * proxy, and restarts or stops that polling when the email changes. The CreateCommand overloads
 * wrap async work in runners that trace it and swallow its exceptions. They also register each
 * command with ActionSubsystem under its id.
 */
using Solridex.DataFlow;
using Solridex.Encryption;
using Solridex.FootPedals;
using Solridex.InScribe.Controls;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Properties;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.Analytics;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.AutoText;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.AutoText;
using Solridex.InScribe.Windows.Demographics;
using Solridex.InScribe.Windows.ModifyAccount;
using Solridex.InScribe.Windows.MTNotes;
using Solridex.InScribe.Windows.Options;
using Solridex.InScribe.Windows.Pool;
using Solridex.InScribe.Windows.PriorTranscriptions;
using Solridex.InScribe.Windows.QAFeedback;
using Solridex.InScribe.Windows.Shortcuts;
using Solridex.InScribe.Windows.Templates;
using Solridex.InScribe.Windows.TranscriptionLog;
using IFX.KB.Services.Contracts;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Solridex.WpfPatterns;
using System.Windows.Controls.Primitives;
using Timer = Solridex.InScribe.Subsystems.Analytics.Timer;
using Path = System.IO.Path;
using System.Security.Cryptography;
using Solridex.BenchmarkKb;
using Solridex.ShadowSync.Model;
using ActionCommand = Solridex.WpfPatterns.Commands.ActionCommand;


namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
	public partial class MainWindow : RibbonWindow,
		IAudioPlayerSubsystemSink,
		IConnectionSettingsSubsystemSink,
        IEditorSink,
		IFootPedalSubsystemSink,
		IHotKeySubsystemSink,
		IJobSubsystemSink,
		IJumpSubsystemSink,
		IOperationSubsystemSink,
		ISessionSubsystemSink,
		ISettingsSubsystemSink,
		ITransferSubsystemSink

	{
        private JumpTarget ordersPanelJumpTarget;
        private TimeSpan? voiceCursorPosition;
        private AutoTextWindow autoTextWindow;
        private DictationDetailsWindow dictationDetailsWindow;
        private DispatcherTimer downloadJobsTimer;
        private bool _isClosingPermitted;
        private bool _closingInProgress;
        private bool _wasImmediateShutdownInitiated;
        private DispatcherTimer feedbackCountTimer;
        private CancellationTokenSource feedbackCancellationTokenSource;
        private Solridex.InScribe.ServiceProxy.IProxy __privateProxy;
        private CancellationTokenSource pedalPressedCancellationTokenSource;
        private Storyboard _operationStoryboard;
        private bool _operationDidReplacePulsingText;
        private TaskCompletionSource<UploadResult> __uploadTaskCompletionSource;
        private const double MAXIMIZED_LISTPANEL_SIZE = -1d;
        private const double MINIMIZED_LISTPANEL_SIZE = 100d;
        private MTNotesWindow mtNotesWindow;
        private DispatcherTimer poolTimer;
        private PoolWindow poolWindow;
        private CancellationTokenSource transcriptionistPoolCancellationTokenSource;
        private PriorTranscriptionsWindow priorTranscriptionsWindow;
        private QAFeedbackWindow qaFeedbackWindow;
        private DispatcherTimer recentJobTimer;
        private DispatcherTimer removeJobsTimer;
        private DispatcherTimer saveJobTimer;
        private ShortcutKeyListWindow shortcutKeyListWindow;
        private JumpSubsystem _JumpSubsystem;
        private JobSubsystem _JobSubsystem;
        private TransferSubsystem _TransferSubsystem;
        private SettingsSubsystem _SettingsSubsystem;
        private SessionSubsystem _SessionSubsystem;
        public FootPedalSubsystem _FootPedalSubsystem;
        private OperationSubsystem _OperationSubsystem;
        private ConnectionSettingsSubsystem _ConnectionSettingsSubsystem;
        private AudioPlayerSubsystem _AudioPlayerSubsystem;
        private Func<string, string, string, bool, bool, PasswordComplexitySettingsViewModel, CancellationToken, Task<string>> _AskUserToChangePasswordAsyncFunc;
        private Func<string, string, string, Solridex.InScribe.Subsystems.Database.Entities.CompanyUser, Solridex.InScribe.Subsystems.Session.Session, CancellationToken, Task<int?>> _SubmitTicketAsyncFunc;
        private TemplateListWindow templateListWindow;
        private TranscriptionLogWindow transcriptionLogWindow;
        private const int VOICE_CURSOR_REFRESH_RATE = 200;
        private TraceSource traceSource;
        private Timer applicationUptimeAnalyticsTimer;

        #region safe instantiation handling

        /// <summary>
        /// Created lazily by StartEmailVerificationTimer and reused afterwards, so the Tick handler
        /// is attached only once.
        /// </summary>
        private DispatcherTimer emailVerificationTimer;
        /// <summary>
        /// Stops the timer before awaiting the status check and restarts it only when the check
        /// returns true, so ticks never overlap while a request is pending. A false result (status
        /// 3) leaves polling stopped. Exceptions are traced and also leave the timer stopped,
        /// because the restart is skipped.
        /// </summary>
        private async void emailVerificationTimer_Tick(object sender, System.EventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "emailVerificationTimer_Tick");

            try
            {
                emailVerificationTimer.Stop();

                if (await RefreshEmailVerificationStatusAsync())
                {
                    StartEmailVerificationTimer();
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in emailVerificationTimer_Tick: {0}", ex);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }

        }

        /// <summary>
        /// Both the tick handler and the account dialog call this after a successful check. The
        /// Stop before Start resets the countdown, so the next check comes a full 60 seconds after
        /// this call rather than at the old schedule.
        /// </summary>
        private void StartEmailVerificationTimer()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "StartEmailVerificationTimer");
            
            try
            {
                // Only the first call creates the timer and subscribes the handler; later calls
                // reuse it, so repeated starts never add duplicate Tick subscriptions.
                if (this.emailVerificationTimer == null)
                {
                    this.emailVerificationTimer = new DispatcherTimer();
                    this.emailVerificationTimer.Tick += new EventHandler(this.emailVerificationTimer_Tick);
                }

                this.emailVerificationTimer.Stop();
                TimeSpan interval = TimeSpan.FromSeconds(60);
                this.emailVerificationTimer.Interval = interval;
                this.emailVerificationTimer.Start();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Called from the account dialog when the refreshed status says polling is no longer
        /// needed.
        /// </summary>
        private void StopEmailVerificationTimer()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "StopEmailVerificationTimer");

            try
            {
                this.emailVerificationTimer.Stop();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Returns whether polling should continue. It returns false only when the proxy reports
        /// status 3, which also hides the activation banner. Missing session, user, settings, or
        /// verification URL return true without touching the view model, as does any exception in
        /// the catch-all below. With those, the timer keeps retrying once the data becomes
        /// available.
        /// </summary>
        private async Task<bool> RefreshEmailVerificationStatusAsync()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "RefreshEmailVerificationStatusAsync");

            try
            {
                Solridex.InScribe.ServiceProxy.IProxy proxy = GetProxy();
                var session = SessionSubsystem.GetCurrentSession();
                if (session == null)
                {
                    return true;
                }

                Solridex.InScribe.Subsystems.Database.Entities.CompanyUser companyUser;
                if (!DatabaseSubsystem.TryGetCompanyUser(session.Identity, out companyUser))
                {
                    return true;
                }

                Solridex.InScribe.Subsystems.Database.Entities.CompanyUserSettings companyUserSettings;
                if (!DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(companyUser.Id, out companyUserSettings))
                {
                    return true;
                }

                Uri emailVerificationUrl = companyUserSettings.EmailVerificationStatusURL;
                if (emailVerificationUrl == null)
                {
                    return true;
                }

                // Uses CancellationToken.None, so a slow service call holds this check open. The
                // tick handler keeps the timer stopped until it finishes.
                int status = await proxy.GetCompanyUserEmailVerificationStatusAsync(emailVerificationUrl, session.Token, CancellationToken.None);
                if (status == 3)
                {
                    this.MainWindowViewModel.ShowActivateEmailVerification = false;
                    return false;
                }

                var emailAddress = companyUser.Email;
                // Trimming first means an address made only of whitespace is treated as no
                // address, e.g. "  " gives hasEmailAddress false.
                bool hasEmailAddress = !String.IsNullOrEmpty(emailAddress?.Trim());

                string statusMessage;


                // HasPromptedForEmailVerification lives on the view model and is set before any
                // dialog is shown. So each branch below shows its MessageBox at most once, even
                // though this method runs every 60 seconds.
                bool hasPrompted = this.MainWindowViewModel.HasPromptedForEmailVerification;
                // Prompts are allowed whenever the company user's policy differs from the entry at
                // index 0 of EmailVerificationPolicyType.ValueToName. With that policy, only the
                // banner is updated.
                bool shouldPrompt = companyUserSettings.EmailVerificationPolicy != EmailVerificationPolicyType.ValueToName[0];

                if (hasEmailAddress)
                {
                    statusMessage = "Your email address is not verified.";

                    // The user has an address that is not verified yet. If they accept, the
                    // verification email is resent and ShowEmailSent reports how long the link
                    // stays valid.
                    if (!hasPrompted && shouldPrompt)
                    {
                        this.MainWindowViewModel.HasPromptedForEmailVerification = true;

                        // The default button is No, so pressing Enter does not resend the email.
                        MessageBoxResult redoExpiredEmail = MessageBox.Show(this, "Your e-mail address has not been verified. Would you like InScribe to resend the verification email?", "Unverified e-mail address", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);

                       if (redoExpiredEmail == MessageBoxResult.Yes)
                        {
                            await proxy.SendEmailVerificationAsync(companyUserSettings.EmailVerificationStatusURL, session.Token, CancellationToken.None);
                            ShowEmailSent(companyUserSettings);
                        }
                    }
                }
                else
                {
                    statusMessage = "No email address on file.";

                    // The user has no address. Accepting opens the account dialog, whose own save
                    // path may call back into this method after the email changes.
                    if (!hasPrompted && shouldPrompt)
                    {
                        this.MainWindowViewModel.HasPromptedForEmailVerification = true;

                        // Here the default is Yes, so Enter goes straight to the account dialog.
                        MessageBoxResult promptAddMessageBox = MessageBox.Show(this, "You do not yet have a verified e-mail address. Would you like to add one now?", "Enter contact info", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.Yes);
                        if (promptAddMessageBox == MessageBoxResult.Yes)
                        {
                            await DoModifyAccountInfoAsync();
                        }
                    }
                }

                // The banner is shown for every status other than 3, whether or not a prompt was
                // shown. The command lets the user open the account dialog from the banner at any
                // time.
                this.MainWindowViewModel.ShowActivateEmailVerification = true;
                this.MainWindowViewModel.ActivateEmailVerificationMessage = statusMessage;
                this.MainWindowViewModel.ActivateEmailVerification = new ActionCommand(async (i) => { await DoModifyAccountInfoAsync(); });
                return true;
            }
            catch
            {
                return true;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Shows the modify-account dialog pre-filled from the locally stored user record. Its save
        /// command writes the name and contact info back to the service and reloads the user into
        /// the local database. If the email changed, it also re-runs the verification check and
        /// resets polling. Any failure before the dialog opens is traced and the dialog is not
        /// shown.
        /// </summary>
        private async Task DoModifyAccountInfoAsync()
        {
            // Every proxy call made from the dialog, including saves, uses this token, so none of
            // them can be cancelled from here.
            CancellationToken optionActionsCancellationToken = CancellationToken.None;
            traceSource.TraceEvent(TraceEventType.Start, 0, "DoModifyAccountInfoAsync");

            try
            {
                Solridex.InScribe.ServiceProxy.IProxy proxy = GetProxy();
                var session = SessionSubsystem.GetCurrentSession();
                Solridex.InScribe.Subsystems.Database.Entities.CompanyUser companyUserEntity;
                Solridex.InScribe.Subsystems.Database.Entities.CompanyUserSettings companyUserSettings;
                Uri emailStatusUrl = null;

                // The assignments happen inside the short-circuit chain, so companyUserEntity,
                // companyUserSettings, and emailStatusUrl are only read after the earlier checks
                // passed. Any missing piece throws, and the catch at the end turns that into a
                // traced error.
                if (proxy == null || session == null || !DatabaseSubsystem.TryGetCompanyUser(session.Identity, out companyUserEntity) ||
                    !DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(companyUserEntity.Id, out companyUserSettings) ||
                    (emailStatusUrl = companyUserSettings.EmailVerificationStatusURL) == null)
                {
                    throw new InvalidOperationException("Unable to get user information while modifying account.");
                }

                int status =
                    await proxy.GetCompanyUserEmailVerificationStatusAsync(emailStatusUrl, session.Token,
                        CancellationToken.None);
                // The status is fetched once when the dialog opens. wasVerified stays fixed while
                // the dialog is open, even if the address is verified meanwhile.
                bool wasVerified = status == 3;

                var updateModifyAccountViewModel = new Source<ModifyAccountViewModel>();
                    
                string firstName = companyUserEntity.FirstName;
                string middleName = companyUserEntity.MiddleName;
                string lastName = companyUserEntity.LastName;
                string previousEmailAddress = companyUserEntity.Email;
                string phone1 = companyUserEntity.Phone1;
                string phone2 = companyUserEntity.Phone2;

                // Resend starts out available only when the address is not verified and an address
                // exists. For example, a verified user or one with an empty email gets
                // CanResendEmail false.
                var modifyAccountViewModel = new ModifyAccountViewModel {FirstName = firstName, MiddleName = middleName, LastName = lastName, Email = previousEmailAddress, Phone1 = phone1, Phone2 = phone2, IsEmailVerified = wasVerified, CanResendEmail = !wasVerified && !String.IsNullOrEmpty(previousEmailAddress) };

                // These flows all hang off updateModifyAccountViewModel and are wired before Fill
                // supplies the view model further down. stateO and emailIsNotNullOrEmptyO carry
                // values captured when the dialog opened, while currentEmailO follows edits to the
                // Email property.
                var stateO = updateModifyAccountViewModel.Select(i => wasVerified);
                var emailIsNotNullOrEmptyO = updateModifyAccountViewModel.Select(i => previousEmailAddress).IsNotNullOrEmpty();
                var currentEmailO = updateModifyAccountViewModel.Property(nameof(ModifyAccountViewModel.Email), vm => vm.Email).IsNotNullOrEmpty();
                // The email counts as verified only while it was verified at open time and the
                // current-email value equals the opening-email value. Editing the address
                // therefore makes it read as not verified.
                var isEmailVerifiedO = FlowFactory.Join(currentEmailO, stateO, emailIsNotNullOrEmptyO).Select(i => i.Item2 && i.Item1 == i.Item3);

                var isEmailNotVerifiedO = FlowFactory.Join(currentEmailO, isEmailVerifiedO).Select(i => !i.Item2);

                var emailResendO = updateModifyAccountViewModel.Property(nameof(ModifyAccountViewModel.CanResendEmail), vm => vm.CanResendEmail).Filter(i => i);

                // Resend is enabled only while CanResendEmail is true and the current address
                // still matches the one the dialog opened with. Changing the email disables
                // resend, because the server would send to the stored address.
                var resendInfoO = FlowFactory.Join(emailResendO, currentEmailO.Filter(i => i == previousEmailAddress));

                // The second callback resets the flag to false, so the dialog never keeps a stale
                // verified state.
                isEmailVerifiedO.Attach(result => modifyAccountViewModel.IsEmailVerified = result,
                    () => modifyAccountViewModel.IsEmailVerified = false);

                isEmailNotVerifiedO.Attach(result => modifyAccountViewModel.IsEmailNotVerified = result,
                    () => modifyAccountViewModel.IsEmailNotVerified = false);
                
                // Saves in a fixed order. It first writes the name to the user URL and the contact
                // info to the contact-info URL. Then it re-reads the user and updates the local
                // database, so later lookups by identity see the new values.
                Func<Task> modifyAccountFunction = async () =>
                {
                    traceSource.TraceEvent(TraceEventType.Start, 0, "modifyAccountFunction");
                    try
                    {
                        // IsModifyingAccount stays true until the finally block, on every outcome.
                        modifyAccountViewModel.IsModifyingAccount = true;

                        var modifyAccountName = new Solridex.ShadowSync.Model.CompanyUser {Name = new Solridex.ShadowSync.Model.NameConstruct {First = modifyAccountViewModel.FirstName, Middle = modifyAccountViewModel.MiddleName, Last = modifyAccountViewModel.LastName}};
                        var modifyAccountContactInfo = new Solridex.ShadowSync.Model.CompanyUserContactInfo {Email = modifyAccountViewModel.Email, Phone1 = modifyAccountViewModel.Phone1, Phone2 = modifyAccountViewModel.Phone2};
                        await proxy.PutCompanyUserAsync(
                            modifyAccountName, session.Token.UserURL, session.Token, optionActionsCancellationToken);
                        await proxy.PutCompanyUserContactInfoAsync(
                            modifyAccountContactInfo,
                            companyUserEntity.ContactInfoURL, session.Token, optionActionsCancellationToken);
                        CompanyUserContainer companyUserContainer =
                            await
                                proxy.GetCompanyUserAsync(session.Token.UserURL, session.Token,
                                    optionActionsCancellationToken);

                        DatabaseSubsystem.Update(companyUserContainer);

                        // IsDone is set only after both writes and the local database update
                        // succeed. An exception in any of them skips it and shows the error
                        // message instead.
                        modifyAccountViewModel.IsDone = true;

                        // The comparison is with the address loaded when the dialog opened. After
                        // two saves in one session, the second save still compares against that
                        // original address.
                        if (previousEmailAddress != modifyAccountContactInfo.Email)
                        {
                            // Setting the flag first keeps the refresh below from opening its own
                            // prompt on top of this dialog. Its result then decides whether
                            // polling continues.
                            this.MainWindowViewModel.HasPromptedForEmailVerification = true;

                            if (await RefreshEmailVerificationStatusAsync())
                            {
                                StartEmailVerificationTimer();
                            }
                            else
                            {
                                StopEmailVerificationTimer();
                            }

                            ShowEmailSent(companyUserSettings);
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        traceSource.TraceEvent(
                            TraceEventType.Warning, 0, "modifyAccountFunction was cancelled.");
                        // Cancellation clears any earlier error text rather than showing a
                        // message.
                        modifyAccountViewModel.ModifyAccountErrorMessage = null;
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(
                            TraceEventType.Error, 0, "An error occurred on modify account: {0}", ex);
                        modifyAccountViewModel.ModifyAccountErrorMessage = "An error occured while modifying your account information.";
                    }
                    finally
                    {
                        modifyAccountViewModel.IsModifyingAccount = false;
                        traceSource.TraceEvent(TraceEventType.Stop, 0);
                    }
                };
                // The command ignores its parameter and does not await the task. Errors are
                // handled inside modifyAccountFunction, so nothing escapes to the command.
                modifyAccountViewModel.ModifyAccountCommand = new ActionCommand(i => modifyAccountFunction());
                // Built from resendInfoO, so the button is available only while that flow allows
                // it. After a successful send, CanResendEmail is set to false, which also disables
                // it through emailResendO.
                modifyAccountViewModel.ResendVerification = CommandFactory.Create(resendInfoO, async i =>
                {
                    try
                    {
                        await proxy.SendEmailVerificationAsync(companyUserSettings.EmailVerificationStatusURL, session.Token, CancellationToken.None);
                        modifyAccountViewModel.CanResendEmail = false;
                        ShowEmailSent(companyUserSettings);
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Error, 0, "Unable to resend verification email: {0}", ex);
                    }
                });

                // Fill runs after every flow is built and attached, so the first value pushed
                // through the source reaches all the Attach callbacks and the resend command.
                updateModifyAccountViewModel.Fill(modifyAccountViewModel);

                // Awaited, so DoModifyAccountInfoAsync completes only after the dialog helper
                // returns. Saves happen through the commands while it is open.
                await AskForMTInfoAsync(modifyAccountViewModel, this, optionActionsCancellationToken);
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(
                    TraceEventType.Warning, 0, "modifyAccountFunction was cancelled.");
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(
                    TraceEventType.Error, 0, "ModifyAccount Failed: {0}", ex);
            }
        }

        /// <summary>
        /// Turns the configured expiration into words. A missing or non-positive value reads as
        /// "the next two hours". Below 60 it shows minutes, e.g. 45 gives "the next 45 minutes".
        /// From 60 to 119 it reads "the next hour". Otherwise it shows whole hours by integer
        /// division, e.g. 150 gives "the next 2 hours".
        /// </summary>
        private void ShowEmailSent(Solridex.InScribe.Subsystems.Database.Entities.CompanyUserSettings companyUserSettings)
        {
            string timeRange;
            // Casting TotalMinutes to int truncates toward zero, so 59.9 minutes counts as 59 and
            // 0.5 minutes counts as 0, which falls back to two hours.
            int minutes = (int)(companyUserSettings.EmailVerificationExpiration?.TotalMinutes ?? 0);
            if (minutes <= 0)
            {
                timeRange = "the next two hours";
            }
            else if (minutes < 60)
            {
                timeRange = $"the next {minutes} minutes";
            }
            else if (minutes < 120)
            {
                timeRange = $"the next hour";
            }
            else
            {
                timeRange = $"the next {minutes/60} hours";
            }

            MessageBox.Show(this, $"A confirmation email has been sent. Please log into your email client and follow the \"Verify Email Address\" link within {timeRange}", "Email verification", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Awaits the command body inside a trace Start/Stop pair. A cancellation is logged as a
        /// warning and any other exception as an error, so the returned task always completes
        /// normally.
        /// </summary>
        private async Task __CommandFuncRunnerWithoutOperation(string commandName, Func<Task> func)
        {
            traceSource.TraceEvent(
                TraceEventType.Start, 0, 
                "MainWindow command runner for {0}", commandName);

            try
            {
                await func();
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(
                    TraceEventType.Warning, 0, "{0} was cancelled.", commandName);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(
                    TraceEventType.Error, 0, "Exception in {0}: {1}", commandName, ex);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }


        /// <summary>
        /// Wraps the body in OperationSubsystem start and complete calls. If the start fails, the
        /// body never runs and the method returns after a warning. Otherwise the body's exception
        /// is held back until CompleteOperationAsync has been attempted. It is then rethrown into
        /// the outer catches, which log it, so callers never see an exception.
        /// </summary>
        private async Task __CommandFuncRunnerWithOperation(string commandName, Func<Operation, Task> func, Operation operation)
        {
            traceSource.TraceEvent(
                TraceEventType.Start, 0, 
                "MainWindow command runner with operation for {0}", commandName);
            
            try
            {
                try
                {
                    await OperationSubsystem.StartOperationAsync(operation, CancellationToken.None);
                }
                catch (Exception ex)
                {
                    traceSource.TraceEvent(
                        TraceEventType.Warning, 0,
                        "{0} failed because operation could not start: {1}", commandName, ex);

                    return;
                }

                // Holding the exception here makes the completion step below run even when the
                // body fails. Without it, a failing body would leave the operation started.
                Exception funcException = null;
                try
                {
                    await func(operation);
                }
                catch (Exception ex)
                {
                    funcException = ex;
                }

                try
                {
                    await OperationSubsystem.CompleteOperationAsync(operation);
                }
                catch (Exception ex)
                {
                    traceSource.TraceEvent(
                        TraceEventType.Warning, 0,
                        "{0} failed because operation could not be completed: {1}", commandName, ex);
                }

                // Rethrowing after completion lets the outer handlers tell a cancellation
                // (warning) from any other failure (error).
                if (funcException != null)
                {
                    throw funcException;
                }
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(
                    TraceEventType.Warning, 0, "{0} was cancelled.", commandName);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(
                    TraceEventType.Error, 0, "Exception in {0}: {1}", commandName, ex);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        /// <summary>
        /// The plain ActionCommand wrapper has no data-flow inputs. The command is offered to
        /// ActionSubsystem under commandId and returned whatever TryOverrideCommandForAction
        /// reports.
        /// </summary>
        private ICommand CreateCommand(string commandId, Func<Task> func)
        {
            var command = new ActionCommand(o => __CommandFuncRunnerWithoutOperation(commandId, func));
            ActionSubsystem.TryOverrideCommandForAction(commandId, command);
            return command;
        }


        /// <summary>
        /// Builds the command through CommandFactory from one input flow, and each run receives
        /// that flow's value. The async lambda is assigned to an Action, so nothing awaits it. The
        /// runner catches every exception, so none escapes the void-returning delegate.
        /// </summary>
        private ICommand CreateCommand<P0>(string commandId, IFlow<P0> flow0, Func<P0, Task> func)
        {
            Action<P0> action = async (p0) =>
            {
                await __CommandFuncRunnerWithoutOperation(commandId, () => func(p0));
            };

            var command = CommandFactory.Create(flow0, action);
            
            ActionSubsystem.TryOverrideCommandForAction(commandId, command);
            return command;
        }

        /// <summary>
        /// Same pattern with two input flows, whose values reach func in the order p0, p1.
        /// </summary>
        private ICommand CreateCommand<P0, P1>(string commandId, IFlow<P0> flow0, IFlow<P1> flow1, Func<P0, P1, Task> func)
        {
            Action<P0, P1> action = async (p0, p1) =>
            {
                await __CommandFuncRunnerWithoutOperation(commandId, () => func(p0, p1));
            };

            var command = CommandFactory.Create(flow0, flow1, action);
            
            ActionSubsystem.TryOverrideCommandForAction(commandId, command);
            return command;
        }

        /// <summary>
        /// Same pattern with three input flows.
        /// </summary>
        private ICommand CreateCommand<P0, P1, P2>(string commandId, IFlow<P0> flow0, IFlow<P1> flow1, IFlow<P2> flow2, Func<P0, P1, P2, Task> func)
        {
            Action<P0, P1, P2> action = async (p0, p1, p2) =>
            {
                await __CommandFuncRunnerWithoutOperation(commandId, () => func(p0, p1, p2));
            };

            var command = CommandFactory.Create(flow0, flow1, flow2, action);
            
            ActionSubsystem.TryOverrideCommandForAction(commandId, command);
            return command;
        }

        /// <summary>
        /// Same pattern with four input flows, the largest arity here.
        /// </summary>
        private ICommand CreateCommand<P0, P1, P2, P3>(string commandId, IFlow<P0> flow0, IFlow<P1> flow1, IFlow<P2> flow2, IFlow<P3> flow3, Func<P0, P1, P2, P3, Task> func)
        {
            Action<P0, P1, P2, P3> action = async (p0, p1, p2, p3) =>
            {
                await __CommandFuncRunnerWithoutOperation(commandId, () => func(p0, p1, p2, p3));
            };

            var command = CommandFactory.Create(flow0, flow1, flow2, flow3, action);
            
            ActionSubsystem.TryOverrideCommandForAction(commandId, command);
            return command;
        }

        /// <summary>
        /// Variant for commands that must run inside an Operation. The same operation instance is
        /// started and completed around each execution, and the body receives it as its second
        /// argument.
        /// </summary>
        private ICommand CreateCommand<P0>(string commandId, IFlow<P0> producer0, Func<P0, Operation, Task>  func, Operation operation)
        {
            var command = CommandFactory.Create<P0>(producer0, async p0 =>
            {
                await __CommandFuncRunnerWithOperation(commandId, op => func(p0, op), operation);
            });

            ActionSubsystem.TryOverrideCommandForAction(commandId, command);
            return command;
        }
        #endregion
    }
}
