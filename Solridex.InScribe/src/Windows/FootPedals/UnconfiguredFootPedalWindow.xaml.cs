/*
 * Window that asks what to do about a foot pedal with no configuration, answering through an
 * UnconfiguredFootPedalViewModel whose Result and IsDone hold the answer. The Configure command
 * sets Result true, while the Ignore command, closing the window unanswered and a disconnect of
 * the same pedal all set it false. Result is always set before IsDone. Of the foot pedal sink
 * callbacks, only DeviceDisconnected acts; the rest are empty. Only the exception path in
 * DeviceDisconnected calls Close, so the window does not close itself after an answer.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using Solridex.FootPedals;
using Solridex.InScribe.Subsystems.FootPedal;

namespace Solridex.InScribe.Windows.FootPedals
{
    /// <summary>
    /// Interaction logic for UnconfiguredFootPedalWindow.xaml
    /// </summary>
    public partial class UnconfiguredFootPedalWindow : Window, IFootPedalSubsystemSink
    {
        public UnconfiguredFootPedalWindow()
        {
            traceSource = new TraceSource(GetType().FullName);

            InitializeComponent();
        }

        public UnconfiguredFootPedalViewModel UnconfiguredFootPedalViewModel { get { return (UnconfiguredFootPedalViewModel)GetValue(UnconfiguredFootPedalViewModelProperty); } set { SetValue(UnconfiguredFootPedalViewModelProperty, value); } }
        #region Fields
        private TraceSource traceSource;
        #endregion

        #region IFootPedalSubsystemSink Implementation

        /// <summary>
        /// Connections, button presses, configuration changes and errors are all ignored by this
        /// window.
        /// </summary>
        public void DeviceConnected(Device device)
        {
        }

        /// <summary>
        /// Ends the prompt only when the disconnected device has the same Id as the pedal being
        /// asked about; other devices leave the dialog open. If anything throws, Close() is called,
        /// and OnClosed then applies its rule for an unanswered dialog.
        /// </summary>
        public void DeviceDisconnected(Device device)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "DeviceDisconnected");
            try {
                if (device.Id == UnconfiguredFootPedalViewModel.FootPedal.Id) {
                    // Result is set before IsDone so a listener reacting to IsDone already sees
                    // the answer.
                    UnconfiguredFootPedalViewModel.Result = false;
                    UnconfiguredFootPedalViewModel.IsDone = true;
                }
            } catch (Exception exc) {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DeviceDisconnected: {0}", exc);
                Close();
            } finally {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void PressedButton(Device device, FootPedalButton button)
        {
        }

        public void ReleasedButton(Device device, FootPedalButton button)
        {
        }

        public void DeviceConfigurationChanged(Device device)
        {
        }

        public void DeviceEnumerationError(Exception exc)
        {
        }

        public void DeviceError(Device device, Exception exc)
        {
        }
        #endregion

        /// <summary>
        /// Closing an unanswered prompt counts as Ignore: Result false, then IsDone. base.OnClosed
        /// runs first, so Closed listeners still see the earlier state.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
            try {
                if (!UnconfiguredFootPedalViewModel.IsDone) {
                    UnconfiguredFootPedalViewModel.Result = false;
                    UnconfiguredFootPedalViewModel.IsDone = true;
                }
            } catch (Exception exc) {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", exc);
            } finally {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Null by default; both commands stay disabled until a view model is assigned.
        /// </summary>
        public static readonly DependencyProperty UnconfiguredFootPedalViewModelProperty = DependencyProperty.Register(
            "UnconfiguredFootPedalViewModel", typeof(UnconfiguredFootPedalViewModel), typeof(UnconfiguredFootPedalWindow), new PropertyMetadata(null));

        #region Command Handlers

        #region Configure
        public static RoutedCommand Configure = new RoutedCommand("Configure", typeof(UnconfiguredFootPedalWindow));

        /// <summary>
        /// Enabled whenever a view model is present; no pedal state is checked.
        /// </summary>
        private void Configure_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try {
                if (UnconfiguredFootPedalViewModel == null) {
                    e.CanExecute = false;
                } else {
                    e.CanExecute = true;
                }
            } catch (Exception exc) {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Configure_CanExecute: {0}", exc);
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Records the Configure answer; a failure is reported in a message box instead of closing
        /// the window.
        /// </summary>
        private void Configure_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Configure_Executed");
            try {
                UnconfiguredFootPedalViewModel.Result = true;
                UnconfiguredFootPedalViewModel.IsDone = true;
            } catch (Exception exc) {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Configure_Executed: {0}", exc);
                MessageBox.Show("Unable to Configure Foot Pedal.", "Configure Failed", MessageBoxButton.OK, MessageBoxImage.Hand);
            } finally {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        #endregion

        #region Ignore
        public static RoutedCommand Ignore = new RoutedCommand("Ignore", typeof(UnconfiguredFootPedalWindow));

        /// <summary>
        /// Same availability rule as Configure.
        /// </summary>
        private void Ignore_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try {
                if (UnconfiguredFootPedalViewModel == null) {
                    e.CanExecute = false;
                } else {
                    e.CanExecute = true;
                }
            } catch (Exception exc) {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Ignore_CanExecute: {0}", exc);
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Records the Ignore answer, the same outcome as an unanswered close or a disconnect of
        /// this pedal.
        /// </summary>
        private void Ignore_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Ignore_executed");
            try {
                UnconfiguredFootPedalViewModel.Result = false;
                UnconfiguredFootPedalViewModel.IsDone = true;
            } catch (Exception exc) {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Ignore_executed: {0}", exc);
                MessageBox.Show("Unable to Ignore Foot Pedal.", "Ignore Failed", MessageBoxButton.OK, MessageBoxImage.Hand);
            } finally {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        #endregion
        #endregion
    }
}
