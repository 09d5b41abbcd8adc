using Solridex.FootPedals;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Interop;

namespace Solridex.InScribe.Subsystems.FootPedal
{
    /// <summary>
    /// The foot pedals, through the DeviceManager: this is the manager's sink and passes each call
    /// on to its own sinks, as it comes, on the thread that enumerated or read the device. It keeps
    /// the pedals plugged in, for the configuration that asks the user.
    /// </summary>
    public class FootPedalSubsystem : IDeviceManagerSink
    {
        private readonly TraceSource traceSource;
        private readonly DeviceManager deviceManager = new DeviceManager();
        private readonly List<IFootPedalSubsystemSink> observers = new List<IFootPedalSubsystemSink>();
        private readonly List<Device> devices = new List<Device>();

        public FootPedalSubsystem()
        {
            traceSource = new TraceSource(GetType().FullName);
            this.deviceManager.AddListener(this);
        }

        /// <summary>
        /// Lists the pedals plugged in now; the sinks hear of each as connected.
        /// </summary>
        public void Initialize()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(Initialize));
            try
            {
                this.deviceManager.Initialize();
                this.deviceManager.EnumerateDevices();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Pedals plugged in or out later are found through the device change messages of the
        /// window.
        /// </summary>
        public void RegisterForDeviceNotification(HwndSource hwndSource)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(RegisterForDeviceNotification));
            try
            {
                hwndSource.AddHook(this.deviceManager.WndProc);
                this.deviceManager.RegisterForDeviceNotification(hwndSource.Handle);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void AddListener(IFootPedalSubsystemSink sink)
        {
            lock (this.observers)
            {
                if (!this.observers.Contains(sink))
                {
                    this.observers.Add(sink);
                }
            }
        }

        public void RemoveListener(IFootPedalSubsystemSink sink)
        {
            lock (this.observers)
            {
                this.observers.Remove(sink);
            }
        }

        /// <summary>
        /// Gives the pedal the buttons it was configured with before; from then on its presses
        /// reach the sinks.
        /// </summary>
        public void SetFootPedalConfiguration(Device device, DeviceConfiguration deviceConfiguration)
        {
            this.deviceManager.SetDeviceConfiguration(device, deviceConfiguration);
        }

        /// <summary>
        /// Learns the pedal's buttons as the user presses them, while the sink (a window asking for
        /// each in turn) follows.
        /// </summary>
        public void ConfigureFootPedal(Device device, IDeviceConfigurationSink sink)
        {
            this.deviceManager.ConfigureDevice(device, sink);
        }

        /// <summary>
        /// Configures the pedal plugged in first, as ConfigureFootPedal does, and tells how the
        /// learning ended.
        /// </summary>
        public async Task<ConfigureFootPedalResults> AskUserToConfigurePedalAsync(IDeviceConfigurationSink sink, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(AskUserToConfigurePedalAsync));
            try
            {
                Device device;
                lock (this.devices)
                {
                    device = this.devices.FirstOrDefault();
                }

                if (device == null)
                {
                    return ConfigureFootPedalResults.NoFootPedal;
                }

                var follower = new ConfigurationFollower(sink);
                ConfigureFootPedal(device, follower);
                return await follower.Result.Task.WaitAsync(cancellationToken);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The pedals plugged in now, in the order they were found; the windows that let the user
        /// pick one start from these and follow later changes as sinks.
        /// </summary>
        public List<Device> GetConnectedFootPedals()
        {
            lock (this.devices)
            {
                return this.devices.ToList();
            }
        }

        private IFootPedalSubsystemSink[] GetObservers()
        {
            lock (this.observers)
            {
                return this.observers.ToArray();
            }
        }

        #region IDeviceManagerSink

        void IDeviceHandlerSink.DeviceConnected(Device device)
        {
            lock (this.devices)
            {
                this.devices.Add(device);
            }

            foreach (var observer in GetObservers())
            {
                observer.DeviceConnected(device);
            }
        }

        void IDeviceHandlerSink.DeviceDisconnected(Device device)
        {
            lock (this.devices)
            {
                this.devices.Remove(device);
            }

            foreach (var observer in GetObservers())
            {
                observer.DeviceDisconnected(device);
            }
        }

        void IDeviceHandlerSink.PressedButton(Device device, FootPedalButton footPedalButton)
        {
            foreach (var observer in GetObservers())
            {
                observer.PressedButton(device, footPedalButton);
            }
        }

        void IDeviceHandlerSink.ReleasedButton(Device device, FootPedalButton footPedalButton)
        {
            foreach (var observer in GetObservers())
            {
                observer.ReleasedButton(device, footPedalButton);
            }
        }

        void IDeviceHandlerSink.DeviceConfigurationChanged(Device device)
        {
            foreach (var observer in GetObservers())
            {
                observer.DeviceConfigurationChanged(device);
            }
        }

        void IDeviceHandlerSink.DeviceError(Device device, Exception exc)
        {
            foreach (var observer in GetObservers())
            {
                observer.DeviceError(device, exc);
            }
        }

        void IDeviceHandlerSink.DeviceEnumerationError(Exception exc)
        {
            foreach (var observer in GetObservers())
            {
                observer.DeviceEnumerationError(exc);
            }
        }

        #endregion

        /// <summary>
        /// Passes the learning on to the asking sink and keeps how it ended.
        /// </summary>
        private class ConfigurationFollower : IDeviceConfigurationSink
        {
            private readonly IDeviceConfigurationSink sink;

            public ConfigurationFollower(IDeviceConfigurationSink sink)
            {
                this.sink = sink;
            }

            public TaskCompletionSource<ConfigureFootPedalResults> Result { get; } = new TaskCompletionSource<ConfigureFootPedalResults>(TaskCreationOptions.RunContinuationsAsynchronously);

            public void OnDeviceConfigurationStarted(Device device)
            {
                this.sink.OnDeviceConfigurationStarted(device);
            }

            public void OnConfigureButtonStarted(Device device, FootPedalButton footPedalButton)
            {
                this.sink.OnConfigureButtonStarted(device, footPedalButton);
            }

            public void OnConfigureButtonCompleted(Device device, FootPedalButton footPedalButton)
            {
                this.sink.OnConfigureButtonCompleted(device, footPedalButton);
            }

            public void OnConfigureButtonFailed(Device device, FootPedalButton footPedalButton, Exception ex)
            {
                this.sink.OnConfigureButtonFailed(device, footPedalButton, ex);
            }

            public void OnConfigureButtonUsed(Device device, FootPedalButton footPedalButton)
            {
                this.sink.OnConfigureButtonUsed(device, footPedalButton);
            }

            public void OnDeviceConfigurationFailed(Device device, Exception ex)
            {
                this.sink.OnDeviceConfigurationFailed(device, ex);
                this.Result.TrySetResult(ConfigureFootPedalResults.Error);
            }

            /// <summary>
            /// Learning that was cut short leaves a button unknown.
            /// </summary>
            public void OnDeviceConfigurationCompleted(Device device)
            {
                this.sink.OnDeviceConfigurationCompleted(device);
                this.Result.TrySetResult(device.IsConfigurationValid() ? ConfigureFootPedalResults.Configured : ConfigureFootPedalResults.Error);
            }
        }
    }
}
