using Solridex.FootPedals.Platform;
using System;
using System.Threading;

namespace Solridex.FootPedals
{
    /// <summary>
    /// Base class for all Solridex Foot Pedal devices
    /// </summary>
    public abstract class Device
    {
        /// <summary>
        /// Gets a unique identifier
        /// </summary>
        public String Id { get; protected set; }

        /// <summary>
        /// Gets the file path for the device
        /// </summary>
        protected internal String HIDDevicePath { get; protected set; }

        /// <summary>
        /// Gets the name of the device
        /// </summary>
        public String Name { get; protected set; }

        /// <summary>
        /// Gets the report length for the Input Report. (Minimum Value of 1)
        /// </summary>
        public int InputReportLength { get; protected set; }

        /// <summary>
        /// The device configuration.
        /// </summary>
        public DeviceConfiguration Configuration { get; internal set; }

        /// <summary>
        /// Defines a cancellation token to cancel any all operations to the device
        /// </summary>
        internal CancellationTokenSource DeviceCancellationTokenSource { get; set; }

        /// <summary>
        /// Defines a cancellation token to cancel device configuration only.
        /// </summary>
        internal CancellationTokenSource DeviceConfigurationCancellationTokenSource { get; set; }

        /// <summary>
        /// Called once by DeviceFactory right after construction and before the device is stored or
        /// reported, so subclasses must set Id, Name, HIDDevicePath and InputReportLength here.
        /// </summary>
        internal abstract void Initialize(HIDDevice device);

        /// <summary>
        /// Processes the device input and determines which foot pedal button is going down or being released.
        /// </summary>
        /// <param name="data">The pedal input data to process</param>
        /// <param name="sink">The destination for up and down button press events</param>
        internal abstract void ProcessInput(Byte[] data, int index, int count, IDeviceHandlerSink sink);

        /// <summary>
        /// Determines the position of a foot pedal button by comparing bytes that makeup the up and down state.
        /// </summary>
        /// <param name="downData">The down state of the foot pedal</param>
        /// <param name="upData">The up/released state of the foot pedal</param>
        /// <returns>The position of the foot pedal button.  If the position could not be determined then null.</returns>
        internal abstract DeviceConfigurationItem ConfigureFootPedalButton(Byte[] downData, int downIndex, int downBytesRead, Byte[] upData, int upIndex, int upBytesRead);

        /// <summary>
        /// Determines if the device is configured.  Devices must be configured ino order to send up and down button events.
        /// </summary>
        /// <returns>true if configured, false if not</returns>
        public bool IsConfigurationValid()
        {
            // A null Configuration counts as unconfigured, so a device without one never starts
            // its input loop unless a configuration sink is supplied.
            if (Configuration != null && Configuration.IsValid())
                return true;

            // An unconfigured device is still opened and read, but only to clear input and to
            // learn the buttons, never to report presses.
            return false;
        }
    }
}
