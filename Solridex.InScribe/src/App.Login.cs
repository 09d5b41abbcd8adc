using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Authentication;
using Solridex.InScribe.Windows.Versions;
using Solridex.WpfPatterns.Commands;
using Session = Solridex.InScribe.Subsystems.Session.Session;

namespace Solridex.InScribe
{
    /// <summary>
    /// The program's version check, the login (with a new password when the old one has expired,
    /// and the password reset), the password changes and the start of the session.
    /// </summary>
    public partial class App
    {
        #region Fields

        /// <summary>
        /// The last login: its session's key and the user's links serve the password changes.
        /// </summary>
        private LoginResultViewModel loginResult;

        #endregion

        #region Version Check

        /// <summary>
        /// Asks the service whether this version may run. A required upgrade or a failed check ends
        /// the program; an available one is offered unless the user hides them. Upgrading opens the
        /// program's download page and ends this version.
        /// </summary>
        private async Task<bool> CheckVersionAsync(CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "CheckVersionAsync: {0}", this.ApplicationVersion);
            try
            {
                var upgradeViewModel = new UpgradeViewModel { UpgradeURL = this.SettingsSubsystem.GetInScribeWebsiteAddress() };
                upgradeViewModel.UpgradeCommand = new ActionCommand(i =>
                {
                    Process.Start(new ProcessStartInfo(upgradeViewModel.UpgradeURL.AbsoluteUri) { UseShellExecute = true });
                    upgradeViewModel.Result = VersionCheckResult.Upgrade;
                    upgradeViewModel.IsDone = true;
                });

                Window window;
                try
                {
                    using (var proxy = new Proxy(new Uri(Endpoints.Default.ServiceBaseUri)))
                    {
                        var programVersion = (await proxy.GetProgramVersionAsync(Programs.InScribeNET, this.ApplicationVersion, cancellationToken)).Content;
                        if (programVersion.IsUpgradeRequired == true)
                        {
                            window = new UpgradeRequiredWindow { UpgradeViewModel = upgradeViewModel };
                        }
                        else if (programVersion.IsUpgradeAvailable == true && !this.ConnectionSettingsSubsystem.HideAvailableUpgrades)
                        {
                            window = new UpgradeAvailableWindow { UpgradeViewModel = upgradeViewModel };
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.traceSource.TraceEvent(TraceEventType.Error, 0, "Version check failed: {0}", ex);
                    window = new VersionCheckFailedWindow { UpgradeViewModel = upgradeViewModel };
                }

                window.Owner = this.GetOwner();
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                await window.ShowDialogAsync(upgradeViewModel, cancellationToken);
                return upgradeViewModel.Result == VersionCheckResult.Continue;
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region Login

        /// <summary>
        /// Shows the login window until a login succeeds, then starts its session. Exit, or closing
        /// the window, leaves no login and ends the program.
        /// </summary>
        private async Task<bool> ShowLoginAsync(CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "ShowLoginAsync");
            try
            {
                var loginViewModel = this.CreateLoginViewModel(cancellationToken);
                var loginWindow = new LoginWindow { LoginViewModel = loginViewModel, Owner = this.GetOwner() };
                await loginWindow.ShowDialogAsync(loginViewModel, cancellationToken);
                if (loginViewModel.LoginResult == null)
                {
                    return false;
                }
                return await this.StartSessionAsync(loginViewModel, cancellationToken);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The login window's model from the connection settings: the users and servers logged in
        /// to before, the latest first, so that the last user is offered with the company and
        /// server saved with it; training mode only where the training programs are installed.
        /// </summary>
        private LoginViewModel CreateLoginViewModel(CancellationToken cancellationToken)
        {
            var loginViewModel = new LoginViewModel
            {
                Version = this.ApplicationVersion,
                Credentials = new ObservableCollection<LoginCredentialsViewModel>(this.ConnectionSettingsSubsystem.GetLoginCredentials()
                    .OrderByDescending(i => i.LastLogin).Select(ViewModelFactory.CreateLoginCredentialsViewModel)),
                Servers = new ObservableCollection<ServerViewModel>(this.ConnectionSettingsSubsystem.GetServers()
                    .OrderByDescending(i => i.LastConnection).Select(ViewModelFactory.CreateServerViewModel)),
                DownloadDictationsOnLogin = this.ConnectionSettingsSubsystem.DownloadDictationsOnLogin,
                CanUseTrainingMode = this.TrainingSubsystem.IsInstalled
            };
            loginViewModel.IsTrainingMode = loginViewModel.CanUseTrainingMode == true && this.ConnectionSettingsSubsystem.IsTrainingMode;
            loginViewModel.Server = loginViewModel.Servers.FirstOrDefault();
            loginViewModel.UserName = loginViewModel.Credentials.FirstOrDefault()?.UserName;
            loginViewModel.LoginCommand = new ActionCommand(async i => await this.LoginAsync(loginViewModel, cancellationToken));
            loginViewModel.ResetPasswordCommand = new ActionCommand(async i => await this.ResetPasswordAsync(loginViewModel, (Window)i, cancellationToken));
            return loginViewModel;
        }

        /// <summary>
        /// The program talks to the chosen server, or in training mode to the training programs;
        /// that proxy becomes the one every subsystem uses, and one of an earlier attempt is let go.
        /// </summary>
        private IProxy CreateProxy(LoginViewModel loginViewModel)
        {
            IProxy previous = this.ConnectionSettingsSubsystem.GetProxy();
            IProxy proxy;
            if (loginViewModel.IsTrainingMode == true)
            {
                proxy = this.TrainingSubsystem.GetProxy() ?? new TrainingProxy.TrainingProxy();
            }
            else
            {
                proxy = new Proxy(loginViewModel.Server.Address);
            }
            this.ConnectionSettingsSubsystem.SetProxy(proxy);
            if (previous != null && previous != proxy)
            {
                previous.Dispose();
            }
            return proxy;
        }

        /// <summary>
        /// The login command. An expired password is replaced first (the new one goes with a second
        /// login); then the company and the user are read into the login's result, which ends the
        /// login window. A failure is shown in the window, which stays open.
        /// </summary>
        private async Task LoginAsync(LoginViewModel loginViewModel, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "LoginAsync: {0} {1}", loginViewModel.CompanyCode, loginViewModel.UserName);
            loginViewModel.IsLoggingIn = true;
            try
            {
                IProxy proxy = this.CreateProxy(loginViewModel);
                string companyCode = loginViewModel.CompanyCode;
                string userName = loginViewModel.UserName;
                string password = loginViewModel.Password;
                bool isTrainingMode = loginViewModel.IsTrainingMode == true;
                string workstation = this.GetWorkstationName();
                string ipAddress = GetIPAddress();

                var token = await proxy.LoginAsync(companyCode, userName, password, workstation, this.ApplicationVersion, ipAddress, new WorkstationParameters(), cancellationToken);
                if (token.IsPasswordExpired)
                {
                    // Nothing can be read with an expired password, the company's rules for a new
                    // one included.
                    string newPassword = await this.AskUserToChangePasswordAsync(userName, companyCode, password, true, isTrainingMode, null, cancellationToken);
                    if (newPassword == null)
                    {
                        loginViewModel.LoginErrorMessage = "Your password has expired. Choose a new one to log in.";
                        return;
                    }
                    token = await proxy.LoginWithNewPasswordAsync(companyCode, userName, password, newPassword, workstation, this.ApplicationVersion, ipAddress, new WorkstationParameters(), cancellationToken);
                    password = newPassword;
                }

                this.loginResult = new LoginResultViewModel
                {
                    SessionToken = token,
                    CompanyCode = companyCode,
                    UserName = userName,
                    Password = password,
                    LastLogin = token.LastLogin,
                    IsExpired = token.IsPasswordExpired,
                    PasswordDaysLeft = token.PasswordDaysLeft,
                    ServerId = loginViewModel.Server.Id,
                    CompanyUser = await ReadAsync(token.UserURL, url => proxy.GetCompanyUserAsync(url, token, cancellationToken)),
                    Company = await ReadAsync(token.CompanyURL, url => proxy.GetCompanyAsync(url, token, cancellationToken)),
                    CompanyUserSettings = await ReadAsync(token.CompanyUserSettingsURL, url => proxy.GetCompanyUserSettingsAsync(url, token, cancellationToken)),
                    PasswordSettings = await ReadAsync(token.PasswordComplexitySettingsURL, url => proxy.GetCompanyPasswordComplexitySettingsAsync(url, token, cancellationToken)),
                    SupportInformation = await ReadAsync(token.SupportInformationURL, url => proxy.GetCompanySupportInformationAsync(url, token, cancellationToken))
                };

                // A password about to expire may be changed now.
                if (this.loginResult.PasswordDaysLeft <= this.ConnectionSettingsSubsystem.GetPasswordExpireDaysPrompt() &&
                    MessageBox.Show(string.Format("Your password expires in {0} days. Do you want to change it now?", this.loginResult.PasswordDaysLeft),
                        "Password Expiring", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    var passwordSettings = this.loginResult.PasswordSettings == null ? null : ViewModelFactory.CreatePasswordComplexitySettingsViewModel(this.loginResult.PasswordSettings.Content);
                    await this.AskUserToChangePasswordAsync(userName, companyCode, null, false, isTrainingMode, passwordSettings, cancellationToken);
                }

                loginViewModel.LoginResult = this.loginResult;
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in LoginAsync: {0}", ex);
                loginViewModel.LoginErrorMessage = "Unable to Login.";
            }
            finally
            {
                loginViewModel.IsLoggingIn = false;
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// A part of the login the session has no link to is left empty.
        /// </summary>
        private static async Task<T> ReadAsync<T>(Uri url, Func<Uri, Task<T>> read) where T : class
        {
            return (url == null) ? null : await read(url);
        }

        /// <summary>
        /// The reset password command: the service mails the user a reset code, the code typed into
        /// the confirmation window resets the password to it, and the login goes on with the code
        /// as the password, which has expired, so that the user chooses a new one.
        /// </summary>
        private async Task ResetPasswordAsync(LoginViewModel loginViewModel, Window loginWindow, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "ResetPasswordAsync: {0} {1}", loginViewModel.CompanyCode, loginViewModel.UserName);
            loginViewModel.IsResettingPassword = true;
            bool isReset = false;
            try
            {
                IProxy proxy = this.CreateProxy(loginViewModel);
                string workstation = this.GetWorkstationName();
                string ipAddress = GetIPAddress();
                await proxy.ResetPasswordAsync(loginViewModel.CompanyCode, loginViewModel.UserName, workstation, null, this.ApplicationVersion, ipAddress, cancellationToken);

                var confirmationViewModel = new ResetPasswordConfirmationViewModel();
                var confirmationWindow = new ResetPasswordConfirmationWindow { ResetPasswordConfirmationViewModel = confirmationViewModel, Owner = loginWindow };
                await confirmationWindow.ShowDialogAsync(confirmationViewModel, cancellationToken);
                if (confirmationViewModel.ResetCode == null)
                {
                    loginViewModel.LoginErrorMessage = "The password was not reset.";
                }
                else
                {
                    await proxy.ResetPasswordAsync(loginViewModel.CompanyCode, loginViewModel.UserName, workstation, confirmationViewModel.ResetCode, this.ApplicationVersion, ipAddress, cancellationToken);
                    loginViewModel.Password = confirmationViewModel.ResetCode;
                    isReset = true;
                }
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ResetPasswordAsync: {0}", ex);
                loginViewModel.LoginErrorMessage = "Unable to Reset Password.";
            }
            finally
            {
                loginViewModel.IsResettingPassword = false;
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }

            if (isReset)
            {
                await this.LoginAsync(loginViewModel, cancellationToken);
            }
        }

        private string GetWorkstationName()
        {
            return this.ConnectionSettingsSubsystem.WorkstationName ?? Environment.MachineName;
        }

        private static string GetIPAddress()
        {
            return Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault(i => i.AddressFamily == AddressFamily.InterNetwork)?.ToString();
        }

        #endregion

        #region Password

        /// <summary>
        /// Asks the user for a new password; null when the user cancels. An expired one is only
        /// asked for (the login that follows sets it); the signed-in user's is changed at once.
        /// </summary>
        public async Task<string> AskUserToChangePasswordAsync(string userName, string companyCode, string currentPassword, bool isExpired, bool isTrainingMode, PasswordComplexitySettingsViewModel passwordComplexitySettings, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "AskUserToChangePasswordAsync: {0} {1}", companyCode, userName);
            try
            {
                var changePasswordViewModel = new ChangePasswordViewModel
                {
                    UserName = userName,
                    CompanyCode = companyCode,
                    CurrentPassword = currentPassword,
                    IsExpired = isExpired,
                    IsTrainingMode = isTrainingMode,
                    PasswordComplexitySettings = passwordComplexitySettings
                };
                changePasswordViewModel.ChangePasswordCommand = new ActionCommand(async i => await this.ChangePasswordAsync(changePasswordViewModel, cancellationToken));
                var window = new ChangePasswordWindow { ChangePasswordViewModel = changePasswordViewModel, Owner = this.GetOwner() };
                await window.ShowDialogAsync(changePasswordViewModel, cancellationToken);
                return changePasswordViewModel.ChangePasswordResult;
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The change password command: the new password typed twice alike; for the signed-in user
        /// also the current one, and the change sent through the user's password link with the
        /// login's session.
        /// </summary>
        private async Task ChangePasswordAsync(ChangePasswordViewModel changePasswordViewModel, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "ChangePasswordAsync");
            changePasswordViewModel.IsChangingPassword = true;
            try
            {
                if (changePasswordViewModel.NewPassword != changePasswordViewModel.VerifyPassword)
                {
                    changePasswordViewModel.ChangePasswordErrorMessage = "The new password and its verification differ.";
                    return;
                }
                if (changePasswordViewModel.IsExpired != true)
                {
                    if (changePasswordViewModel.CurrentPassword != this.loginResult.Password)
                    {
                        changePasswordViewModel.ChangePasswordErrorMessage = "The current password is not correct.";
                        return;
                    }
                    await this.ConnectionSettingsSubsystem.GetProxy().ChangePasswordAsync(this.loginResult.CompanyUser.PasswordURL, this.loginResult.SessionToken, changePasswordViewModel.NewPassword, Encoding.UTF8, cancellationToken);
                    this.loginResult.Password = changePasswordViewModel.NewPassword;
                    Session session = this.SessionSubsystem.GetCurrentSession();
                    if (session != null)
                    {
                        session.Password = changePasswordViewModel.NewPassword;
                    }
                }
                changePasswordViewModel.ChangePasswordResult = changePasswordViewModel.NewPassword;
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ChangePasswordAsync: {0}", ex);
                changePasswordViewModel.ChangePasswordErrorMessage = "Unable to change the password.";
            }
            finally
            {
                changePasswordViewModel.IsChangingPassword = false;
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region Session

        /// <summary>
        /// Starts the login's session: one per user on this computer; the user's own database
        /// opened, taking the company user, company and settings read at login; the user and server
        /// saved to be offered first next time, with the download and training choices; then the
        /// session set, which starts it in every subsystem and the main window.
        /// </summary>
        private async Task<bool> StartSessionAsync(LoginViewModel loginViewModel, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "StartSessionAsync");
            try
            {
                LoginResultViewModel result = loginViewModel.LoginResult;
                var companyUser = result.CompanyUser;
                var session = new Session(result.SessionToken, companyUser.Id, result.CompanyCode, result.UserName, result.Password,
                    companyUser.Content.UserId.GetValueOrDefault(), loginViewModel.IsTrainingMode == true, result.SupportInformation?.Content?.SystemName);
                if (!this.SessionSubsystem.TryExclusiveLock(session))
                {
                    MessageBox.Show("InScribe is open for this user already.", "Unable to Start Session", MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }

                await this.DatabaseSubsystem.InitializeAsync(Path.Combine(dataDirectory, "Database"), DATABASE_FILE, session);
                var companyUserEntity = this.DatabaseSubsystem.Update(companyUser);
                if (result.Company != null)
                {
                    var companyEntity = this.DatabaseSubsystem.Update(companyUserEntity, result.Company);
                    if (result.PasswordSettings != null)
                    {
                        this.DatabaseSubsystem.Update(companyEntity, result.PasswordSettings);
                    }
                }
                if (result.CompanyUserSettings != null)
                {
                    session.CompanyUserSettings = this.DatabaseSubsystem.Update(companyUserEntity, result.CompanyUserSettings);
                }

                ServerViewModel server = loginViewModel.Server;
                this.ConnectionSettingsSubsystem.Update(ModelFactory.CreateServer(server.Id, server.Name, server.Address, DateTime.Now));
                // A user name or company code holding an underscore gives no credential to save.
                var credential = ModelFactory.CreateLoginCredential(result.UserName, result.CompanyCode, DateTime.Now, server.Id);
                if (credential != null)
                {
                    this.ConnectionSettingsSubsystem.Update(credential);
                }
                this.ConnectionSettingsSubsystem.DownloadDictationsOnLogin = loginViewModel.DownloadDictationsOnLogin == true;
                this.ConnectionSettingsSubsystem.IsTrainingMode = loginViewModel.IsTrainingMode == true;
                await this.ConnectionSettingsSubsystem.SaveAsync();

                // A start that fails after the session is set leaves it running, and the main
                // window tells so; one refused before leaves none.
                if (!await this.SessionSubsystem.SetSessionAsync(session) && !this.SessionSubsystem.IsSessionActive)
                {
                    MessageBox.Show("Unable to start the session.", "Unable to Start Session", MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }
                return true;
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion
    }
}
