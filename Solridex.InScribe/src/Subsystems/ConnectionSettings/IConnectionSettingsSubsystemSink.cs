using Solridex.InScribe.ServiceProxy;

namespace Solridex.InScribe.Subsystems.ConnectionSettings {

    /// <summary>
    /// Its only callback returns void, so the caller has nothing to await.
    /// </summary>
    public interface IConnectionSettingsSubsystemSink {

        /// <summary>
        /// Triggered when proxy has been changed
        /// </summary>
        /// <param name="proxy">The proxy.</param>
        void ProxyChanged(IProxy proxy);
    }
}
