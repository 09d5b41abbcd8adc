namespace Solridex.InScribe
{
    /// <summary>
    /// The program's own settings from its configuration file (app.config), beside Endpoints:
    /// the Benchmark KB integrator's credentials, the support phone number shown to the user and
    /// whether the About window offers updates. The defaults are empty, so a deployment sets them
    /// in its configuration file.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string integratorID
        {
            get
            {
                return ((string)(this["integratorID"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string integratorPassword
        {
            get
            {
                return ((string)(this["integratorPassword"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SupportPhoneNumber
        {
            get
            {
                return ((string)(this["SupportPhoneNumber"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnableAboutUpdating
        {
            get
            {
                return ((bool)(this["EnableAboutUpdating"]));
            }
        }
    }
}
