/*
 * Drives DeviceManager over the StandInHID source installed as the static HID.DeviceSource, with a
 * Sink listener that turns every callback into one text line. xUnit builds a new instance for each
 * test. The constructor plugs one pedal before each test, and Dispose unplugs it and enumerates
 * again so the manager notices the removal. The Collection attribute makes xUnit run this class
 * one test at a time with the other classes of that collection, which share the static source.
 * Sink's lock and Monitor pulse let a test thread wait for a line that a reader thread adds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FootPedalDevice;
using Solridex.FootPedals;
using Solridex.FootPedals.Devices;
using Solridex.FootPedals.Platform;
using Xunit;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// DeviceManager driven as the program drives it, over stand-in pedals (stubs/FootPedalDevice):
    /// the pedals plugged in and unplugged. Their presses and their configuration go through the
    /// program's FootPedalSubsystem in DeviceSubsystemTests, over the sink recorded here.
    /// </summary>
    [Collection("Foot pedals")]
    public class FootPedalTests : IDisposable
    {
        private readonly StandInHID hid = new StandInHID();
        private readonly DeviceManager manager = new DeviceManager();
        private readonly Sink sink = new Sink();
        /// <summary>
        /// Plugged in the constructor and unplugged in Dispose; it is the first device each test's
        /// enumeration reports.
        /// </summary>
        private readonly StandInPedal pedal;

        public FootPedalTests()
        {
            // Installed before any enumeration, so the manager finds only devices plugged into
            // this.hid.
            HID.DeviceSource = this.hid;
            this.manager.AddListener(this.sink);
            // Plugged but not yet enumerated, so the first EnumerateDevices in a test reports it,
            // and its Connected line comes first in the expected events.
            this.pedal = this.hid.Plug(0x0B33, "P1");
        }

        public void Dispose()
        {
            // Unplugging ends the device's reader.
            this.hid.Unplug(this.pedal);
            // Enumerating after the unplug lets the manager see the pedal gone before the next
            // test installs a new source.
            this.manager.EnumerateDevices();
        }

        [Fact]
        public void PedalIsReportedConnectedOnceAndDisconnectedWhenGone()
        {
            // 1523 is 0x05F3, the hex that appears in the device id below; a null serial leaves
            // the id ending in a bare colon.
            var pie = this.hid.Plug(1523, null);
            this.manager.EnumerateDevices();
            // Nothing changes between the two enumerations, and each Connected line appears once,
            // so a device already known is not reported again.
            this.manager.EnumerateDevices();
            Assert.Equal(new[] { "Connected 0B33:0001:P1", "Connected 05F3:0001:" }, this.sink.Events);
            // Devices is filled in connection order, so index 1 is the device plugged with 1523.
            Assert.IsType<PIEDevice>(this.sink.Devices[1]);

            this.hid.Unplug(pie);
            var handled = false;
            // Calls the window procedure directly with WM_DEVICECHANGE and
            // DBT_DEVICEREMOVECOMPLETE, the message Windows sends when a device is removed; the
            // manager answers by reporting the unplugged device as disconnected.
            this.manager.WndProc(IntPtr.Zero, DeviceNotification.WM_DEVICECHANGE, (IntPtr)DeviceNotification.DBT_DEVICEREMOVECOMPLETE, IntPtr.Zero, ref handled);
            Assert.Equal("Disconnected 05F3:0001:", this.sink.Events.Last());
        }

        /// <summary>
        /// Records every call as one line, in order; the readers call from pool threads.
        /// </summary>
        internal class Sink : IDeviceManagerSink, IDeviceConfigurationSink
        {
            /// <summary>
            /// Guarded by its own lock, and also the monitor that WaitFor sleeps on and Add pulses.
            /// </summary>
            private readonly List<string> events = new List<string>();

            public List<Device> Devices { get; } = new List<Device>();

            /// <summary>
            /// Returns a copy taken under the lock, so the caller can walk it while reader threads
            /// keep adding lines.
            /// </summary>
            public string[] Events
            {
                get { lock (this.events) return this.events.ToArray(); }
            }

            /// <summary>
            /// Returns true as soon as the line is among those recorded, even if it arrived before
            /// the call, and false once the deadline passes. The time left is recomputed after each
            /// wake, so pulses for other lines do not stretch the wait.
            /// </summary>
            public bool WaitFor(string line, int milliseconds = 10000)
            {
                var until = DateTime.UtcNow.AddMilliseconds(milliseconds);
                lock (this.events)
                {
                    while (!this.events.Contains(line))
                    {
                        var left = until - DateTime.UtcNow;
                        if (left <= TimeSpan.Zero)
                            return false;
                        // Monitor.Wait releases the lock while sleeping, so Add on another thread
                        // can get in. It returns on a pulse or on timeout, and the loop then
                        // checks again.
                        Monitor.Wait(this.events, left);
                    }
                    return true;
                }
            }

            internal void Add(string line)
            {
                lock (this.events)
                {
                    this.events.Add(line);
                    // PulseAll rather than Pulse, because each waiting thread may be waiting for a
                    // different line.
                    Monitor.PulseAll(this.events);
                }
            }

            public void DeviceConnected(Device device)
            {
                // Devices is not guarded by the events lock; only the line list is.
                this.Devices.Add(device);
                this.Add("Connected " + device.Id);
            }

            public void DeviceDisconnected(Device device) => this.Add("Disconnected " + device.Id);
            public void PressedButton(Device device, FootPedalButton footPedalButton) => this.Add("Pressed " + footPedalButton);
            public void ReleasedButton(Device device, FootPedalButton footPedalButton) => this.Add("Released " + footPedalButton);
            public void DeviceConfigurationChanged(Device device) => this.Add("ConfigurationChanged");
            public void DeviceError(Device device, Exception exc) => this.Add("Error " + exc.Message);
            public void DeviceEnumerationError(Exception exc) => this.Add("EnumerationError " + exc.Message);
            public void OnDeviceConfigurationStarted(Device device) => this.Add("ConfigurationStarted");
            public void OnConfigureButtonStarted(Device device, FootPedalButton footPedalButton) => this.Add("ButtonStarted " + footPedalButton);
            public void OnConfigureButtonCompleted(Device device, FootPedalButton footPedalButton) => this.Add("ButtonCompleted " + footPedalButton);
            public void OnConfigureButtonFailed(Device device, FootPedalButton footPedalButton, Exception ex) => this.Add("ButtonFailed " + footPedalButton);
            public void OnConfigureButtonUsed(Device device, FootPedalButton footPedalButton) => this.Add("ButtonUsed " + footPedalButton);
            public void OnDeviceConfigurationFailed(Device device, Exception ex) => this.Add("ConfigurationFailed " + ex.Message);
            public void OnDeviceConfigurationCompleted(Device device) => this.Add("ConfigurationCompleted");
        }
    }
}
