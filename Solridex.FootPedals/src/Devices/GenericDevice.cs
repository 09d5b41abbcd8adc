using Solridex.FootPedals.Platform;
using System;

namespace Solridex.FootPedals.Devices
{
    /// <summary>
    /// A HID device whose pedals are each one bit group of one report byte, set while the pedal is
    /// held. Nothing about the report layout is assumed beyond that: the buttons are learned by
    /// comparing a down report with an up report.
    /// </summary>
    public class GenericDevice : Device
    {
        /// <summary>
        /// The last report given to ProcessInput; a press or release is a change against it. Null
        /// until the first report, which is then compared with all pedals up.
        /// </summary>
        private byte[] previousReport;

        internal override void Initialize(HIDDevice device)
        {
            this.HIDDevicePath = device.Path;
            this.InputReportLength = Math.Max(1, device.InputReportLength);

            // Settings are stored by Id, so it is made of what stays the same when the pedal is
            // plugged into another port; the path does not.
            this.Id = String.Format("{0:X4}:{1:X4}:{2}", device.VendorId, device.ProductId, device.SerialNumber);
            this.Name = String.IsNullOrWhiteSpace(device.ProductName)
                ? String.Format("HID device {0:X4}:{1:X4}", device.VendorId, device.ProductId)
                : device.ProductName;
        }

        internal override void ProcessInput(byte[] data, int index, int count, IDeviceHandlerSink sink)
        {
            var report = new byte[count];
            Array.Copy(data, index, report, 0, count);
            var previous = this.previousReport ?? new byte[count];
            this.previousReport = report;

            // A reader still running while the buttons are learned again sees no configuration;
            // its reports are kept as the state to compare with but report nothing.
            var configuration = this.Configuration;

            if (configuration == null)
                return;

            this.ProcessButton(configuration.Play, FootPedalButton.Play, previous, report, sink);
            this.ProcessButton(configuration.Rewind, FootPedalButton.Rewind, previous, report, sink);
            this.ProcessButton(configuration.FastForward, FootPedalButton.FastForward, previous, report, sink);
        }

        private void ProcessButton(DeviceConfigurationItem item, FootPedalButton button, byte[] previous, byte[] report, IDeviceHandlerSink sink)
        {
            if (item == null || item.BytePosition >= report.Length)
                return;

            var wasDown = item.BytePosition < previous.Length && (previous[item.BytePosition] & item.BitMask) != 0;
            var isDown = (report[item.BytePosition] & item.BitMask) != 0;

            if (isDown && !wasDown)
                sink.PressedButton(this, button);
            else if (wasDown && !isDown)
                sink.ReleasedButton(this, button);
        }

        internal override DeviceConfigurationItem ConfigureFootPedalButton(byte[] downData, int downIndex, int downBytesRead, byte[] upData, int upIndex, int upBytesRead)
        {
            var length = Math.Min(downBytesRead, upBytesRead);

            for (var position = 0; position < length; position++)
            {
                // Only bits set while the pedal is held and clear once it is let go count, since
                // ProcessInput takes a set bit as the pedal down.
                var bitMask = (byte)(downData[downIndex + position] & ~upData[upIndex + position]);

                if (bitMask != 0)
                    return new DeviceConfigurationItem(position, bitMask);
            }

            return null;
        }
    }
}
