/*
 * Holds a window's position, size and maximized state for binding, and raises PropertyChanged only
 * when a setter receives a value different from the stored one. The four doubles are nullable and
 * start null, so a consumer can tell a placement that was never set from a zero coordinate.
 * IsMaximized is a non-nullable bool and starts false.
 */
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// The QA feedback window's placement. IsMaximized is a plain flag here: the factory shows an
    /// unset one as false.
    /// </summary>
    public class QAFeedbackSettingsViewModel : INotifyPropertyChanged
    {
        private double? _Left;
        private double? _Top;
        private double? _Height;
        private double? _Width;
        private bool _IsMaximized;

        public double? Left
        {
            get { return _Left; }
            set
            {
                // With doubles, NaN never equals itself, so assigning NaN to a field already
                // holding NaN still raises the event. By contrast, 0.0 and -0.0 compare equal and
                // raise nothing.
                if (_Left != value)
                {
                    _Left = value;
                    OnPropertyChanged(nameof(Left));
                }
            }
        }

        public double? Top
        {
            get { return _Top; }
            set
            {
                if (_Top != value)
                {
                    _Top = value;
                    OnPropertyChanged(nameof(Top));
                }
            }
        }

        public double? Height
        {
            get { return _Height; }
            set
            {
                if (_Height != value)
                {
                    _Height = value;
                    OnPropertyChanged(nameof(Height));
                }
            }
        }

        public double? Width
        {
            get { return _Width; }
            set
            {
                if (_Width != value)
                {
                    _Width = value;
                    OnPropertyChanged(nameof(Width));
                }
            }
        }

        public bool IsMaximized
        {
            get { return _IsMaximized; }
            set
            {
                if (_IsMaximized != value)
                {
                    _IsMaximized = value;
                    OnPropertyChanged(nameof(IsMaximized));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Private, so only this class's setters can raise the event.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // null check and the call cannot leave a null to invoke.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
