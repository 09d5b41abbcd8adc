/*
 * Holds the login form's state for data binding and reacts to changes in its own properties. Every
 * setter stores a value only when it differs and then calls OnPropertyChanged, which raises
 * PropertyChanged and then applies side effects. A new UserName looks up a saved credential to
 * fill in the user name, company code and server. Changing the login fields while IsLoggingIn is
 * true clears the error message, replacing Servers recomputes HasMultipleServers, and a non-null
 * LoginResult marks the model done. SetEmptyModels returns every property to its blank state
 * through these same setters, so any value it changes also triggers those side effects.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Windows.Input;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Authentication
{
    public class LoginViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private string _CompanyCode;
        private string _UserName;
        private string _Password;
        private string _Version;
        private bool? _IsLoggingIn;
        private bool? _IsResettingPassword;
        private bool _IsDone;
        private string _LoginErrorMessage;
        /// <summary>
        /// Saved credentials that SetCredentialByUserName searches whenever UserName changes to a
        /// non-null value; the lookup enumerates this collection, so it has to be non-null by then.
        /// </summary>
        private ObservableCollection<LoginCredentialsViewModel> _Credentials;
        private ObservableCollection<ServerViewModel> _Servers;
        private ServerViewModel _Server;
        /// <summary>
        /// Derived from Servers inside OnPropertyChanged rather than chosen by callers.
        /// </summary>
        private bool? _HasMultipleServers;
        private bool? _DownloadDictationsOnLogin;
        private bool? _IsTrainingMode;
        private bool? _CanUseTrainingMode;
        /// <summary>
        /// Setting this to a non-null value is what marks the model done; see OnPropertyChanged.
        /// </summary>
        private LoginResultViewModel _LoginResult;
        private ICommand _LoginCommand;
        private ICommand _ResetPasswordCommand;

        /// <summary>
        /// SetEmptyModels sets both flags again, so a freshly constructed model is exactly the
        /// empty state.
        /// </summary>
        public LoginViewModel()
        {
            DownloadDictationsOnLogin = false;
            IsTrainingMode = false;
            SetEmptyModels();
        }

        /// <summary>
        /// UserName is cleared first, and a null name makes SetCredentialByUserName return at once,
        /// so no lookup runs against the collections that are replaced below. Assigning a new
        /// Servers collection fires its change and sets HasMultipleServers to false, so the
        /// explicit assignment after it changes nothing.
        /// </summary>
        private void SetEmptyModels()
        {
            CompanyCode = null;
            UserName = null;
            Password = null;
            Version = null;
            IsLoggingIn = false;
            IsResettingPassword = false; ;
            IsDone = false;
            LoginErrorMessage = null;
            Credentials = new ObservableCollection<LoginCredentialsViewModel>();
            Servers = new ObservableCollection<ServerViewModel>();
            Server = null;
            HasMultipleServers = false;
            DownloadDictationsOnLogin = false;
            IsTrainingMode = false;
            CanUseTrainingMode = false;
            LoginResult = null;
            LoginCommand = null;
            ResetPasswordCommand = null;
        }

        public string CompanyCode
        {
            get { return _CompanyCode; }
            set
            {
                if (_CompanyCode != value)
                {
                    _CompanyCode = value;
                    OnPropertyChanged(nameof(CompanyCode));
                }
            }
        }

        public string UserName
        {
            get { return _UserName; }
            set
            {
                // The != comparison on strings is ordinal and case-sensitive, so changing only the
                // letter case still counts as a change and re-runs the credential lookup.
                if (_UserName != value)
                {
                    _UserName = value;
                    OnPropertyChanged(nameof(UserName));
                }
            }
        }

        public string Password
        {
            get { return _Password; }
            set
            {
                if (_Password != value)
                {
                    _Password = value;
                    OnPropertyChanged(nameof(Password));
                }
            }
        }

        public string Version
        {
            get { return _Version; }
            set
            {
                if (_Version != value)
                {
                    _Version = value;
                    OnPropertyChanged(nameof(Version));
                }
            }
        }

        /// <summary>
        /// Nullable, but the code only ever tests it against true, so null behaves as false.
        /// </summary>
        public bool? IsLoggingIn
        {
            get { return _IsLoggingIn; }
            set
            {
                if (_IsLoggingIn != value)
                {
                    _IsLoggingIn = value;
                    OnPropertyChanged(nameof(IsLoggingIn));
                }
            }
        }

        public bool? IsResettingPassword
        {
            get { return _IsResettingPassword; }
            set
            {
                if (_IsResettingPassword != value)
                {
                    _IsResettingPassword = value;
                    OnPropertyChanged(nameof(IsResettingPassword));
                }
            }
        }

        public bool IsDone
        {
            get { return _IsDone; }
            set
            {
                if (_IsDone != value)
                {
                    _IsDone = value;
                    OnPropertyChanged(nameof(IsDone));
                }
            }
        }

        public string LoginErrorMessage
        {
            get { return _LoginErrorMessage; }
            set
            {
                if (_LoginErrorMessage != value)
                {
                    _LoginErrorMessage = value;
                    OnPropertyChanged(nameof(LoginErrorMessage));
                }
            }
        }

        public ObservableCollection<LoginCredentialsViewModel> Credentials
        {
            get { return _Credentials; }
            set
            {
                if (_Credentials != value)
                {
                    _Credentials = value;
                    OnPropertyChanged(nameof(Credentials));
                }
            }
        }

        public ObservableCollection<ServerViewModel> Servers
        {
            get { return _Servers; }
            set
            {
                if (_Servers != value)
                {
                    _Servers = value;
                    OnPropertyChanged(nameof(Servers));
                }
            }
        }

        public ServerViewModel Server
        {
            get { return _Server; }
            set
            {
                if (_Server != value)
                {
                    _Server = value;
                    OnPropertyChanged(nameof(Server));
                }
            }
        }

        public bool? HasMultipleServers
        {
            get { return _HasMultipleServers; }
            set
            {
                if (_HasMultipleServers != value)
                {
                    _HasMultipleServers = value;
                    OnPropertyChanged(nameof(HasMultipleServers));
                }
            }
        }

        public bool? DownloadDictationsOnLogin
        {
            get { return _DownloadDictationsOnLogin; }
            set
            {
                if (_DownloadDictationsOnLogin != value)
                {
                    _DownloadDictationsOnLogin = value;
                    OnPropertyChanged(nameof(DownloadDictationsOnLogin));
                }
            }
        }

        public bool? IsTrainingMode
        {
            get { return _IsTrainingMode; }
            set
            {
                if (_IsTrainingMode != value)
                {
                    _IsTrainingMode = value;
                    OnPropertyChanged(nameof(IsTrainingMode));
                }
            }
        }

        public bool? CanUseTrainingMode
        {
            get { return _CanUseTrainingMode; }
            set
            {
                if (_CanUseTrainingMode != value)
                {
                    _CanUseTrainingMode = value;
                    OnPropertyChanged(nameof(CanUseTrainingMode));
                }
            }
        }

        public LoginResultViewModel LoginResult
        {
            get { return _LoginResult; }
            set
            {
                if (_LoginResult != value)
                {
                    _LoginResult = value;
                    OnPropertyChanged(nameof(LoginResult));
                }
            }
        }

        public ICommand LoginCommand
        {
            get { return _LoginCommand; }
            set
            {
                if (_LoginCommand != value)
                {
                    _LoginCommand = value;
                    OnPropertyChanged(nameof(LoginCommand));
                }
            }
        }

        public ICommand ResetPasswordCommand
        {
            get { return _ResetPasswordCommand; }
            set
            {
                if (_ResetPasswordCommand != value)
                {
                    _ResetPasswordCommand = value;
                    OnPropertyChanged(nameof(ResetPasswordCommand));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Listeners are notified before the side effects below run, so they see the new value
        /// before, for example, the credential lookup changes other fields.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list, even if a subscriber detaches in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
            if (propertyName == "UserName" ||
                propertyName == "CompanyCode" ||
                propertyName == "Password" ||
                propertyName == "IsLoggingIn" ||
                propertyName == "Server")
            {
                if (propertyName == "UserName")
                {
                    SetCredentialByUserName();
                }
                // Editing any of these fields or the Server choice while a login is marked in
                // progress clears the old error. Setting IsLoggingIn to true does the same, so a
                // new attempt starts without a stale message.
                if (IsLoggingIn == true)
                {
                    LoginErrorMessage = null;
                }
            }
            else if (propertyName == "Servers")
            {
                // Only replacing the whole collection recomputes this; adding items to or removing
                // them from the existing ObservableCollection raises nothing here. For example,
                // two servers give true, while one or none give false.
                HasMultipleServers =
                    Servers != null &&
                    Servers.Count() > 1;
            }
            else if (propertyName == "LoginResult")
            {
                // Setting LoginResult back to null does not clear IsDone or set it, so code that
                // cancels has to set IsDone itself, as the window does.
                if (LoginResult != null)
                {
                    IsDone = true;
                }
            }
        }

        /// <summary>
        /// Fills in the form from the first saved credential whose user name matches, ignoring case
        /// under the invariant culture. Assigning credential.UserName adopts the stored casing:
        /// typing "jdoe" against a stored "JDoe" changes UserName, which re-enters this method and
        /// finds the same credential. This time every assignment is a no-op, which ends the
        /// recursion.
        /// </summary>
        public void SetCredentialByUserName()
        {
            if (UserName == null)
            {
                return;
            }
            LoginCredentialsViewModel credential =
                Credentials
                .Where(
                    i => i.UserName.Equals(UserName, StringComparison.InvariantCultureIgnoreCase)
                )
                .FirstOrDefault();
            if (credential == null)
            {
                return;
            }
            UserName = credential.UserName;
            CompanyCode = credential.CompanyCode;
            // A credential without a server keeps the current Server choice, and only the name and
            // company code are filled in.
            if (credential.ServerId == null)
            {
                return;
            }
            // If the stored server id is not in Servers, the first server is used instead. With no
            // servers at all, Server becomes null, which leaves login disabled.
            ServerViewModel server =
                Servers
                .Where(i => i.Id == credential.ServerId)
                .FirstOrDefault()
                ??
                Servers
                .FirstOrDefault();
            Server = server;
        }
    }
}
