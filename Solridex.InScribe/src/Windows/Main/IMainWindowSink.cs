/*
 * Defines what the main window's sink provides: one read-only getter per subsystem, version and
 * state values, an uptime timer, and two asynchronous operations for changing a password and
 * submitting a ticket. Each subsystem is exposed through a getter only, so callers can reach it
 * through this contract but cannot replace it here. Both asynchronous operations take a
 * CancellationToken as their last parameter.
 */
using System.Threading;
using System.Threading.Tasks;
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
using Solridex.InScribe.Subsystems.Localization;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Reporting;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Shortcuts;
using Solridex.InScribe.Subsystems.Storage;
using Solridex.InScribe.Subsystems.Training;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Timer = Solridex.InScribe.Subsystems.Analytics.Timer;

namespace Solridex.InScribe.Windows.Main {

    public interface IMainWindowSink {
        JobSubsystem JobSubsystem { get; }
        SettingsSubsystem SettingsSubsystem { get; }
        DatabaseSubsystem DatabaseSubsystem { get; }
        SessionSubsystem SessionSubsystem { get; }
        StorageSubsystem StorageSubsystem { get; }
        ActionSubsystem ActionSubsystem { get; }
        OperationSubsystem OperationSubsystem { get; }
        AutoTextSubsystem AutoTextSubsystem { get; }
        ReportingSubsystem ReportingSubsystem { get; }
        DictionarySubsystem DictionarySubsystem { get; }
        BackupSubsystem BackupSubsystem { get; }
        LocalizationSubsystem LocalizationSubsystem { get; }
        ShortcutSubsystem ShortcutSubsystem { get; }
        HotKeySubsystem HotKeySubsystem { get; }
        TrainingSubsystem TrainingSubsystem { get; }
        ConnectionSettingsSubsystem ConnectionSettingsSubsystem { get; }
        CachingSubsystem CachingSubsystem { get; }
        TransferSubsystem TransferSubsystem { get; }
        AnalyticsSubsystem AnalyticsSubsystem { get; }
        AudioPlayerSubsystem AudioPlayerSubsystem { get; }
        FootPedalSubsystem FootPedalSubsystem { get; }

        /// <summary>
        /// All inputs arrive as parameters, including the password complexity settings view model
        /// and the expired and training mode flags. The result is a string delivered through a
        /// Task.
        /// </summary>
        Task<string> AskUserToChangePasswordAsync (
              string userName
            , string companyCode
            , string currentPassword
            ,  bool isExpired
            ,  bool isTrainingMode
            , PasswordComplexitySettingsViewModel passwordComplexitySettings
            , CancellationToken cancellationToken
        );

        /// <summary>
        /// The result is a nullable int, so callers must allow for a null result.
        /// </summary>
        Task<int?> SubmitTicketAsync(
              string email
            , string phone
            , string comments
            , CompanyUser companyUser
            , Session currentSession
            , CancellationToken cancellationToken
        );

        /// <summary>
        /// Versions are exposed as plain strings, not parsed version types.
        /// </summary>
        string ApplicationVersion { get; }
        string IEVersion { get; }
        ApplicationState ApplicationState { get; }
        /// <summary>
        /// Timer resolves to the analytics subsystem's Timer through the alias above. It is not
        /// System.Threading.Timer, which is also in scope through the System.Threading import.
        /// </summary>
        Timer Uptime { get; }
    }
}
