/*
 * Hosts a foot pedal setup session in a WPF window and turns callbacks from the pedal subsystem
 * and the device configuration process into changes on a bound FootPedalConfigurationViewModel.
 * The view model must be assigned before any callback or button click arrives, because every
 * handler dereferences it; a null one throws, is traced, and leads to the failure or close path.
 * Per-button start and completion callbacks move that button's flags from configuring to
 * configured. Cancel, disconnect of the pedal being configured, failure and closing the window
 * before the session ends all clear Result and set IsDone. The Close button sets only IsDone,
 * keeping whatever Result completion stored. Each handler traces Start and Stop events and catches
 * its own exceptions, so a callback never throws back to its caller.
 */
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.FootPedals;
using Solridex.InScribe.ViewModels;
using System;
using System.Diagnostics;
using System.Windows;

namespace Solridex.InScribe.Windows.FootPedals
{
    public partial class FootPedalConfigurationWindow : Window, IFootPedalSubsystemSink, IDeviceConfigurationSink
    {
        /// <summary>
        /// Named after the runtime type's full name, so trace output can be turned on for this
        /// window through configuration listeners.
        /// </summary>
        private TraceSource traceSource = null;

        public FootPedalConfigurationWindow()
        {
            this.traceSource = new TraceSource(this.GetType().FullName);
            this.InitializeComponent();
        }

        /// <summary>
        /// Registered as a dependency property so XAML bindings can reach the view model through
        /// the window; it defaults to null until assigned.
        /// </summary>
        public static readonly DependencyProperty FootPedalConfigurationViewModelProperty
            = DependencyProperty.Register("FootPedalConfigurationViewModel", typeof(FootPedalConfigurationViewModel), typeof(FootPedalConfigurationWindow), new PropertyMetadata(null));

        public FootPedalConfigurationViewModel FootPedalConfigurationViewModel
        {
            get { return (FootPedalConfigurationViewModel)GetValue(FootPedalConfigurationViewModelProperty); }
            set { SetValue(FootPedalConfigurationViewModelProperty, value); }
        }

