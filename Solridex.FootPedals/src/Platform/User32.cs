/*
 * Registers a window for WM_DEVICECHANGE arrival and removal messages of one device interface
 * class, and unregisters it by the returned handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Solridex.FootPedals.Platform
{
    internal static class User32
    {
        private const int DBT_DEVTYP_DEVICEINTERFACE = 0x5;

        private const int DEVICE_NOTIFY_WINDOW_HANDLE = 0x0;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct DEV_BROADCAST_DEVICEINTERFACE
        {
            public int Size;
            public int DeviceType;
            public int Reserved;
            public Guid ClassGuid;
            public char Name;
        }

        /// <summary>
        /// Asks for WM_DEVICECHANGE messages to the window whenever a device of the interface class
        /// arrives or goes. Returns zero on failure.
        /// </summary>
        internal static IntPtr RegisterDeviceNotification(Guid interfaceClassGuid, IntPtr windowHandle)
        {
            // Size is the marshalled size of the whole struct, Name included; Reserved and Name
            // stay zero.
            var filter = new DEV_BROADCAST_DEVICEINTERFACE
            {
                Size = Marshal.SizeOf<DEV_BROADCAST_DEVICEINTERFACE>(),
                DeviceType = DBT_DEVTYP_DEVICEINTERFACE,
                ClassGuid = interfaceClassGuid
            };

            // DEVICE_NOTIFY_WINDOW_HANDLE makes the first argument a window handle, so the events
            // arrive as messages to that window.
            return RegisterDeviceNotification(windowHandle, ref filter, DEVICE_NOTIFY_WINDOW_HANDLE);
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr RegisterDeviceNotification(IntPtr recipient, ref DEV_BROADCAST_DEVICEINTERFACE notificationFilter, int flags);

        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool UnregisterDeviceNotification(IntPtr handle);
    }
}
