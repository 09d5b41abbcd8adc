/*
 * A WPF dialog lets the user pick a connected foot pedal to configure and keeps its pedal list in
 * step with device events it receives as a foot pedal subsystem sink. Every outcome goes through
 * the bound SelectFootPedalViewModel: Result holds the chosen pedal view model or null, and
 * setting IsDone to true marks the dialog finished. It finishes by Configure, by the cancel
 * button, when the last pedal disconnects, or when the window closes. Each handler wraps its work
 * in Start and Stop trace events and catches exceptions, logging them rather than letting them
 * escape. The view model must be assigned before commands or device events arrive, because most
 * handlers dereference it without a null check.
 */
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.FootPedals;
using Solridex.InScribe.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.FootPedals
{
    public partial class SelectFootPedalWindow : Window, IFootPedalSubsystemSink
    {
        /// <summary>
        /// Replaced in the constructor by a source named after the window's full type name, so
        /// trace listeners can be configured under that name.
        /// </summary>
        private TraceSource traceSource = null;

        /// <summary>
        /// Bound in the window's CommandBindings. The Configure button is enabled through
        /// Configure_CanExecute.
        /// </summary>
        public static RoutedCommand Configure = new RoutedCommand("Configure", typeof(SelectFootPedalWindow));

        public SelectFootPedalWindow()
        {
            // Created before InitializeComponent, so handlers wired up while the XAML loads
            // already find a trace source.
            this.traceSource = new TraceSource(this.GetType().FullName);
            this.InitializeComponent();
        }

        /// <summary>
        /// Defaults to null. The window never creates a view model itself, so a caller must set or
        /// bind one.
        /// </summary>
        public static readonly DependencyProperty SelectFootPedalViewModelProperty
            = DependencyProperty.Register("SelectFootPedalViewModel", typeof(SelectFootPedalViewModel), typeof(SelectFootPedalWindow), new PropertyMetadata(null));

        public SelectFootPedalViewModel SelectFootPedalViewModel
        {
            get { return (SelectFootPedalViewModel)GetValue(SelectFootPedalViewModelProperty); }
            set { SetValue(SelectFootPedalViewModelProperty, value); }
        }

        /// <summary>
        /// Same pattern as the configuration dialog: a title-bar close ends as a cancel unless a
        /// result was already handed back.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            // The base close logic runs before the cancel handling below.
            base.OnClosed(e);

            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
            try
            {
                // When IsDone is already true, the Result chosen earlier is kept. With a null view
                // model, the resulting exception is only logged.
                if (!this.SelectFootPedalViewModel.IsDone)
                {
                    this.SelectFootPedalViewModel.Result = null;
                    this.SelectFootPedalViewModel.IsDone = true;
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
        /// Configure is enabled only when a view model exists and a pedal is selected. Any
        /// exception leaves it disabled.
        /// </summary>
        private void Configure_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (this.SelectFootPedalViewModel == null)
                {
                    e.CanExecute = false;
                }
                else if (this.SelectFootPedalViewModel.SelectedFootPedal == null)
                {
                    e.CanExecute = false;
                }
                else
                {
                    e.CanExecute = true;
                }
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Configure_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// WPF runs this only after Configure_CanExecute allowed it, so on the command path
        /// SelectedFootPedal is not null here.
        /// </summary>
        private void Configure_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Configure_Executed");
            try
            {
                // Result is the selected view model instance itself.
                this.SelectFootPedalViewModel.Result = this.SelectFootPedalViewModel.SelectedFootPedal;
                // IsDone is set after Result, so anything reacting to IsDone already sees the
                // chosen pedal.
                this.SelectFootPedalViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Configure_Executed: {0}", ex);
                // On failure the dialog stays open and shows the reason in the status bar.
                this.SelectFootPedalViewModel.StatusMessage = "Unable to Configure Foot Pedal.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        /// <summary>
        /// Ends the dialog as a cancel. Unlike Configure, a failure here closes the window
        /// directly.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");
            try
            {
                this.SelectFootPedalViewModel.Result = null;
                this.SelectFootPedalViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", ex);
                // Closing runs OnClosed, which again tries to mark the dialog done with a null
                // Result if it is not done yet.
                this.Close();
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        #endregion

        #region IFootPedalSubsystemSink Members

        /// <summary>
        /// Adds a view model for a newly connected pedal. For example, two connect events for Id 5
        /// leave one entry, because the second finds the first by Id.
        /// </summary>
        public void DeviceConnected(Device device)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "DeviceConnected");
            try
            {
                // The collection is changed in place, so anything bound to FootPedals is notified
                // through ObservableCollection.
                ObservableCollection<FootPedalViewModel> footPedals = this.SelectFootPedalViewModel.FootPedals;

                // Pedals are matched by Id, so a repeated connect for the same device does not add
                // a second entry.
                var footPedal = footPedals.Where(i => i.Id == device.Id).FirstOrDefault();
                if (footPedal == null)
                {
                    // The factory builds the entry from the device.
                    var vm = ViewModelFactory.CreateFootPedalViewModel(device);
                    footPedals.Add(vm);
                }
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DeviceConnected: {0}", ex);
                this.SelectFootPedalViewModel.StatusMessage = "Unable to connect device.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Removes the disconnected pedal's entry and ends the dialog once the list is empty.
        /// </summary>
        public void DeviceDisconnected(Device device)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "DeviceDisconnected");
            try
            {
                // Same shared collection as DeviceConnected, so connect and disconnect events add
                // to and remove from one list.
                ObservableCollection<FootPedalViewModel> footPedals = this.SelectFootPedalViewModel.FootPedals;

                // An unknown Id is ignored, but the emptiness check below still runs.
                var vm = footPedals.Where(i => i.Id == device.Id).FirstOrDefault();
                if (vm != null)
                {
                    footPedals.Remove(vm);
                }

                // Once no pedals remain, the dialog ends as a cancel. This also happens when the
                // list was already empty before the event.
                if (footPedals.Count < 1)
                {
                    // For example, with two pedals listed, one disconnect leaves one and the
                    // dialog stays open. The second disconnect leaves zero, so Result becomes null
                    // and IsDone true.
                    SelectFootPedalViewModel.Result = null;
                    SelectFootPedalViewModel.IsDone = true;
                }
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DeviceDisconnected: {0}", ex);
                this.SelectFootPedalViewModel.StatusMessage = "Unable to disconnect device.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Pedal presses and releases have no effect here. Selection happens only through the
        /// window's controls.
        /// </summary>
        public void PressedButton(Device device, FootPedalButton button)
        {
        }

        public void ReleasedButton(Device device, FootPedalButton button)
        {
        }

        #endregion

        /// <summary>
        /// Refreshes the listed entry for a device whose configuration changed, so its configured
        /// state tracks the device.
        /// </summary>
        public void DeviceConfigurationChanged(Device device)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "DeviceConfigurationChanged");
            try
            {
                // Events for pedals not in the list are ignored. IsConfigured is updated before
                // Device, so its listeners still see the old Device.
                var vm = this.SelectFootPedalViewModel.FootPedals.Where(i => i.Id == device.Id).FirstOrDefault();
                if (vm != null)
                {
                    // The configured flag comes from the device's own validity check, not from the
                    // view model's previous value.
                    vm.IsConfigured = device.IsConfigurationValid();
                    vm.Device = device;
                }
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DeviceConfigurationChanged: {0}", ex);
                this.SelectFootPedalViewModel.StatusMessage = "Unable to update configuration.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Enumeration and device errors are accepted without tracing or a status message, so they
        /// leave the dialog unchanged.
        /// </summary>
        public void DeviceEnumerationError(Exception exc)
        {
        }

        public void DeviceError(Device device, Exception exc)
        {
        }
    }
}