        /// <summary>
        /// Closing the window by any means counts as a cancel unless the session already ended, so
        /// the IsDone check keeps a completed Result from being wiped. Calling base.OnClosed first
        /// lets the normal Closed event run even if the code below throws.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
            try
            {
                if (!this.FootPedalConfigurationViewModel.IsDone)
                {
                    this.FootPedalConfigurationViewModel.Result = null;
                    this.FootPedalConfigurationViewModel.IsDone = true;
                }
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", ex);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #region UI EventHandlers
        /// <summary>
        /// Clears Result before setting IsDone so the cancel is visible as a null Result to
        /// whatever reacts to IsDone. If that throws, the window is closed instead, and OnClosed
        /// then ends the session if it is still open.
        /// </summary>
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");
            try
            {
                this.FootPedalConfigurationViewModel.Result = null;
                this.FootPedalConfigurationViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", ex);
                this.Close();
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Ends the session without touching Result, so a configuration stored by completion is
        /// handed back, and Result stays null if completion never happened.
        /// </summary>
        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click_1");
            try
            {
                this.FootPedalConfigurationViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click_1: {0}", ex);
                this.Close();
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        #endregion

        #region IFootPedalSubsystemSink Members

        public void DeviceConnected(Device device)
        {
        }

        /// <summary>
        /// Reacts only when the pedal being configured goes away, matched by Id. Other devices
        /// disconnecting leave the session running.
        /// </summary>
        public void DeviceDisconnected(Device device)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "DeviceDisconnected");
            try
            {
                if (device.Id == this.FootPedalConfigurationViewModel.FootPedal.Id)
                {
                    this.FootPedalConfigurationViewModel.Result = null;
                    this.FootPedalConfigurationViewModel.IsDone = true;
                }
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DeviceDisconnected: {0}", ex);
                this.Close();
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void PressedButton(Device device, FootPedalButton button)
        {
        }

        public void ReleasedButton(Device device, FootPedalButton button)
        {
        }

        #endregion


        public void DeviceConfigurationChanged(Device device)
        {
        }

        public void DeviceEnumerationError(Exception exc)
        {
        }

        public void DeviceError(Device device, Exception exc)
        {
        }

        #region IDeviceConfigurationSink Members

        void IDeviceConfigurationSink.OnDeviceConfigurationStarted(Device device)
        {
        }

        /// <summary>
        /// Marks which button is now waiting for a pedal press; button values other than Play,
        /// Rewind and FastForward fall through the switch unchanged. An exception is routed to the
        /// configuration failure path, which ends the session.
        /// </summary>
        void IDeviceConfigurationSink.OnConfigureButtonStarted(Device device, FootPedalButton footPedalButton)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnConfigureButtonStarted");
            try
            {
                switch (footPedalButton)
                {
                    case FootPedalButton.Play:
                        this.FootPedalConfigurationViewModel.IsPlayConfiguring = true;
                        break;
                    case FootPedalButton.Rewind:
                        this.FootPedalConfigurationViewModel.IsRewindConfiguring = true;
                        break;
                    case FootPedalButton.FastForward:
                        this.FootPedalConfigurationViewModel.IsFastForwardConfiguring = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnConfigureButtonStarted: {0}", ex);
                this.OnDeviceConfigurationFailed(device, ex);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Clears the button's configuring flag and sets its configured flag together, so the view
        /// moves from waiting to done in one callback.
        /// </summary>
        void IDeviceConfigurationSink.OnConfigureButtonCompleted(Device device, FootPedalButton footPedalButton)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnConfigureButtonCompleted");
            try
            {
                switch (footPedalButton)
                {
                    case FootPedalButton.Play:
                        this.FootPedalConfigurationViewModel.IsPlayConfiguring = false;
                        this.FootPedalConfigurationViewModel.IsPlayConfigured = true;
                        break;
                    case FootPedalButton.Rewind:
                        this.FootPedalConfigurationViewModel.IsRewindConfiguring = false;
                        this.FootPedalConfigurationViewModel.IsRewindConfigured = true;
                        break;
                    case FootPedalButton.FastForward:
                        this.FootPedalConfigurationViewModel.IsFastForwardConfiguring = false;
                        this.FootPedalConfigurationViewModel.IsFastForwardConfigured = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnConfigureButtonCompleted: {0}", ex);
                this.OnDeviceConfigurationFailed(device, ex);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Only tells the user; no view model flag changes here, so the session stays open with the
        /// button's configuring flag as it was.
        /// </summary>
        void IDeviceConfigurationSink.OnConfigureButtonFailed(Device device, FootPedalButton footPedalButton, Exception ex)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnConfigureButtonFailed");
            try
            {
                MessageBox.Show("Button Configuration Failed.", "Button Configuration Failed.", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
            catch (Exception exc)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnConfigureButtonFailed: {0}", exc);
                this.OnDeviceConfigurationFailed(device, exc);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Shows a notice that the pressed pedal is already assigned to another function and leaves
        /// the view model state as it is.
        /// </summary>
        void IDeviceConfigurationSink.OnConfigureButtonUsed(Device device, FootPedalButton footPedalButton)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnConfigureButtonUsed");
            try
            {
                MessageBox.Show("This button was already configured for another function. Please select a different button.", "Button Used", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception exc)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnConfigureButtonUsed: {0}", exc);
                this.OnDeviceConfigurationFailed(device, exc);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The explicit interface member cannot be called by name from inside the class, so it
        /// forwards to the private method of the same name. The catch blocks in this region use
        /// that private method too.
        /// </summary>
        void IDeviceConfigurationSink.OnDeviceConfigurationFailed(Device device, Exception ex)
        {
            this.OnDeviceConfigurationFailed(device, ex);
        }

        /// <summary>
        /// Records completion and stores the device's configuration as Result but does not set
        /// IsDone. The session stays open until Close or the window closing ends it, and OnClosed
        /// keeps this Result because IsDone is still false there.
        /// </summary>
        void IDeviceConfigurationSink.OnDeviceConfigurationCompleted(Device device)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnDeviceConfigurationCompleted");
            try
            {
                this.FootPedalConfigurationViewModel.IsConfigurationComplete = true;
                this.FootPedalConfigurationViewModel.Result = device.Configuration;
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnDeviceConfigurationCompleted: {0}", ex);
                this.OnDeviceConfigurationFailed(device, ex);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Clears Result, then shows a modal message, so IsDone is set only after the user
        /// dismisses the box. If any step throws, the window is closed, and OnClosed sets IsDone
        /// when this path did not reach it.
        /// </summary>
        private void OnDeviceConfigurationFailed(Device device, Exception ex)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnDeviceConfigurationFailed");
            try
            {
                this.FootPedalConfigurationViewModel.Result = null;
                MessageBox.Show("Device configuration failed.", "Configuration Failed", MessageBoxButton.OK, MessageBoxImage.Stop);
                this.FootPedalConfigurationViewModel.IsDone = true;
            }
            catch (Exception ex2)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnDeviceConfigurationFailed: {0}", ex2);
                this.Close();
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion
    }
}
