/*
 * Stores the prior transcriptions window's three search filters, two view flags and its placement.
 * Each is a nullable value that raises PropertyChanged by name when a setter stores a different
 * value. The three By flags are independent: all, some or none may be true at once, and nothing
 * here makes them exclusive. Nothing ties ViewWithTemplate to ViewInNewWindow either, and
 * placement values are stored without bounds checks.
 */
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// The prior transcriptions window's search choices, view choices and placement.
    /// </summary>
    public class PriorTranscriptionsSettingsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Null means the choice was never stored, which differs from an explicit false.
        /// </summary>
        private bool? _ByPatient;
        private bool? _ByAuthor;
        private bool? _ByDocumentType;
        private bool? _ViewWithTemplate;
        private bool? _ViewInNewWindow;
        private double? _Left;
        private double? _Top;
        private double? _Height;
        private double? _Width;
        private bool? _IsMaximized;

        public bool? ByPatient
        {
            get { return _ByPatient; }
            set
            {
                // Lifted comparison: null to false raises the event, false to false does not.
                if (_ByPatient != value)
                {
                    _ByPatient = value;
                    OnPropertyChanged(nameof(ByPatient));
                }
            }
        }

        public bool? ByAuthor
        {
            get { return _ByAuthor; }
            set
            {
                if (_ByAuthor != value)
                {
                    _ByAuthor = value;
                    OnPropertyChanged(nameof(ByAuthor));
                }
            }
        }

        public bool? ByDocumentType
        {
            get { return _ByDocumentType; }
            set
            {
                if (_ByDocumentType != value)
                {
                    _ByDocumentType = value;
                    OnPropertyChanged(nameof(ByDocumentType));
                }
            }
        }

        public bool? ViewWithTemplate
        {
            get { return _ViewWithTemplate; }
            set
            {
                if (_ViewWithTemplate != value)
                {
                    _ViewWithTemplate = value;
                    OnPropertyChanged(nameof(ViewWithTemplate));
                }
            }
        }

        public bool? ViewInNewWindow
        {
            get { return _ViewInNewWindow; }
            set
            {
                // Setting this flag does not touch the placement fields below, which keep their
                // values whichever window choice is made.
                if (_ViewInNewWindow != value)
                {
                    _ViewInNewWindow = value;
                    OnPropertyChanged(nameof(ViewInNewWindow));
                }
            }
        }

        public double? Left
        {
            get { return _Left; }
            set
            {
                // In a double? comparison, null to 0 is a change. NaN is unequal to itself, so
                // setting NaN again raises the event every time.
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

        public bool? IsMaximized
        {
            get { return _IsMaximized; }
            set
            {
                // The maximized state is separate from the four numbers, so the stored bounds
                // survive toggling it.
                if (_IsMaximized != value)
                {
                    _IsMaximized = value;
                    OnPropertyChanged(nameof(IsMaximized));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The local snapshot means a handler removed on another thread between the check and
            // the call cannot leave a null to invoke.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
