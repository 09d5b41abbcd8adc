namespace Solridex.InScribe.Subsystems.Legacy
{
    /// <summary>
    /// Imports the settings of the program's previous version, which kept them in INI files (see
    /// Entities/IniFile). The layout of those files (their paths, sections and keys) is not known
    /// here, so nothing is imported yet: both readers give null, which the settings and connection
    /// settings subsystems take as "no legacy settings" and keep their defaults, as they do when
    /// no legacy subsystem is passed at all.
    /// </summary>
    public class LegacySubsystem
    {
        public Settings.Entities.Settings GetLegacyInScribeSettings()
        {
            return null;
        }

        public ConnectionSettings.Entities.ConnectionSettings GetLegacyInScribeConnectionSettings()
        {
            return null;
        }
    }
}
