using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Solridex.FootPedals.Platform
{
    /// <summary>
    /// The HID device class: its interface class guid, the devices present, and their input.
    /// </summary>
    public static class HID
    {
        /// <summary>
        /// Gets or sets where the devices and their input come from: the Windows HID class, unless
        /// a stand-in is set where no HID pedal can be had (stubs/FootPedalDevice, in the tests).
        /// </summary>
        public static HIDDeviceSource DeviceSource { get; set; } = new HIDDeviceSource();

        /// <summary>
        /// Returns the device interface class guid of HID devices, the class whose arrival and
        /// removal DeviceManager registers for.
        /// </summary>
        public static Guid GetHIDGuid()
        {
            Guid hidGuid;
            HidD_GetHidGuid(out hidGuid);
            return hidGuid;
        }

        public static IEnumerable<HIDDevice> GetDevices()
        {
            return DeviceSource.GetDevices();
        }

        /// <summary>
        /// Opens the input of the device at the path for reading one report of reportLength bytes
        /// at a time, with reads that stop when their token is cancelled. Returns null when the
        /// device cannot be opened.
        /// </summary>
        public static Stream OpenInputStream(String path, int reportLength)
        {
            return DeviceSource.OpenInputStream(path, reportLength);
        }

        [DllImport("hid.dll")]
        private static extern void HidD_GetHidGuid(out Guid hidGuid);
    }
}
