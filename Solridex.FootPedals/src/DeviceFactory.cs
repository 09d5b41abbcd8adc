using Solridex.FootPedals.Devices;
using Solridex.FootPedals.Platform;

namespace Solridex.FootPedals
{
    /// <summary>
    /// Factory used to dynamically resolve a device from a HID device
    /// </summary>
    internal class DeviceFactory
    {
        /// <summary>
        /// Every HID device goes through this factory, so non-pedal HID devices also become
        /// GenericDevice entries in the device map.
        /// </summary>
        public static Device CreateDevice(HIDDevice hidDevice)
        {
            Device device;

            // Vendor 1523 gets the PIEDevice report layout; any other vendor falls back to the
            // generic comparison.
            if (hidDevice.VendorId == 1523)//1523
            {
                device = new PIEDevice();
            }
            else
            {
                device = new GenericDevice();
            }

            // Initialize runs before the device is returned, so callers always get a device with
            // its path and report length filled in.
            device.Initialize(hidDevice);
            return device;
        }
    }
}
