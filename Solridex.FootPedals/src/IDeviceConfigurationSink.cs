using System;

namespace Solridex.FootPedals
{
    /// <summary>
    /// Follows DeviceManager.ConfigureDevice while it learns the buttons, so a window can ask the
    /// user for each pedal in turn.
    /// </summary>
    public interface IDeviceConfigurationSink
    {
        void OnDeviceConfigurationStarted(Device device);

        void OnConfigureButtonStarted(Device device, FootPedalButton footPedalButton);

        void OnConfigureButtonCompleted(Device device, FootPedalButton footPedalButton);

        void OnConfigureButtonFailed(Device device, FootPedalButton footPedalButton, Exception ex);

        void OnConfigureButtonUsed(Device device, FootPedalButton footPedalButton);

        void OnDeviceConfigurationFailed(Device device, Exception ex);

        void OnDeviceConfigurationCompleted(Device device);
    }
}
