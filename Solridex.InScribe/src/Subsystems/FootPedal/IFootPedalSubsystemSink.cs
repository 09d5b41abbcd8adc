/*
 * Receives synchronous foot pedal notifications built on the Device and FootPedalButton types.
 * Button events name both device and button, and enumeration errors carry no device.
 */
using System;
using Solridex.FootPedals;

namespace Solridex.InScribe.Subsystems.FootPedal {

    public interface IFootPedalSubsystemSink {

        void DeviceConnected(Device device);

        void DeviceDisconnected(Device device);

        void PressedButton(Device device, FootPedalButton button);

        void ReleasedButton(Device device, FootPedalButton button);

        void DeviceConfigurationChanged(Device device);

        void DeviceEnumerationError(Exception exc);

        void DeviceError(Device device, Exception exc);
    }
}
