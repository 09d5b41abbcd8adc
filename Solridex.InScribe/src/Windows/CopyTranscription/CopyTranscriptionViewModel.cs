/*
 * Holds the state passed between the copy-transcription dialog and its caller: the chosen action,
 * a tag flag, the copy type and an IsDone signal. Each setter stores the value and raises
 * PropertyChanged with the property's name only when the value actually differs, so listeners get
 * one notification per real change and none for repeated assignments.
 */
using System.ComponentModel;

namespace Solridex.InScribe.Windows.CopyTranscription
{
    public class CopyTranscriptionViewModel : INotifyPropertyChanged, ICanBeDone
    {
        #region Private-Data
        private bool _IsDone;
        /// <summary>
        /// Null stands for no copy action; the dialog writes null on cancel and when it is closed
        /// without a choice.
        /// </summary>
        private CopyTranscriptionAction? _Result;
        private bool? _HasTags;
        private CopyTranscriptionType _CopyTranscriptionType;
        #endregion
        #region Public-Properties
        /// <summary>
        /// Indicate to owning window that viewmodel is done with what it wants to do and the window can close.
        /// </summary>
        public bool IsDone
        {
            get
            {
                return _IsDone;
            }
            set
            {
                if (_IsDone != value)
                {
                    _IsDone = value;
                    OnPropertyChanged("IsDone");
                }
            }
        }

        public CopyTranscriptionAction? Result
        {
            get { return _Result; }
            set
            {
                // Lifted nullable comparison: going from null to CopyWithTags raises "Result",
                // while assigning CopyWithTags a second time raises nothing.
                if (_Result != value)
                {
                    _Result = value;
                    OnPropertyChanged("Result");
                }
            }
        }

        public bool? HasTags
        {
            get { return _HasTags; }
            set
            {
                if (_HasTags != value)
                {
                    _HasTags = value;
                    OnPropertyChanged("HasTags");
                }
            }
        }

        public CopyTranscriptionType CopyTranscriptionType
        {
            get
            {
                return _CopyTranscriptionType;
            }
            set
            {
                if (_CopyTranscriptionType != value)
                {
                    _CopyTranscriptionType = value;
                    OnPropertyChanged("CopyTranscriptionType");
                }
            }
        }
        #endregion
        #region INotifyPropertyChanged-Memebers
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local before the null check, so a listener removed between
        /// the check and the call cannot leave a null delegate to invoke.
        /// </summary>
        void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
