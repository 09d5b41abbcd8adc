using System;

namespace Solridex.FootPedals
{
    /// <summary>
    /// Receives what a device reports while it is read; DeviceManager is the one sink and passes
    /// each call on to its listeners.
    /// </summary>
    public interface IDeviceHandlerSink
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
