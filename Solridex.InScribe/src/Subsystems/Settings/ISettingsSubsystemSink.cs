/*
 * Receives asynchronous notifications after settings are loaded or saved, along with the settings
 * instance.
 */
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Settings {

    public interface ISettingsSubsystemSink {
        Task SettingsLoadedAsync(SettingsSubsystem settingsSubsystem, Entities.Settings settings);
        Task SettingsSavedAsync(SettingsSubsystem settingsSubsystem, Entities.Settings settings);
    }
}
