/*
 * Holds the service and web addresses the program uses as application-scoped settings. Each one is
 * looked up by name in the program's configuration, and the value in the DefaultSettingValue
 * attribute is used when the configuration supplies none. Callers read them through the one shared
 * instance, Default. The properties have getters only, so nothing can change an address while the
 * program runs.
 */
namespace Solridex.InScribe
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.3.0.0")]
    internal sealed class Endpoints : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// The instance is created once, when the class is first used, and wrapped by
        /// ApplicationSettingsBase.Synchronized, so reads from several threads share one locked
        /// settings object.
        /// </summary>
        private static Endpoints defaultInstance = ((Endpoints)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Endpoints())));
        public static Endpoints Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// An application-scoped setting is kept in the program's configuration, not per user, so
        /// Save never writes it back.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://devmobile.vendor.example/ShadowSync/")]
        public string ServiceBaseUri
        {
            get
            {
                // The key must match the property's name, because the settings base finds the
                // setting and its attributes under that name. Renaming one without the other
                // breaks the lookup.
                return ((string)(this["ServiceBaseUri"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://devinscribe.vendor.example/InScribeFeedback/Default.aspx")]
        public string FeedBackUri
        {
            get
            {
                return ((string)(this["FeedBackUri"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://devmain.vendor.example/software/inscribe.asp")]
        public string InScribeWebsiteUri
        {
            get
            {
                return ((string)(this["InScribeWebsiteUri"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://kb.vendor.example/wiki/Main_Page")]
        public string KnowledgeBaseUri
        {
            get
            {
                return ((string)(this["KnowledgeBaseUri"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.vendor.example/Explore/IntheNews/Interfix.aspx")]
        public string BenchmarkKBInformationUri
        {
            get
            {
                return ((string)(this["BenchmarkKBInformationUri"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://devmain.vendor.example/emdateditor/inscribe/wpf?docType=standard&amp;amp;ie=edge&a" +
            "mp;amp;ckeDocType=html4t")]
        public string CKEditorEndpoint
        {
            get
            {
                return ((string)(this["CKEditorEndpoint"]));
            }
        }
    }
}
