using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solridex.FootPedals;
using Solridex.InScribe.Subsystems.FootPedal;

namespace Solridex.InScribe.Windows.Options
{
    /// <summary>
    /// The options dialog over an OptionsViewModel: the user's settings on its pages, and the
    /// option actions as the view model's commands, which the opener fills. While it is open it
    /// listens to the foot pedal subsystem, so the pedal list follows the pedals plugged in and
    /// out.
    /// </summary>
    public partial class OptionsWindow : Window, IFootPedalSubsystemSink
    {
        #region Fields

        /// <summary>
        /// Named after the runtime type's full name, so trace settings are keyed to this window
        /// class.
        /// </summary>
        private readonly TraceSource traceSource;

        #endregion

        #region Properties

        public static readonly DependencyProperty OptionsViewModelProperty =
            DependencyProperty.Register("OptionsViewModel", typeof(OptionsViewModel), typeof(OptionsWindow));

        /// <summary>
        /// OK keeps the edited options (ShouldUpdateOptions); Cancel and any other close drop
        /// them.
        /// </summary>
        public static RoutedCommand SaveOptions = new RoutedCommand("Save Options", typeof(OptionsWindow));

        public OptionsViewModel OptionsViewModel
        {
            get { return (OptionsViewModel)GetValue(OptionsViewModelProperty); }
            set { SetValue(OptionsViewModelProperty, value); }
        }

        #endregion

        #region Constructors

        public OptionsWindow()
        {
            this.traceSource = new TraceSource(GetType().FullName);
            InitializeComponent();
        }

        #endregion

        #region Methods

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");

            try
            {
                // A close that did not pass through OK or Cancel counts as cancel.
                if (!OptionsViewModel.IsDone)
                {
                    OptionsViewModel.ShouldUpdateOptions = false;
                    OptionsViewModel.IsDone = true;
                }
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", exception);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Window_Loaded");

            try
            {
                // A PasswordBox can't be bound, so the stored password is put in by hand.
                this.benchmarkPassword.Password = OptionsViewModel.User.BenchmarkPassword ?? string.Empty;
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Window_Loaded: {0}", exception);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void BenchmarkPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                OptionsViewModel.User.BenchmarkPassword = this.benchmarkPassword.Password;
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in BenchmarkPassword_PasswordChanged: {0}", exception);
            }
        }

        /// <summary>
        /// The opener's AudioPlayerTypeChangedCommand follows each new choice (it clears the path
        /// of an external player once InScribe's own is chosen).
        /// </summary>
        private void AudioPlayerType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "AudioPlayerType_SelectionChanged");

            try
            {
                var command = OptionsViewModel.AudioPlayerTypeChangedCommand;
                if (command != null && command.CanExecute(OptionsViewModel.AudioPlayerType))
                {
                    command.Execute(OptionsViewModel.AudioPlayerType);
                }
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in AudioPlayerType_SelectionChanged: {0}", exception);
                OptionsViewModel.StatusMessage = "Unable to update Audio Player Type.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");

            try
            {
                OptionsViewModel.ShouldUpdateOptions = false;
                OptionsViewModel.IsDone = true;
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", exception);
                Close();
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region Commands

        private void SaveOptions_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = OptionsViewModel != null;
        }

        private void SaveOptions_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SaveOptions_Executed");

            try
            {
                // Set before IsDone, so the opener reads it once the dialog is done.
                OptionsViewModel.ShouldUpdateOptions = true;
                OptionsViewModel.IsDone = true;
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SaveOptions_Executed: {0}", exception);
                OptionsViewModel.StatusMessage = "Unable to Save Options.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion

        #region IFootPedalSubsystemSink

        // The subsystem calls on the thread that found or read the pedal; the list is bound to this
        // window, so each change is made on the window's dispatcher.

        void IFootPedalSubsystemSink.DeviceConnected(Device device)
        {
            Dispatcher.InvokeAsync(() => FollowFootPedal("DeviceConnected", () =>
            {
                OptionsViewModel.FootPedals.Add(device.CreateFootPedalViewModel());
            }));
        }

        void IFootPedalSubsystemSink.DeviceDisconnected(Device device)
        {
            Dispatcher.InvokeAsync(() => FollowFootPedal("DeviceDisconnected", () =>
            {
                var footPedal = OptionsViewModel.FootPedals.FirstOrDefault(i => i.Device == device);
                if (footPedal != null)
                {
                    OptionsViewModel.FootPedals.Remove(footPedal);
                    if (OptionsViewModel.SelectedFootPedal == footPedal)
                    {
                        OptionsViewModel.SelectedFootPedal = null;
                    }
                }
            }));
        }

        void IFootPedalSubsystemSink.DeviceConfigurationChanged(Device device)
        {
            Dispatcher.InvokeAsync(() => FollowFootPedal("DeviceConfigurationChanged", () =>
            {
                var footPedal = OptionsViewModel.FootPedals.FirstOrDefault(i => i.Device == device);
                if (footPedal != null)
                {
                    footPedal.IsConfigured = device.IsConfigurationValid();
                }
            }));
        }

        /// <summary>
        /// The presses play the dictation in the main window; this window has nothing to do with
        /// them.
        /// </summary>
        void IFootPedalSubsystemSink.PressedButton(Device device, FootPedalButton button)
        {
        }

        void IFootPedalSubsystemSink.ReleasedButton(Device device, FootPedalButton button)
        {
        }

        void IFootPedalSubsystemSink.DeviceEnumerationError(Exception exc)
        {
            this.traceSource.TraceEvent(TraceEventType.Error, 0, "DeviceEnumerationError: {0}", exc);
        }

        void IFootPedalSubsystemSink.DeviceError(Device device, Exception exc)
        {
            this.traceSource.TraceEvent(TraceEventType.Error, 0, "DeviceError: {0}", exc);
        }

        private void FollowFootPedal(string name, Action action)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, name);

            try
            {
                action();
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", name, exception);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion
    }
}
