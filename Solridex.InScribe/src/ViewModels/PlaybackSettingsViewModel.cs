/*
 * Holds a set of nullable playback preferences so a view can bind to them, covering skip
 * intervals, rate and volume, the player to use and how a voice cursor follows playback. Each
 * property keeps its value in a private field. Only when an assignment differs from the stored
 * value does it store the value and raise PropertyChanged with the property's name. The properties
 * are independent: no setter reads or changes another, none validates its input, and nothing here
 * starts or controls playback.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace Solridex.InScribe.ViewModels
{
    public class PlaybackSettingsViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copies the event to a local first, so a handler removed on another thread between the
        /// null check and the call cannot cause a null invocation.
        /// </summary>
        void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Every field starts as null, which stays distinguishable from false, 0 or any colour. A
        /// caller can therefore tell a setting that was never loaded from one set to its zero
        /// value.
        /// </summary>
        private bool? _ContinuePlaybackAfterRewindOrForward;
        private bool? _SeparatePlayAndPause;
        private bool? _RememberVolumeAndRateByAuthor;
        private int? _RewindIntervalInSeconds;
        private int? _FastForwardIntervalInSeconds;
        private int? _PauseIntervalInSeconds;
        private decimal? _Rate;
        private decimal? _Volume;
        private AudioPlayerTypes? _AudioPlayerType;
        private string _AudioPlayerPath;
        private WavePlayerTypes? _WavePlayerType;
        private bool? _AttachVoiceCursorOnPlay;
        private bool? _AttachVoiceCursorOnRewindAndFastForward;
        private bool? _AttachVoiceCursorOnJumpToIndex;
        private Color? _VoiceCursorColor;
        
        public bool? ContinuePlaybackAfterRewindOrForward
        {
            get { return _ContinuePlaybackAfterRewindOrForward; }
            set
            {
                // Lifted comparison: going from null to false counts as a change and raises the
                // event, while assigning the stored value again raises nothing.
                if (_ContinuePlaybackAfterRewindOrForward != value)
                {
                    _ContinuePlaybackAfterRewindOrForward = value;
                    OnPropertyChanged("ContinuePlaybackAfterRewindOrForward");
                }
            }
        }

        public bool? SeparatePlayAndPause
        {
            get { return _SeparatePlayAndPause; }
            set
            {
                if (_SeparatePlayAndPause != value)
                {
                    _SeparatePlayAndPause = value;
                    OnPropertyChanged("SeparatePlayAndPause");
                }
            }
        }
        public bool? RememberVolumeAndRateByAuthor
        {
            get { return _RememberVolumeAndRateByAuthor; }
            set
            {
                if (_RememberVolumeAndRateByAuthor != value)
                {
                    _RememberVolumeAndRateByAuthor = value;
                    OnPropertyChanged("RememberVolumeAndRateByAuthor");
                }
            }
        }

        public int? RewindIntervalInSeconds
        {
            get { return _RewindIntervalInSeconds; }
            set
            {
                // Any int is accepted, including zero and negatives; nothing here clamps the
                // interval.
                if(_RewindIntervalInSeconds != value)
                {
                    _RewindIntervalInSeconds = value;
                    OnPropertyChanged("RewindIntervalInSeconds");
                }
            }
        }

        public int? FastForwardIntervalInSeconds
        {
            get { return _FastForwardIntervalInSeconds; }
            set
            {
                if(_FastForwardIntervalInSeconds != value)
                {
                    _FastForwardIntervalInSeconds = value;
                    OnPropertyChanged("FastForwardIntervalInSeconds");
                }
            }
        }

        public int? PauseIntervalInSeconds
        {
            get { return _PauseIntervalInSeconds; }
            set
            {
                if(_PauseIntervalInSeconds != value)
                {
                    _PauseIntervalInSeconds = value;
                    OnPropertyChanged("PauseIntervalInSeconds");
                }
            }
        }

        public decimal? Rate
        {
            get { return _Rate; }
            set
            {
                // Decimal equality compares numeric value, so 1.0 and 1.00 are equal and assigning
                // one over the other raises no event.
                if(_Rate != value)
                {
                    _Rate = value;
                    OnPropertyChanged("Rate");
                }
            }
        }

        public decimal? Volume
        {
            get { return _Volume; }
            set
            {
                if(_Volume != value)
                {
                    _Volume = value;
                    OnPropertyChanged("Volume");
                }
            }
        }
        
        public AudioPlayerTypes? AudioPlayerType
        {
            get { return _AudioPlayerType; }
            set
            {
                // Null is a state distinct from every value of the type, so clearing the setting
                // raises a change.
                if(_AudioPlayerType != value)
                {
                    _AudioPlayerType = value;
                    OnPropertyChanged("AudioPlayerType");
                }
            }
        }

        public string AudioPlayerPath
        {
            get { return _AudioPlayerPath; }
            set
            {
                // String comparison is by content, so assigning an equal path raises nothing. Null
                // and an empty string differ, so switching between them raises a change.
                if(_AudioPlayerPath != value)
                {
                    _AudioPlayerPath = value;
                    OnPropertyChanged("AudioPlayerPath");
                }
            }
        }

        public WavePlayerTypes? WavePlayerType
        {
            get { return _WavePlayerType; }
            set
            {
                if(_WavePlayerType != value)
                {
                    _WavePlayerType = value;
                    OnPropertyChanged("WavePlayerType");
                }
            }
        }

        /// <summary>
        /// Each of the three voice cursor flags is stored on its own; setting one does not affect
        /// the others.
        /// </summary>
        public bool? AttachVoiceCursorOnPlay
        {
            get { return _AttachVoiceCursorOnPlay; }
            set
            {
                if (_AttachVoiceCursorOnPlay != value)
                {
                    _AttachVoiceCursorOnPlay = value;
                    OnPropertyChanged("AttachVoiceCursorOnPlay");
                }
            }
        }

        public bool? AttachVoiceCursorOnRewindAndFastForward
        {
            get { return _AttachVoiceCursorOnRewindAndFastForward; }
            set
            {
                if (_AttachVoiceCursorOnRewindAndFastForward != value)
                {
                    _AttachVoiceCursorOnRewindAndFastForward = value;
                    OnPropertyChanged("AttachVoiceCursorOnRewindAndFastForward");
                }
            }
        }

        public bool? AttachVoiceCursorOnJumpToIndex
        {
            get { return _AttachVoiceCursorOnJumpToIndex; }
            set
            {
                if (_AttachVoiceCursorOnJumpToIndex != value)
                {
                    _AttachVoiceCursorOnJumpToIndex = value;
                    OnPropertyChanged("AttachVoiceCursorOnJumpToIndex");
                }
            }
        }

        public Color? VoiceCursorColor
        {
            get { return _VoiceCursorColor; }
            set
            {
                // Nullable Color comparison is by value, so assigning an equal colour raises
                // nothing, while null and any colour differ.
                if (_VoiceCursorColor != value)
                {
                    _VoiceCursorColor = value;
                    // Raised after the field is assigned, so a handler reading VoiceCursorColor
                    // sees the new colour.
                    OnPropertyChanged("VoiceCursorColor");
                }
            }
        }
    }
}
