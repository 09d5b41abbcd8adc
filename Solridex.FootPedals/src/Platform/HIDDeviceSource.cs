using HidSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Solridex.FootPedals.Platform
{
    /// <summary>
    /// The HID devices of this machine and their input, through the Windows HID class.
    /// </summary>
    public class HIDDeviceSource
    {
        private TraceSource traceSource = new TraceSource(typeof(HIDDeviceSource).FullName);

        public virtual IEnumerable<HIDDevice> GetDevices()
        {
            // HidSharp lists the HID interfaces with their attributes and capabilities; on Windows
            // its DevicePath is the interface path that CreateFile opens.
            return DeviceList.Local.GetHidDevices()
                .Select(i => new HIDDevice(i.DevicePath, i.VendorID, i.ProductID, this.ReadString(i.GetProductName), this.ReadString(i.GetSerialNumber), i.GetMaxInputReportLength()))
                .ToList();
        }

        public virtual Stream OpenInputStream(String path, int reportLength)
        {
            // The handle is opened for overlapped I/O so the FileStream below can be created as
            // asynchronous and its reads can be cancelled.
            var handle = Kernel32.CreateFile(path,
                        Kernel32.GenericAccessRights.Read,
                        Kernel32.ShareMode.ReadWrite,
                        IntPtr.Zero,
                        Kernel32.CreateDisposition.OpenExisting,
                        Kernel32.FileFlags.Overlapped,
                        IntPtr.Zero);

            // Keyboards and mice, for one, are held by the system and cannot be opened for reading.
            if (handle.IsInvalid)
            {
                handle.Dispose();
                return null;
            }

            // The buffer size equals the report length, so each read of the stream matches one
            // HID report.
            return new FileStream(handle, FileAccess.Read, reportLength, true);
        }

        /// <summary>
        /// Devices that give no product or serial string, or refuse the request, are listed without it.
        /// </summary>
        private String ReadString(Func<String> read)
        {
            try
            {
                return read();
            }
            catch (Exception exc) when (exc is IOException || exc is UnauthorizedAccessException)
            {
                this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "HID string not read: {0}", exc.Message);
                return null;
            }
        }
    }
}
