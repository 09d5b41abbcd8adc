using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Options
{
    /// <summary>
    /// Represents the view model for the OptionsWindow.
    /// </summary>
    public class OptionsViewModel: INotifyPropertyChanged, ICanBeDone
    {
        /// <summary>
        /// Every setter in this class raises PropertyChanged only when the new value differs from
        /// the stored one. For the collections and commands that comparison is by reference. Adding
        /// to or removing from the same collection raises nothing here and relies on the
        /// collection's own CollectionChanged. Assigning the same instance again is also silent.
        /// </summary>
        private ObservableCollection<ActionViewModel> _Actions;
        /// <summary>
        /// Gets or sets the list of quick actions.
        /// </summary>
        /// <value>The list of quick actions.</value>
        public ObservableCollection<ActionViewModel> Actions
        {
            get { return this._Actions; }
            set
            {
                if (this._Actions != value)
                {
                    this._Actions = value;
                    OnPropertyChanged("Actions");
                }
            }
        }

        /// <summary>
        /// This holds three states: true, false and null. The lifted != treats null and false as
        /// different, so moving between them raises a change.
        /// </summary>
        private Nullable<bool> _DownloadDictationsOnLogin;
        /// <summary>
        /// Gets or sets a value indicating whether new dictations will be downloaded automatically on login.
        /// </summary>
        /// <value>If true, new dictations will be downloaded automatically on login.</value>
        public Nullable<bool> DownloadDictationsOnLogin
        {
            get { return this._DownloadDictationsOnLogin; }
            set
            {
                if (this._DownloadDictationsOnLogin != value)
                {
                    this._DownloadDictationsOnLogin = value;
                    OnPropertyChanged("DownloadDictationsOnLogin");
                }
            }
        }

        private UserSettingsViewModel _User;
        /// <summary>
        /// Gets or sets the User.
        /// </summary>
        /// <value>The User.</value>
        public UserSettingsViewModel User
        {
            get { return this._User; }
            set
            {
                if (this._User != value)
                {
                    this._User = value;
                    OnPropertyChanged("User");
                }
            }
        }

        private EditorSpellcheckSettingsViewModel _EditorSpellcheckSettings;
        /// <summary>
        /// The spellcheck settings.
        /// </summary>
        /// <value>A view model for setting the spellcheck settings.</value>
        public EditorSpellcheckSettingsViewModel EditorSpellcheckSettings
        {
            get { return _EditorSpellcheckSettings; }
            set
            {
                if (_EditorSpellcheckSettings != value)
                {
                    _EditorSpellcheckSettings = value;
                    OnPropertyChanged("EditorSpellcheckSettings");
                }
            }
        }

        /// <summary>
        /// Starts false; nothing in this class reads it.
        /// </summary>
        private bool _ShouldUpdateOptions = false;
        /// <summary>
        /// Gets or sets a value indicating whether the Options should be updated.
        /// </summary>
        /// <value>If True, Options should be updated.</value>
        public bool ShouldUpdateOptions
        {
            get { return this._ShouldUpdateOptions; }
            set
            {
                if (this._ShouldUpdateOptions != value)
                {
                    this._ShouldUpdateOptions = value;
                    OnPropertyChanged("ShouldUpdateOptions");
                }
            }
        }

        private Session _CurrentSession;
        /// <summary>
        /// Gets the current session.
        /// </summary>
        /// <returns>The current session.</returns>
        public Session CurrentSession
        {
            get => _CurrentSession;
            set
            {
                if (_CurrentSession != value)
                {
                    _CurrentSession = value;
                    OnPropertyChanged("CurrentSession");
                }
            }
        }

        /// <summary>
        /// Part of ICanBeDone and starts false. Setting it to true when it is already true raises
        /// nothing, so a listener sees each false-to-true change only once.
        /// </summary>
        private bool _IsDone = false;
        /// <summary>
        /// The IsDone flag.
        /// </summary>
        /// <value>Flags when the user is done entering a value.</value>
        public bool IsDone
        {
            get { return this._IsDone; }
            set
            {
                if (this._IsDone != value)
                {
                    this._IsDone = value;
                    OnPropertyChanged("IsDone");
                }
            }
        }

        private string _StatusMessage;
        /// <summary>
        /// The status message.
        /// </summary>
        /// <value>The message shown to the user.</value>
        public string StatusMessage
        {
            get { return this._StatusMessage; }
            set
            {
                // String != compares by value, so assigning an equal string raises nothing. Null
                // and an empty string count as different values and do raise a change.
                if (this._StatusMessage != value)
                {
                    this._StatusMessage = value;
                    OnPropertyChanged("StatusMessage");
                }
            }
        }

        /// <summary>
        /// Event raised when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every caller passes the property name as a string literal. Renaming a property without
        /// changing its literal leaves bindings to that property stale.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied first so that a handler removed on another thread between the
            // null check and the call cannot cause a null dereference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Starts false, so available upgrades are not hidden until this is set.
        /// </summary>
        private bool _HideAvailableUpgrades = false;
        /// <summary>
        /// Gets or sets whether or not to hide available upgrades.
        /// </summary>
        /// <value>
        /// True if we should hide the available upgrades.
        /// </value>
        public bool HideAvailableUpgrades
        {
            get { return this._HideAvailableUpgrades; }
            set
            {
                if (this._HideAvailableUpgrades != value)
                {
                    this._HideAvailableUpgrades = value;
                    OnPropertyChanged("HideAvailableUpgrades");
                }
            }
        }

        /// <summary>
        /// Compared by value, like StatusMessage. Nothing here checks that the value matches an
        /// entry in LocalizedLanguages.
        /// </summary>
        private string _LocalizedLanguage;
        /// <summary>
        /// Gets or sets the language InScribe should be displayed in.
        /// </summary>
        /// <value>
        /// The selected localization language.
        /// </value>
        public string LocalizedLanguage
        {
            get { return this._LocalizedLanguage; }
            set
            {
                if (this._LocalizedLanguage != value)
                {
                    this._LocalizedLanguage = value;
                    OnPropertyChanged("LocalizedLanguage");
                }
            }
        }

        /// <summary>
        /// Starts false until the owner sets it.
        /// </summary>
        private bool _CanCheckForNewDictations;
        /// <summary>
        /// Gets or sets whether or not user can check for new dictation
        /// </summary>
        /// <value>
        /// True if user can check for new dictation
        /// </value>
        public bool CanCheckForNewDictations
        {
            get { return this._CanCheckForNewDictations; }
            set
            {
                if (this._CanCheckForNewDictations != value)
                {
                    this._CanCheckForNewDictations = value;
                    OnPropertyChanged("CanCheckForNewDictations");
                }
            }
        }

        private ObservableCollection<LanguageViewModel> _LocalizedLanguages;

        /// <summary>
        /// Gets or sets the possible localization languages for selection.
        /// </summary>
        /// <value>
        /// Collction of localization languages.
        /// </value>
        public ObservableCollection<LanguageViewModel> LocalizedLanguages
        {
            get { return this._LocalizedLanguages; }
            set
            {
                if (this._LocalizedLanguages != value)
                {
                    this._LocalizedLanguages = value;
                    OnPropertyChanged("LocalizedLanguages");
                }
            }
        }

        /// <summary>
        /// Gets or sets the audio player the dictations are played with.
        /// </summary>
        /// <value>
        /// The user's playback setting itself, so the settings saved from User carry the choice.
        /// </value>
        public AudioPlayerTypes? AudioPlayerType
        {
            get { return this.User?.PlaybackSettings?.AudioPlayerType; }
            set
            {
                if (this.User.PlaybackSettings.AudioPlayerType != value)
                {
                    this.User.PlaybackSettings.AudioPlayerType = value;
                    OnPropertyChanged("AudioPlayerType");
                }
            }
        }

        /// <summary>
        /// Gets or sets the program that plays the dictations when the audio player is Other.
        /// </summary>
        /// <value>
        /// The user's playback setting itself, like AudioPlayerType.
        /// </value>
        public string AudioPlayerPath
        {
            get { return this.User?.PlaybackSettings?.AudioPlayerPath; }
            set
            {
                if (this.User.PlaybackSettings.AudioPlayerPath != value)
                {
                    this.User.PlaybackSettings.AudioPlayerPath = value;
                    OnPropertyChanged("AudioPlayerPath");
                }
            }
        }

        /// <summary>
        /// SelectedFootPedal is held separately and is not cleared when this collection is
        /// replaced. After a swap, the selection may refer to a pedal that is no longer in the
        /// list.
        /// </summary>
        private ObservableCollection<FootPedalViewModel> _FootPedals;
        /// <summary>
        /// Gets or sets the collection of detected FootPedal devices.
        /// </summary>
        /// <value>
        /// Collection of FootPedal devices that are described through FootPedalViewModels.
        /// </value>
        public ObservableCollection<FootPedalViewModel> FootPedals
        {
            get { return this._FootPedals; }
            set
            {
                if (this._FootPedals != value)
                {
                    this._FootPedals = value;
                    OnPropertyChanged("FootPedals");
                }
            }
        }

        private FootPedalViewModel _SelectedFootPedal;
        /// <summary>
        /// Gets or sets the selected FootPedal device.
        /// </summary>
        /// <value>
        /// Returns the selected FootPedal device desribed through a FootPedalViewModel.
        /// </value>
        public FootPedalViewModel SelectedFootPedal
        {
            get => _SelectedFootPedal;
            set
            {
                if (_SelectedFootPedal != value)
                {
                    _SelectedFootPedal = value;
                    OnPropertyChanged("SelectedFootPedal");
                }
            }
        }

        /// <summary>
        /// Each command property stays null until the owner assigns one. A WPF button bound to a
        /// null command stays enabled but does nothing when clicked.
        /// </summary>
        private ICommand _ChangePasswordCommand;
        /// <summary>
        /// Gets or sets the change password command.
        /// </summary>
        /// <value>Command to invoke when change password is performed.</value>
        public ICommand ChangePasswordCommand
        {
            get { return this._ChangePasswordCommand; }
            set
            {
                if (this._ChangePasswordCommand != value)
                {
                    this._ChangePasswordCommand = value;
                    OnPropertyChanged("ChangePasswordCommand");
                }
            }
        }

        private ICommand _ModifyAccountCommand;
        /// <summary>
        /// Gets or sets the modify account command.
        /// </summary>
        /// <value>Command to inovke when modify account is performed.</value>
        public ICommand ModifyAccountCommand
        {
            get { return this._ModifyAccountCommand; }
            set
            {
                if (this._ModifyAccountCommand != value)
                {
                    this._ModifyAccountCommand = value;
                    OnPropertyChanged("ModifyAccountCommand");
                }
            }
        }

        private ICommand _ResetShortcutsCommand;
        /// <summary>
        /// Gets or sets the reset shortcut keys command.
        /// </summary>
        /// <value>Command to invoke when reset shortcuts is performed.</value>
        public ICommand ResetShortcutsCommand
        {
            get { return this._ResetShortcutsCommand; }
            set
            {
                if (this._ResetShortcutsCommand != value)
                {
                    this._ResetShortcutsCommand = value;
                    OnPropertyChanged("ResetShortcutsCommand");
                }
            }
        }

        private ICommand _ResetSpellcheckSettingsCommand;
        /// <summary>
        /// The command to reset spellcheck settings.
        /// </summary>
        /// <value>The command.</value>
        public ICommand ResetSpellcheckSettingsCommand
        {
            get { return this._ResetSpellcheckSettingsCommand; }
            set
            {
                if(this._ResetSpellcheckSettingsCommand != value)
                {
                    this._ResetSpellcheckSettingsCommand = value;
                    OnPropertyChanged("ResetSpellcheckSettingsCommand");
                }
            }
        }

        private ICommand _CustomDictionariesCommand;
        /// <summary>
        /// Gets or sets the custom dictionaries command.
        /// </summary>
        /// <value>Command to invoke when custom dictionaries is performed.</value>
        public ICommand CustomDictionariesCommand
        {
            get { return this._CustomDictionariesCommand; }
            set
            {
                if (this._CustomDictionariesCommand != value)
                {
                    this._CustomDictionariesCommand = value;
                    OnPropertyChanged("CustomDictionariesCommand");
                }
            }
        }

        private ICommand _RemoveSaveFoldersCommand;
        /// <summary>
        /// Gets or sets the remove save folders command.
        /// </summary>
        /// <value>Command to invoke when remove save folders is performed.</value>
        public ICommand RemoveSaveFoldersCommand
        {
            get { return this._RemoveSaveFoldersCommand; }
            set
            {
                if (this._RemoveSaveFoldersCommand != value)
                {
                    this._RemoveSaveFoldersCommand = value;
                    OnPropertyChanged("RemoveSaveFoldersCommand");
                }
            }
        }

        private ICommand _PersonalFilesCommand;
        /// <summary>
        /// Gets or sets the personal files command.
        /// </summary>
        /// <value>Command to invoke when personal files is performed.</value>
        public ICommand PersonalFilesCommand
        {
            get { return this._PersonalFilesCommand; }
            set
            {
                if (this._PersonalFilesCommand != value)
                {
                    this._PersonalFilesCommand = value;
                    OnPropertyChanged("PersonalFilesCommand");
                }
            }
        }

        private ICommand _SelectAudioPlayerCommand;
        /// <summary>
        /// Gets or sets the select audio player command.
        /// </summary>
        /// <value>Command to invoke when the user selects audio player type.</value>
        public ICommand SelectAudioPlayerCommand
        {
            get { return this._SelectAudioPlayerCommand; }
            set
            {
                if (this._SelectAudioPlayerCommand != value)
                {
                    this._SelectAudioPlayerCommand = value;
                    OnPropertyChanged("SelectAudioPlayerCommand");
                }
            }
        }

        private ICommand _AudioPlayerTypeChangedCommand;
        /// <summary>
        /// Gets or sets the audio player type changed command.
        /// </summary>
        /// <value>Command to invoke when user changes the audio player type.</value>
        public ICommand AudioPlayerTypeChangedCommand
        {
            get { return this._AudioPlayerTypeChangedCommand; }
            set
            {
                if (this._AudioPlayerTypeChangedCommand != value)
                {
                    this._AudioPlayerTypeChangedCommand = value;
                    OnPropertyChanged("AudioPlayerTypeChangedCommand");
                }
            }
        }

        private ICommand _ConfigureFootPedalCommand;
        /// <summary>
        /// Gets or sets the configure foot pedal command.
        /// </summary>
        /// <value>Command to invoke when the user selects configure foot pedal.</value>
        public ICommand ConfigureFootPedalCommand
        {
            get { return this._ConfigureFootPedalCommand; }
            set
            {
                if (this._ConfigureFootPedalCommand != value)
                {
                    this._ConfigureFootPedalCommand = value;
                    OnPropertyChanged("ConfigureFootPedalCommand");
                }
            }
        }

        private ICommand _OpenBenchmarkKBWebsiteCommand;
        /// <summary>
        /// Gets or sets the OpenBenchmarkKBWebsite command.
        /// </summary>
        /// <value>Command to invoke when the user opens the Benchmark KB website.</value>
        public ICommand OpenBenchmarkKBWebsiteCommand
        {
            get { return this._OpenBenchmarkKBWebsiteCommand; }
            set
            {
                if (this._OpenBenchmarkKBWebsiteCommand != value)
                {
                    this._OpenBenchmarkKBWebsiteCommand = value;
                    OnPropertyChanged("OpenBenchmarkKBWebsiteCommand");
                }
            }
        }

        private ICommand _BenchmarkKBCredentialsUpdatedCommand;
        /// <summary>
        /// Gets or sets the BenchmarkKBCredentialsUpdated command.
        /// </summary>
        /// <value>Command to invoke when user changes the Custom Vocabulary Credetials.</value>
        public ICommand BenchmarkKBCredentialsUpdatedCommand
        {
            get { return this._BenchmarkKBCredentialsUpdatedCommand; }
            set
            {
                if (this._BenchmarkKBCredentialsUpdatedCommand != value)
                {
                    this._BenchmarkKBCredentialsUpdatedCommand = value;
                    OnPropertyChanged("BenchmarkKBCredentialsUpdatedCommand");
                }
            }
        }

        private ICommand _GetRecalledJobsCommand;
        /// <summary>
        /// Gets or sets the GetRecalledJobs command.
        /// </summary>
        /// <value>Command to invoke when user changes the 'Check for new dictation' feature.</value>
        public ICommand GetRecalledJobsCommand
        {
            get { return _GetRecalledJobsCommand; }
            set
            {
                if (_GetRecalledJobsCommand != value)
                {
                    _GetRecalledJobsCommand = value;
                    OnPropertyChanged("GetRecalledJobsCommand");
                }
            }
        }
    }
}
