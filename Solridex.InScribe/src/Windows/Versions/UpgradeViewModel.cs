/*
 * Holds the upgrade prompt's state for data binding. The URL and the command are supplied from
 * outside, so the class opens nothing itself. Every setter notifies only when the new value
 * differs from the stored one.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Versions
{
    /// <summary>
    /// Tells the user a newer version is available or required, or that the check failed. Result
    /// is what to do next; UpgradeCommand opens UpgradeURL.
    /// </summary>
    public class UpgradeViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private Uri _UpgradeURL;
        private ICommand _UpgradeCommand;
        private VersionCheckResult _Result;
        private bool _IsDone;

        public Uri UpgradeURL
        {
            get { return _UpgradeURL; }
            set
            {
                // Uri's != compares values, so an equal address built anew does not notify.
                if (_UpgradeURL != value)
                {
                    _UpgradeURL = value;
                    OnPropertyChanged(nameof(UpgradeURL));
                }
            }
        }

        public ICommand UpgradeCommand
        {
            get { return _UpgradeCommand; }
            set
            {
                if (_UpgradeCommand != value)
                {
                    _UpgradeCommand = value;
                    OnPropertyChanged(nameof(UpgradeCommand));
                }
            }
        }

        public VersionCheckResult Result
        {
            get { return _Result; }
            set
            {
                // Enum values compare by value, and Result holds the enum's default member until
                // something assigns it.
                if (_Result != value)
                {
                    _Result = value;
                    OnPropertyChanged(nameof(Result));
                }
            }
        }

        public bool IsDone
        {
            get { return _IsDone; }
            set
            {
                if (_IsDone != value)
                {
                    _IsDone = value;
                    OnPropertyChanged(nameof(IsDone));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The local copy guards the invoke against a handler removed after the null check.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
