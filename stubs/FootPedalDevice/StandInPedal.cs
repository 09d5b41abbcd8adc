// Stands in for a USB HID foot pedal: a test sends its input reports, and the device's input
// stream hands them out one report a read.
using Solridex.FootPedals.Platform;
using System;
using System.IO;
using System.Threading.Channels;

namespace FootPedalDevice
{
    public class StandInPedal : HIDDevice
    {
        /// <summary>
        /// The reports not read yet; like a HID input buffer they wait for the next reader, so
        /// reports sent before the device is opened are there when it is.
        /// </summary>
        private readonly Channel<byte[]> reports = Channel.CreateUnbounded<byte[]>();

        internal StandInPedal(String path, int vendorId, String serialNumber)
            : base(path, vendorId, 0x0001, "Stand-in foot pedal", serialNumber, 2)
        {
        }

        /// <summary>
        /// Sends one input report for each state given: byte 0 is the report id (0), byte 1 the
        /// state with one bit set for each pedal held down.
        /// </summary>
        public void Send(params byte[] states)
        {
            foreach (var state in states)
                this.reports.Writer.TryWrite(new byte[] { 0, state });
        }

        internal void Disconnect()
        {
            this.reports.Writer.TryComplete(new IOException("The device is not connected."));
        }

        internal Stream OpenInputStream()
        {
            return new ReportStream(this.reports.Reader);
        }
    }
}
