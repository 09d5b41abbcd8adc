/*
 * Declares the CreateFile import and the few flag values that HIDDeviceSource.OpenInputStream
 * passes to it to open a HID device path for reading. A failed open comes back as an invalid
 * SafeFileHandle, with the error code kept by SetLastError.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Runtime.InteropServices;

namespace Solridex.FootPedals.Platform
{
    internal static class Kernel32
    {
        [Flags]
        internal enum GenericAccessRights : uint
        {
            Read = 0x80000000
        }

        [Flags]
        internal enum ShareMode : uint
        {
            Read = 0x1,
            Write = 0x2,
            ReadWrite = Read | Write
        }

        internal enum CreateDisposition : uint
        {
            OpenExisting = 3
        }

        [Flags]
        internal enum FileFlags : uint
        {
            /// <summary>
            /// Matches the isAsync argument of the FileStream built on the handle, so its reads can
            /// be cancelled.
            /// </summary>
            Overlapped = 0x40000000
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern SafeFileHandle CreateFile(String fileName, GenericAccessRights desiredAccess, ShareMode shareMode, IntPtr securityAttributes, CreateDisposition creationDisposition, FileFlags flagsAndAttributes, IntPtr templateFile);
    }
}
