// Stands in for the Windows HID class with USB foot pedals plugged into it, where no pedal can be
// had (Linux, the tests): set HID.DeviceSource to an instance, plug pedals in and unplug them.
using Solridex.FootPedals.Platform;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FootPedalDevice
{
    public class StandInHID : HIDDeviceSource
    {
        private readonly List<StandInPedal> pedals = new List<StandInPedal>();

        private int plugged;

        /// <summary>
        /// Plugs in a pedal; each one gets a path of its own, as a new USB device interface does.
        /// </summary>
        public StandInPedal Plug(int vendorId, String serialNumber)
        {
            lock (this.pedals)
            {
                var pedal = new StandInPedal(String.Format("stand-in-hid/{0}", ++this.plugged), vendorId, serialNumber);
                this.pedals.Add(pedal);
                return pedal;
            }
        }

        /// <summary>
        /// Unplugs the pedal: it is no longer listed and reads of it fail.
        /// </summary>
        public void Unplug(StandInPedal pedal)
        {
            lock (this.pedals)
            {
                this.pedals.Remove(pedal);
            }

            pedal.Disconnect();
        }

        public override IEnumerable<HIDDevice> GetDevices()
        {
            lock (this.pedals)
            {
                return this.pedals.ToList();
            }
        }

        public override Stream OpenInputStream(String path, int reportLength)
        {
            lock (this.pedals)
            {
                return this.pedals.FirstOrDefault(i => i.Path == path)?.OpenInputStream();
            }
        }
    }
}
