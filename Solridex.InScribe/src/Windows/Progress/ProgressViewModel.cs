using System.ComponentModel;

namespace Solridex.InScribe.Windows.Progress
{
    /// <summary>
    /// A long task's progress dialog: the caption and message to show, whether the user may cancel,
    /// and whether the user asked to. The task's owner sets IsDone when the task ends; a cancel
    /// request sets it too, so the dialog closes either way and the owner reads IsCancelRequested.
    /// </summary>
    public class ProgressViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private string _Caption;
        private string _Message;
        private bool _CanCancel;
        private bool _IsCancelRequested;
        private bool _IsDone;

        public string Caption
        {
            get { return _Caption; }
            set
            {
                if (_Caption != value)
                {
                    _Caption = value;
                    OnPropertyChanged(nameof(Caption));
                }
            }
        }

        public string Message
        {
            get { return _Message; }
            set
            {
                if (_Message != value)
                {
                    _Message = value;
                    OnPropertyChanged(nameof(Message));
                }
            }
        }

        public bool CanCancel
        {
            get { return _CanCancel; }
            set
            {
                if (_CanCancel != value)
                {
                    _CanCancel = value;
                    OnPropertyChanged(nameof(CanCancel));
                }
            }
        }

        public bool IsCancelRequested
        {
            get { return _IsCancelRequested; }
            set
            {
                if (_IsCancelRequested != value)
                {
                    _IsCancelRequested = value;
                    OnPropertyChanged(nameof(IsCancelRequested));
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

        /// <summary>
        /// The user's cancel: only a task that can be cancelled and has not ended takes it. The
        /// request is recorded before IsDone, so whoever wakes on IsDone sees it.
        /// </summary>
        public void RequestCancel()
        {
            if (!this.CanCancel || this.IsDone)
            {
                return;
            }

            this.IsCancelRequested = true;
            this.IsDone = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
