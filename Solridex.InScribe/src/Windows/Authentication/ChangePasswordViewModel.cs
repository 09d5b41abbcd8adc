/*
 * Holds the bindable state of a change-password form: credentials, progress and error text, the
 * result, several flags and the command that performs the change. Each property setter stores the
 * value and raises PropertyChanged only when it differs from the old one, so assigning an equal
 * value stays silent. OnPropertyChanged also chains two side effects. Edits to the credentials
 * while a change is in progress clear the error message, and a non-null ChangePasswordResult marks
 * the form done. A null result never sets IsDone, so any cancelling caller has to set IsDone
 * itself.
 */
using Solridex.InScribe.ViewModels;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Authentication
{
    public class ChangePasswordViewModel : INotifyPropertyChanged, ICanBeDone
    {
        public ChangePasswordViewModel()
        {
            // The backing field starts as null, so this assignment counts as a change and raises
            // PropertyChanged, though no handler can be subscribed yet.
            IsExpired = false;
        }

        public string CompanyCode
        {
            get { return _CompanyCode; }
            set
            {
                if (_CompanyCode != value)
                {
                    _CompanyCode = value;
                    OnPropertyChanged();
                }
            }
        }

        public string UserName
        {
            get { return _UserName; }
            set
            {
                if (_UserName != value)
                {
                    _UserName = value;
                    OnPropertyChanged();
                }
            }
        }

        public string CurrentPassword
        {
            get { return _CurrentPassword; }
            set
            {
                if (_CurrentPassword != value)
                {
                    _CurrentPassword = value;
                    OnPropertyChanged();
                }
            }
        }

        public string NewPassword
        {
            get { return _NewPassword; }
            set
            {
                if (_NewPassword != value)
                {
                    _NewPassword = value;
                    OnPropertyChanged();
                }
            }
        }

        public string VerifyPassword
        {
            get { return _VerifyPassword; }
            set
            {
                if (_VerifyPassword != value)
                {
                    _VerifyPassword = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Tri-state flag. Only the value true lets credential edits clear the error message in
        /// OnPropertyChanged; null and false leave any message in place.
        /// </summary>
        public bool? IsChangingPassword
        {
            get { return _IsChangingPassword; }
            set
            {
                if (_IsChangingPassword != value)
                {
                    _IsChangingPassword = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Its own notification matches neither branch of OnPropertyChanged, so clearing it from
        /// there does not recurse further.
        /// </summary>
        public string ChangePasswordErrorMessage
        {
            get { return _ChangePasswordErrorMessage; }
            set
            {
                if (_ChangePasswordErrorMessage != value)
                {
                    _ChangePasswordErrorMessage = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Completion signal. It is set to true automatically when ChangePasswordResult becomes
        /// non-null, and otherwise by the window on cancel or close.
        /// </summary>
        public bool IsDone
        {
            get { return _IsDone; }
            set
            {
                if (_IsDone != value)
                {
                    _IsDone = value;
                    OnPropertyChanged();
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
                    OnPropertyChanged();
                }
            }
        }

        public PasswordComplexitySettingsViewModel PasswordComplexitySettings
        {
            get { return _PasswordComplexitySettings; }
            set
            {
                if (_PasswordComplexitySettings != value)
                {
                    _PasswordComplexitySettings = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool? IsExpired
        {
            get { return _IsExpired; }
            set
            {
                if (_IsExpired != value)
                {
                    _IsExpired = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// A non-null value ends the form by forcing IsDone to true. A null value only notifies,
        /// which is why cancel paths assign IsDone separately.
        /// </summary>
        public string ChangePasswordResult
        {
            get { return _ChangePasswordResult; }
            set
            {
                if (_ChangePasswordResult != value)
                {
                    _ChangePasswordResult = value;
                    OnPropertyChanged();
                }
            }
        }

        public ICommand ChangePasswordCommand
        {
            get { return _ChangePasswordCommand; }
            set
            {
                if (_ChangePasswordCommand != value)
                {
                    _ChangePasswordCommand = value;
                    OnPropertyChanged();
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so each setter calls
        /// OnPropertyChanged() with no argument.
        /// </summary>
        void OnPropertyChanged([CallerMemberName]string propertyName = "")
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot cause a NullReferenceException.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
            // Example: with IsChangingPassword true, typing into NewPassword clears an earlier
            // error. Switching IsChangingPassword from false to true also clears it, because that
            // name is in this list and the check below reads the new value.
            if (propertyName == "CompanyCode" || propertyName == "UserName" || propertyName == "CurrentPassword" || propertyName == "NewPassword" || propertyName == "VerifyPassword" || propertyName == "IsChangingPassword")
            {
                if (IsChangingPassword == true)
                {
                    ChangePasswordErrorMessage = null;
                }
            }
            else if (propertyName == "ChangePasswordResult")
            {
                if (ChangePasswordResult != null)
                {
                    // This assignment re-enters the method with "IsDone", which matches no branch,
                    // so the chain stops here.
                    IsDone = true;
                }
            }
        }

        string _CompanyCode;
        string _UserName;
        string _CurrentPassword;
        string _NewPassword;
        string _VerifyPassword;
        bool? _IsChangingPassword;
        string _ChangePasswordErrorMessage;
        bool _IsDone;
        bool? _IsTrainingMode;
        PasswordComplexitySettingsViewModel _PasswordComplexitySettings;
        bool? _IsExpired;
        string _ChangePasswordResult;
        ICommand _ChangePasswordCommand;
    }
}
