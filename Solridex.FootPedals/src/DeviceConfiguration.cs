namespace Solridex.FootPedals
{
    /// <summary>
    /// Converts device input to button presses.
    /// </summary>
    public class DeviceConfiguration
    {
        /// <summary>
        /// Gets the configuration for the rewind button
        /// </summary>
        public DeviceConfigurationItem Rewind { get; set; }

        /// <summary>
        /// Gets the configuration for the fast forward button
        /// </summary>
        public DeviceConfigurationItem FastForward { get; set; }

        /// <summary>
        /// Gets the configuration for teh play button
        /// </summary>
        public DeviceConfigurationItem Play { get; set; }

        /// <summary>
        /// Returns if the configuration has valid settings for each button
        /// </summary>
        /// <returns>true if the current state of the configuration is valid, otherwise false</returns>
        public bool IsValid()
        {
            // All three buttons are required; a configuration with any one of them missing is
            // rejected by SetDeviceConfiguration and makes the device learn its buttons again.
            return this.Rewind != null && this.FastForward != null && this.Play != null;
        }
    }
}
