/*
 * Holds the state of a foot pedal button setup session so a WPF window can bind to it and code
 * waiting on the session can see how it ended. Each bindable property raises PropertyChanged only
 * when its value actually changes. The window in this document sets the per-button Configuring and
 * Configured flags as device callbacks arrive. It fills Result when configuration completes and
 * sets IsDone to end the session. Result is left null when the session is cancelled, the device
 * disconnects or configuration fails.
 */
using Solridex.FootPedals;
using Solridex.InScribe.ViewModels;
using System.ComponentModel;

namespace Solridex.InScribe.Windows.FootPedals
{
    public class FootPedalConfigurationViewModel : INotifyPropertyChanged, ICanBeDone
    {
        bool _IsDone;
        /// <summary>
        /// IsDone is the session's end signal: every ending path in the window sets it to true, and
        /// on cancel, disconnect and failure Result is cleared to null first, so an observer
        /// reacting to IsDone sees the final Result.
        /// </summary>
        public bool IsDone { get { return _IsDone; } set { if (_IsDone != value) { _IsDone = value; OnPropertyChanged("IsDone"); } } }

        bool _IsPlayConfiguring;
        /// <summary>
        /// True while the device is waiting for the user to press the pedal to assign to Play; it
        /// is cleared when that assignment completes.
        /// </summary>
        public bool IsPlayConfiguring { get { return _IsPlayConfiguring; } set { if (_IsPlayConfiguring != value) { _IsPlayConfiguring = value; OnPropertyChanged("IsPlayConfiguring"); } } }

        bool _IsRewindConfiguring;
        public bool IsRewindConfiguring { get { return _IsRewindConfiguring; } set { if (_IsRewindConfiguring != value) { _IsRewindConfiguring = value; OnPropertyChanged("IsRewindConfiguring"); } } }

        bool _IsFastForwardConfiguring;
        public bool IsFastForwardConfiguring { get { return _IsFastForwardConfiguring; } set { if (_IsFastForwardConfiguring != value) { _IsFastForwardConfiguring = value; OnPropertyChanged("IsFastForwardConfiguring"); } } }

        bool _IsPlayConfigured;
        /// <summary>
        /// Set once Play has been assigned and never cleared here, so it shows which buttons are
        /// done even after IsPlayConfiguring drops back to false.
        /// </summary>
        public bool IsPlayConfigured { get { return _IsPlayConfigured; } set { if (_IsPlayConfigured != value) { _IsPlayConfigured = value; OnPropertyChanged("IsPlayConfigured"); } } }

        bool _IsRewindConfigured;
        public bool IsRewindConfigured { get { return _IsRewindConfigured; } set { if (_IsRewindConfigured != value) { _IsRewindConfigured = value; OnPropertyChanged("IsRewindConfigured"); } } }

        bool _IsFastForwardConfigured;
        public bool IsFastForwardConfigured { get { return _IsFastForwardConfigured; } set { if (_IsFastForwardConfigured != value) { _IsFastForwardConfigured = value; OnPropertyChanged("IsFastForwardConfigured"); } } }

        bool _IsConfigurationComplete;
        /// <summary>
        /// Set when the whole device configuration finishes, just before Result receives the
        /// device's configuration.
        /// </summary>
        public bool IsConfigurationComplete { get { return _IsConfigurationComplete; } set { if (_IsConfigurationComplete != value) { _IsConfigurationComplete = value; OnPropertyChanged("IsConfigurationComplete"); } } }

        bool _UseToggleForPlay;
        public bool UseToggleForPlay { get { return _UseToggleForPlay; } set { if (_UseToggleForPlay != value) { _UseToggleForPlay = value; OnPropertyChanged("UseToggleForPlay"); } } }

        DeviceConfiguration _Result;
        /// <summary>
        /// Null means no usable configuration: it is never assigned except on completion, and
        /// cancel, disconnect and failure reset it to null.
        /// </summary>
        public DeviceConfiguration Result { get { return _Result; } set { if (_Result != value) { _Result = value; OnPropertyChanged("Result"); } } }

        string _Title;
        public string Title { get { return _Title; } set { if (_Title != value) { _Title = value; OnPropertyChanged("Title"); } } }

        FootPedalViewModel _FootPedal;
        public FootPedalViewModel FootPedal { get { return _FootPedal; } set { if (_FootPedal != value) { _FootPedal = value; OnPropertyChanged("FootPedal"); } } }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copies the event delegate to a local first, so a handler removed between the null check
        /// and the call cannot cause a NullReferenceException.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler h = PropertyChanged;
            if (h != null) h(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
