using Solridex.FootPedals.Platform;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.FootPedals
{
    /// <summary>
    /// Manages the lifecycle of managed pedal devices.  Completely un-opinionated presentation/behavior wise in that abstracted events 
    /// and handlers are used to communicate with logic external to the API.
    /// </summary>
    public class DeviceManager : IDeviceHandlerSink
    {
        /// <summary>
        /// Holds sinks awaiting channel and button events
        /// </summary>
        private List<IDeviceManagerSink> sinks = new List<IDeviceManagerSink>();

        /// <summary>
        /// A map of file paths to a pedal devices.
        /// </summary>
        private Dictionary<string, Device> deviceMap = new Dictionary<string, Device>();

        /// <summary>
        /// Holds the handle for callbacks related to events
        /// </summary>
        private IntPtr deviceNotificationHandle;

        private TraceSource traceSource;

        /// <summary>
        /// Creates a new instance of the device manager
        /// </summary>
        public DeviceManager()
        {
            traceSource = new TraceSource(GetType().FullName);
        }

        /// <summary>
        /// Adds a new listener for events.
        /// </summary>
        /// <param name="sink">A sink to listen for events</param>
        public void AddListener(IDeviceManagerSink sink)
        {
            // Adding a listener twice would make it receive every event twice, so a duplicate is
            // logged and ignored.
            if (sinks.Contains(sink))
            {
                traceSource.TraceEvent(TraceEventType.Information, 0, "Listener is allready in the collection.");
                return;
            }

            sinks.Add(sink);
        }

        /// <summary>
        /// Removes a listener for events.  Callbacks to listeners are synchronous, so the caller must be prepared for the data.
        /// </summary>
        /// <param name="sink">A sink to remove for future events</param>
        public void RemoveListener(IDeviceManagerSink sink)
        {
            // Removing a listener that is not registered is not an error; it is only traced.
            if (!sinks.Remove(sink))
                traceSource.TraceEvent(TraceEventType.Information, 0, "Listener was not in the collection.");
        }

        /// <summary>
        /// Initializes the manager and readies it for detection of devices
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        /// Registers for call backs based on device changes for human interface devices
        /// </summary>
        /// <param name="windowHandle">The window handle to recieve device notifications</param>
        public void RegisterForDeviceNotification(IntPtr windowHandle)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(RegisterForDeviceNotification));

            try
            {
                // Registering twice would leak the first handle, so a second call does nothing
                // while one is held.
                if (this.deviceNotificationHandle != IntPtr.Zero)
                    return;

                // This registers for HID class interface notifications only, so WndProc sees
                // arrival and removal for HID devices and nothing else.
                var result = User32.RegisterDeviceNotification(HID.GetHIDGuid(), windowHandle);

                // A zero handle means registration failed; the field stays zero so a later call
                // can try again.
                if (result == IntPtr.Zero)
                {
                    this.traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to register device notifications: {0}", result);
                    throw new InvalidOperationException("Unable to RegisterForDeviceNotification");
                }

                this.deviceNotificationHandle = result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Unregisters for call backs for device changes for human interface devices
        /// </summary>
        public void UnregisterForDeviceNotification()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(UnregisterForDeviceNotification));

            try
            {
                if (this.deviceNotificationHandle == IntPtr.Zero)
                    return;

                // On failure the handle is kept, because the throw skips the reset below, so the
                // call can be retried.
                if (!User32.UnregisterDeviceNotification(this.deviceNotificationHandle))
                {
                    this.traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to unregister device notifications");
                    throw new InvalidOperationException("Unable to UnregistorForDevicenotifications");
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }

            // This runs only after a successful unregister, or when no handle was held.
            this.deviceNotificationHandle = IntPtr.Zero;
        }

        /// <summary>
        /// Processes windows messages
        /// </summary>
        /// <param name="hwnd">window hande</param>
        /// <param name="msg">message type</param>
        /// <param name="wParam">message parameters</param>
        /// <param name="lParam">message parameters</param>
        /// <param name="handled">updated to be true if the message was handled.</param>
        /// <returns>no result</returns>
        public IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Only device change messages are inspected; every message is reported unhandled so
            // the host window still runs its default processing.
            if (msg == DeviceNotification.WM_DEVICECHANGE)
            {
                traceSource.TraceEvent(TraceEventType.Start, 0, nameof(WndProc));

                try
                {
                    switch (wParam.ToInt32())
                    {
                        // Arrival and removal both trigger a full rescan, because the path diff in
                        // GetCurrentDevices works out which devices changed.
                        case DeviceNotification.DBT_DEVICEARRIVAL:
                            EnumerateDevices();
                            break;

                        case DeviceNotification.DBT_DEVICEREMOVECOMPLETE:
                            EnumerateDevices();
                            break;
                    }
                }
                catch (Exception exc)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "{0} failed: {1}", nameof(WndProc), exc);
                    ((IDeviceHandlerSink)this).DeviceEnumerationError(exc);
                }
                finally
                {
                    traceSource.TraceEvent(TraceEventType.Stop, 0);
                }
            }

            handled = false;
            return IntPtr.Zero;
        }

        private void GetCurrentDevices()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(GetCurrentDevices));
            try
            {
                var sink = (this as IDeviceHandlerSink);
                var devices = HID.GetDevices();
                // Starts as every known path; each path seen again is taken off, so whatever is
                // left afterwards has been unplugged.
                var toRemove = deviceMap.Keys.ToList();

                foreach (var hidDevice in devices)
                {
                    var path = hidDevice.Path;

                    // Remove returns false only for a path that was not known yet, so only new
                    // devices are created and announced. For example, known {A,B} and present
                    // {B,C} gives C created and A disconnected.
                    if (!toRemove.Remove(path))
                    {
                        var pedalDevice = DeviceFactory.CreateDevice(hidDevice);

                        if (pedalDevice != null)
                        {
                            // The token ends every reader of the device when it is unplugged, so
                            // it is in place before anyone can configure or start the device.
                            pedalDevice.DeviceCancellationTokenSource = new CancellationTokenSource();
                            // The path is the key, so a device that comes back on the same path
                            // while still mapped is not created or announced again.
                            deviceMap[path] = pedalDevice;
                            sink.DeviceConnected(pedalDevice);
                        }
                    }
                }

                foreach (var staleKey in toRemove)
                {
                    // Cancelling the device token ends its read loop; StartDeviceAsync then
                    // enumerates again, but by then the path is already gone from the map.
                    var pedalDevice = deviceMap[staleKey];
                    deviceMap.Remove(staleKey);

                    if (pedalDevice.DeviceCancellationTokenSource != null)
                    {
                        pedalDevice.DeviceCancellationTokenSource.Cancel();
                        pedalDevice.DeviceCancellationTokenSource = null;
                    }

                    (this as IDeviceHandlerSink).DeviceDisconnected(pedalDevice);
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Enumerates a list of all hid devices and updates the internal dictionary of devices used for lookup
        /// </summary>
        public void EnumerateDevices()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(EnumerateDevices));
            try
            {
                GetCurrentDevices();
            }
            catch (Exception exc)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Enumerate devices failed: {0}", exc);
                ((IDeviceHandlerSink)this).DeviceEnumerationError(exc);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }        

        /// <summary>
        /// Configures a device so it can report button down and up event.
        /// Existing configuration is invalidated.
        /// As the device is configured, sinks are called back.
        /// </summary>
        /// <param name="footPedalDevice">the device to configure</param>
        /// <param name="sink">an optional sink to recieve configuration progress and analytics</param>
        public void ConfigureDevice(Device footPedalDevice, IDeviceConfigurationSink sink)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(ConfigureDevice));

            try
            {
                var deviceSink = (this as IDeviceHandlerSink);
                //
                // If the device is configured we need to cancel the existing input engine operation and reinvoke.
                //
                if (footPedalDevice.IsConfigurationValid())
                {
                    if (footPedalDevice.DeviceConfigurationCancellationTokenSource != null)
                    {
                        footPedalDevice.DeviceConfigurationCancellationTokenSource.Cancel();
                        footPedalDevice.DeviceConfigurationCancellationTokenSource = null;
                    }
                }

                // Clearing the configuration before starting makes StartDeviceAsync take the
                // learning path even if a valid configuration was set before.
                footPedalDevice.Configuration = null;

                // The reader already running on the device, if any, stops, so that one reader is
                // left. Learning runs on the device token, so unplugging the device ends it.
                footPedalDevice.DeviceCancellationTokenSource.Cancel();
                footPedalDevice.DeviceCancellationTokenSource = new CancellationTokenSource();
                StartDeviceAsync(footPedalDevice, footPedalDevice.DeviceCancellationTokenSource.Token, deviceSink, sink);
            }
            catch (Exception exc)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "{0} Failed: {1}", nameof(ConfigureDevice), exc);
                // Because the sink is used on failure, a null sink here raises a second exception
                // out of the catch.
                sink.OnDeviceConfigurationFailed(footPedalDevice, exc);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Sets a new valid configuration for the device.  With a new valid configuration the device can report button state.
        /// The device is disposed of and recreated.   DeviceConfigurationChange events and callbacks are raised on each invocation.
        /// </summary>
        /// <param name="footPedalDevice"></param>
        /// <param name="deviceConfiguration"></param>
        public void SetDeviceConfiguration(Device footPedalDevice, DeviceConfiguration deviceConfiguration)
        {
            var deviceSink = (this as IDeviceHandlerSink);
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(SetDeviceConfiguration));

            try
            {
                // An incomplete configuration is ignored without notice, so the current
                // configuration and reader stay as they were.
                if (!deviceConfiguration.IsValid())
                    return;

                //
                // If the device is configured we need to cancel the existing input engine operation and re-invoke.
                //
                if (footPedalDevice.IsConfigurationValid())
                {
                    if (footPedalDevice.DeviceConfigurationCancellationTokenSource != null)
                    {
                        footPedalDevice.DeviceConfigurationCancellationTokenSource.Cancel();
                        footPedalDevice.DeviceConfigurationCancellationTokenSource = null;
                    }
                }

                footPedalDevice.Configuration = deviceConfiguration;
                // Listeners hear about the change before the device is reopened, so they see the
                // new configuration even if the open fails.
                deviceSink.DeviceConfigurationChanged(footPedalDevice);

                // The reader already running on the device, if any, stops, so that one reader is
                // left.
                footPedalDevice.DeviceCancellationTokenSource.Cancel();
                footPedalDevice.DeviceCancellationTokenSource = new CancellationTokenSource();
                StartDeviceAsync(footPedalDevice, footPedalDevice.DeviceCancellationTokenSource.Token, deviceSink, null);
            }
            catch (Exception exc)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "{0} Failed: {1}", nameof(SetDeviceConfiguration), exc);
                deviceSink.DeviceError(footPedalDevice, exc);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Reads the device input until no data has been read for a ceratin duration or is cancelled.
        /// When a device connection is first established it can send down and up commands.  The callback
        /// result in end user applications being called back until the pedal device was pressed or released
        /// by the end user.  The device could return to the host once all the inputs have been read.
        /// </summary>
        /// <param name="device">The foot pedal device to clear</param>
        /// <param name="deviceStream">The steam to flush</param>
        /// <param name="waitDuration">The length of time to wait before aborting</param>
        /// <param name="deviceToken">The cancellation token for the device operation</param>
        /// <returns></returns>
        private async Task WaitForDeviceInputToClearAsync(Device device, Stream deviceStream, TimeSpan waitDuration, CancellationToken deviceToken)
        {
            //
            // Ignore:  Assume operation is required task.
            // Will throw exception if outer cancellation or failure occurs.
            //
            deviceToken.ThrowIfCancellationRequested();

            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(WaitForDeviceInputToClearAsync));

            try
            {
                //
                // Device configuration can hang if device handle was flush'd at wrong time (such as at device insertion/removal time)
                // This 'mini dispatcher' ensures that if the device is stuck, device configuration will fail/be aborted and device handle will be destroyed.
                //
                // If device configuration succeeds and processing is active to broadcast to end users, then this token will fault.
                //
                var inputReportLength = device.InputReportLength;
                // Each read asks for exactly one input report length, since HID reads return whole
                // reports.
                var inputBuffer = new byte[inputReportLength];
                var elapsedTokenSource = new CancellationTokenSource();
                var elapsedToken = elapsedTokenSource.Token;

                // The elapsed token ends the drain after waitDuration even if reads keep returning
                // data, for example from a held pedal.
                elapsedTokenSource.CancelAfter(waitDuration);

                var linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(deviceToken, elapsedToken);
                var linkedToken = linkedTokenSource.Token;

                var currentTime = DateTime.Now;

                do
                {
                    //
                    // If this fails an exception bubbles up to the caller.  Typically the configuration does not succeed.
                    //
                    var result = await deviceStream.ReadAsync(inputBuffer, 0, inputReportLength, linkedToken);
                }
                while (DateTime.Now < currentTime.Add(waitDuration));
            }
            catch (IOException)
            {
                // I/O errors are passed on so the caller stops the device; only the timeout is
                // swallowed.
                throw;
            }
            catch (OperationCanceledException)
            {
                //
                // Determines if this was the interim wait cancellation token (eaten)
                // or whole function cancellation (throws)
                //
                deviceToken.ThrowIfCancellationRequested();
            }
            finally
            {               
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Configures a device by prompping a consumer to press/release a button, reading the down state and up state and 
        /// comparing differences to set the device configuration.
        /// </summary>
        /// <param name="footPedalDevice">the device to configure</param>
        /// <param name="deviceStream">the device input stream</param>
        /// <param name="deviceConfiguration">the configuration previously read from the device</param>
        /// <param name="footPedalButton">the button to configure</param>
        /// <param name="cancellationToken">a cancellation token to prevent configuration from hanging indefinitely</param>
        /// <param name="configurationSink">a sink to recieve details on the progress of button configuration</param>
        /// <returns>The result of the configuration attempt</returns>
        private async Task<DeviceConfigurationItem> ConfigureDeviceButtonAsync(Device footPedalDevice, Stream deviceStream, DeviceConfiguration deviceConfiguration, FootPedalButton footPedalButton, CancellationToken cancellationToken, IDeviceConfigurationSink configurationSink)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(ConfigureDeviceButtonAsync));

            try
            {
                //
                // Ignore:  Assume operation is required task.
                // Will throw exception if outer cancellation or failure occurs.
                //
                cancellationToken.ThrowIfCancellationRequested();

                var inputReportLength = footPedalDevice.InputReportLength;
                var downBuffer = new byte[inputReportLength];
                var upBuffer = new byte[inputReportLength];
                DeviceConfigurationItem configurationItem = null;

                configurationSink.OnConfigureButtonStarted(footPedalDevice, footPedalButton);

                // Loops until a usable, unused item is found or learning is cancelled; read or
                // compare errors are reported and the button is asked for again.
                while (!cancellationToken.IsCancellationRequested && configurationItem == null)
                {
                    try
                    {
                        // One press takes two reports read back to back: the first is taken as the
                        // pedal-down state and the second as the release.
                        var downBytesRead = await deviceStream.ReadAsync(downBuffer, 0, inputReportLength, cancellationToken);

                        if (downBytesRead == 0)
                        {
                            throw new InvalidOperationException("Down Report is empty");
                        }

                        if (inputReportLength != downBytesRead)
                        {
                            throw new InvalidOperationException("Down Report Length is invalid");
                        }

                        var upBytesRead = await deviceStream.ReadAsync(upBuffer, 0, inputReportLength, cancellationToken);

                        if (upBytesRead == 0)
                        {
                            throw new InvalidOperationException("Up Report is empty");
                        }

                        if (inputReportLength != upBytesRead)
                        {
                            throw new InvalidOperationException("Up Report Length is invalid");
                        }

                        var result = footPedalDevice.ConfigureFootPedalButton(downBuffer, 0, downBytesRead, upBuffer, 0, upBytesRead);

                        // A pedal already given to an earlier button is refused, so one pedal
                        // cannot drive two buttons; the user is told and must press another.
                        if (IsConfigurationItemUsed(deviceConfiguration, result))
                        {
                            configurationSink.OnConfigureButtonUsed(footPedalDevice, footPedalButton);
                            continue;
                        }

                        // A null result from the device is accepted here, because
                        // IsConfigurationItemUsed reports null as unused, so the loop ends with no
                        // item for that button.
                        configurationItem = result;
                    }
                    catch (IOException)
                    {
                        throw;
                    }
                    catch (OperationCanceledException)
                    {
                        throw;
                    }
                    catch (Exception exc)
                    {
                        traceSource.TraceEvent(TraceEventType.Error, 0, "Configure button failed: {0}", exc);
                        configurationSink.OnConfigureButtonFailed(footPedalDevice, footPedalButton, exc);
                    }
                }

                configurationSink.OnConfigureButtonCompleted(footPedalDevice, footPedalButton);
                // Null when cancellation ends the loop, so the configuration stays incomplete and
                // the device will not process presses.
                return configurationItem;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }


        private bool IsConfigurationItemUsed(DeviceConfiguration deviceConfiguration, DeviceConfigurationItem deviceConfigurationItem)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(IsConfigurationItemUsed));

            try
            {
                // Null never matches, so an undetermined pedal is never reported as a duplicate.
                if (deviceConfigurationItem != null)
                {
                    if (deviceConfiguration.Play != null && deviceConfiguration.Play.BytePosition == deviceConfigurationItem.BytePosition && deviceConfiguration.Play.BitMask == deviceConfigurationItem.BitMask)
                        return true;

                    if (deviceConfiguration.Rewind != null && deviceConfiguration.Rewind.BytePosition == deviceConfigurationItem.BytePosition && deviceConfiguration.Rewind.BitMask == deviceConfigurationItem.BitMask)
                        return true;

                    if (deviceConfiguration.FastForward != null && deviceConfiguration.FastForward.BytePosition == deviceConfigurationItem.BytePosition && deviceConfiguration.FastForward.BitMask == deviceConfigurationItem.BitMask)
                        return true;
                }

                return false;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }            
        }

        /// <summary>
        /// Configures a device so it can detect down and up button events.  The device must be configured to map
        /// which button that the uses presses/releases, otherwise exceptions are raised or device callbacks occur
        /// which are not actionable.
        /// </summary>
        /// <param name="deviceStream">The device file stream</param>
        private async Task ConfigureDeviceAsync(Device footPedalDevice, Stream deviceStream, CancellationToken cancellationToken, IDeviceHandlerSink deviceSink, IDeviceConfigurationSink configurationSink)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ConfigurDeviceAsync");

            try
            {
                //
                // Ignore:  Assume operation is required task.
                // Will throw exception if outer cancellation or failure occurs.
                //
                cancellationToken.ThrowIfCancellationRequested();

                var deviceConfiguration = new DeviceConfiguration();
                configurationSink.OnDeviceConfigurationStarted(footPedalDevice);
                // The order is fixed as Play, then Rewind, then FastForward, and each button is
                // checked against those already learned, so the user has to press the pedals in
                // this order.
                deviceConfiguration.Play = await ConfigureDeviceButtonAsync(footPedalDevice, deviceStream, deviceConfiguration, FootPedalButton.Play, cancellationToken, configurationSink);
                deviceConfiguration.Rewind = await ConfigureDeviceButtonAsync(footPedalDevice, deviceStream, deviceConfiguration, FootPedalButton.Rewind, cancellationToken, configurationSink);
                deviceConfiguration.FastForward = await ConfigureDeviceButtonAsync(footPedalDevice, deviceStream, deviceConfiguration, FootPedalButton.FastForward, cancellationToken, configurationSink);

                // The configuration is set even if a button came back null; the input stage checks
                // validity again before reports are acted on.
                footPedalDevice.Configuration = deviceConfiguration;
                configurationSink.OnDeviceConfigurationCompleted(footPedalDevice);
                deviceSink.DeviceConfigurationChanged(footPedalDevice);
            }
            catch (IOException)
            {
                throw;
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception exc)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "{0} Failed: {1}", nameof(ConfigureDeviceAsync), exc);
                // Other failures are reported to the sink and swallowed, so StartDeviceAsync goes
                // on to clear input and read reports.
                configurationSink.OnDeviceConfigurationFailed(footPedalDevice, exc);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Async void: the caller returns at the first await and no exception reaches it, so every
        /// failure has to be handled inside this method.
        /// </summary>
        private async void StartDeviceAsync(Device footPedalDevice, CancellationToken deviceToken, IDeviceHandlerSink deviceSink, IDeviceConfigurationSink configurationSink)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(StartDeviceAsync));

            try
            {
                try
                {
                    //
                    // Ignore:  Failure to start the device should not fault later operations.  Assume operation is optional task.
                    // If failure occurs the device may be remove or not participate in further API calls.  Enumeration occurs after cleanup.
                    //
                    // If cancellation has been requested short circuit this operation
                    //
                    deviceToken.ThrowIfCancellationRequested();

                    //
                    // Only attempt to start devices which have a valid HID path
                    //
                    var deviceStream = HID.OpenInputStream(footPedalDevice.HIDDevicePath, footPedalDevice.InputReportLength);

                    if (deviceStream == null)
                    {
                        this.traceSource.TraceEvent(TraceEventType.Information, 0, "File handle is invalid.");
                        return;
                    }

                    // A device with no valid configuration and nobody to guide learning is not
                    // opened at all.
                    if (!footPedalDevice.IsConfigurationValid() && configurationSink == null)
                    {
                        this.traceSource.TraceEvent(TraceEventType.Information, 0, "Configuration is invalid and sink is null.");
                        deviceStream.Dispose();
                        return;
                    }

                    using (deviceStream)
                    {
                        //
                        // Many HID devices, immediately emit down and up events, and using the API there is no means
                        // to determine what the most recent state of the device is.  This means that, at connection/start time
                        // the actual state of the device may not match up with what the device start/detection method associates.
                        // IE: a button press down or up may be lingering in the device input buffer. (Left over from previous device operations)
                        //
                        //
                        // This method cannot fail because it could inadvertantly partially clear the input buffer/ Ordering results in invalid device configuration (missing/wrong buttons).
                        // So cancellationException raised if operation could not succeed.
                        //
                        await this.WaitForDeviceInputToClearAsync(footPedalDevice, deviceStream, TimeSpan.FromSeconds(1), deviceToken);

                        //
                        // If the foot pedal wasn't already configured, configure it
                        //
                        if (!footPedalDevice.IsConfigurationValid())
                        {
                            //
                            // Create a cancellation token for the device configuration.  If the cancellation token is faulted but
                            // an outer cancellation token still valid, remove the configuration token to try, try again later.
                            // Happens if the device manager re-detects a device and has reinvoked a currently running configuration
                            // operation.
                            //
                            var configurationTokenSource = new CancellationTokenSource();
                            // Kept on the device so ConfigureDevice or SetDeviceConfiguration can
                            // cancel learning without stopping the device.
                            footPedalDevice.DeviceConfigurationCancellationTokenSource = configurationTokenSource;
                            var configurationToken = configurationTokenSource.Token;

                            var configurationLinkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(deviceToken, configurationToken);

                            //
                            // Configure and apply configuration to distinguish up and down button events
                            //
                            //
                            // Ignore:  This method consumes exceptions and does not fail a task in its self.  
                            // 
                            await this.ConfigureDeviceAsync(footPedalDevice, deviceStream, configurationLinkedTokenSource.Token, deviceSink, configurationSink);
                        }

                        //
                        // Clears the device buffer since the device can return buttons that were held after configuration was achieved.
                        //
                        // This method cannot fail because it could inadvertantly partially clear the input buffer/ Ordering results in unexpected device state of pressed/not pressed buttons.
                        // So cancellationException raised if operation could not succeed.
                        //
                        await this.WaitForDeviceInputToClearAsync(footPedalDevice, deviceStream, TimeSpan.FromSeconds(1), deviceToken);

                        //
                        // Configure and blocks until cancellation requested
                        //
                        await this.ProcessDeviceInputAsync(footPedalDevice, deviceStream, deviceToken, deviceSink);
                    }
                }
                catch (IOException)
                {
                    //
                    // Ignore:  Assume operation is optional task
                    // On End of File abort task to avoid faulting the task.
                    // On dispose, this prevents a fault while cleaning up resources.
                    //
                }
                catch (OperationCanceledException)
                {
                    //
                    // Ignore:  Assume operation is optional task
                    // On cancellation, abort task to avoid faulting the task.
                    // On dispose, this prevents a fault while cleaning up resources.
                    //
                }
                catch (Exception exc)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "{0}: {1}", nameof(StartDeviceAsync), exc);
                    deviceSink.DeviceError(footPedalDevice, exc);
                }

                // Runs after every exit except the two early returns, so a stopped or failed
                // reader leads to a rescan; an unplugged device is then dropped and a new one
                // started.
                EnumerateDevices();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Processes input for foot pedal device asynchronously
        /// </summary>
        /// <param name="footPedalDevice">device to process</param>
        /// <param name="deviceStream">device stream</param>
        /// <param name="cancellationToken">token to abort operation</param>
        /// <param name="sink"></param>
        /// <returns></returns>
        private async Task ProcessDeviceInputAsync(Device footPedalDevice, Stream deviceStream, CancellationToken cancellationToken, IDeviceHandlerSink sink)
        {
            //
            // Ignore:  This method must run successfully inorder to process input.  Assume operation is required.
            //
            cancellationToken.ThrowIfCancellationRequested();

            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(ProcessDeviceInputAsync));

            try
            {
                var inputReportLength = footPedalDevice.InputReportLength;
                var inputBuffer = new byte[inputReportLength];

                while (!cancellationToken.IsCancellationRequested)
                {
                    // The stream ends with cancellation or an IOException when the device is
                    // unplugged; StartDeviceAsync swallows both.
                    var bytesRead = await deviceStream.ReadAsync(inputBuffer, 0, inputReportLength, cancellationToken);

                    if (bytesRead == 0)
                    {
                        // A zero-length or short read means the stream is not returning whole
                        // reports, so the loop stops instead of passing a partial report to
                        // ProcessInput.
                        throw new InvalidOperationException("Report is empty");
                    }

                    if (inputReportLength != bytesRead)
                    {
                        throw new InvalidOperationException("Report Length is invalid");
                    }

                    footPedalDevice.ProcessInput(inputBuffer, 0, bytesRead, sink);
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Defines a bridge to end user applications in the current process.
        /// </summary>
        void IDeviceHandlerSink.DeviceConnected(Device device)
        {
            // Listeners are called in order, on the caller's thread; one listener that throws
            // stops the ones after it and passes the exception to the caller.
            sinks.ForEach(i => i.DeviceConnected(device));
        }

        /// <summary>
        /// Defines a bridge to end user applications in the current process.
        /// </summary>
        void IDeviceHandlerSink.DeviceDisconnected(Device device)
        {
            sinks.ForEach(i => i.DeviceDisconnected(device));
        }

        /// <summary>
        /// Defines a bridge to end user applications in the current process.
        /// </summary>
        void IDeviceHandlerSink.PressedButton(Device device, FootPedalButton footPedalButton)
        {
            sinks.ForEach(i => i.PressedButton(device, footPedalButton));
        }

        /// <summary>
        /// Defines a bridge to end user applications in the current process.
        /// </summary>
        void IDeviceHandlerSink.ReleasedButton(Device device, FootPedalButton footPedalButton)
        {
            sinks.ForEach(i => i.ReleasedButton(device, footPedalButton));
        }

        /// <summary>
        /// Defines a bridge to end user applications in the current process.
        /// </summary>
        void IDeviceHandlerSink.DeviceConfigurationChanged(Device device)
        {
            sinks.ForEach(i => i.DeviceConfigurationChanged(device));
        }

        /// <summary>
        /// Defines a bridge to end user applications in the current process.
        /// </summary>
        void IDeviceHandlerSink.DeviceError(Device device, Exception exc)
        {
            sinks.ForEach(i => i.DeviceError(device, exc));
        }

        /// <summary>
        /// Defines a bridge to end user applications in the current process.
        /// </summary>
        void IDeviceHandlerSink.DeviceEnumerationError(Exception exc)
        {
            sinks.ForEach(i => i.DeviceEnumerationError(exc));
        }
    }
}
