using System;

namespace Solridex.FootPedals
{
    /// <summary>
    /// A listener added with DeviceManager.AddListener. Calls are synchronous, on the thread that
    /// enumerated or read the device.
    /// </summary>
    public interface IDeviceManagerSink
    {
        void DeviceConnected(Device device);

        void DeviceDisconnected(Device device);

        void PressedButton(Device device, FootPedalButton footPedalButton);

        void ReleasedButton(Device device, FootPedalButton footPedalButton);

        void DeviceConfigurationChanged(Device device);

        void DeviceError(Device device, Exception exc);

        void DeviceEnumerationError(Exception exc);
    }
}
