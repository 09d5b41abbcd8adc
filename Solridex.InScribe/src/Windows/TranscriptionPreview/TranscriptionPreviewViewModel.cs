/*
 * Holds the preview window's state for data binding: the kind of preview, how to show it, what to
 * show and the progress of loading. The class only stores values and loads nothing. Each setter
 * raises PropertyChanged for its own property alone when the value differs, so code that reacts to
 * a new Address or Content must listen for those property names. No setter touches another
 * property, so the code that assigns Address, Content and ViewWithTemplate must keep them
 * consistent.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.TranscriptionPreview
{
    /// <summary>
    /// A transcription shown in the preview window: with its template from Address, or as
    /// Content without it (ViewWithTemplate). The window reloads when either changes.
    /// </summary>
    public class TranscriptionPreviewViewModel : INotifyPropertyChanged, ICanBeDone
    {
        /// <summary>
        /// Starts at the enum's default value until something assigns it.
        /// </summary>
        private TranscriptionPreviewType _PreviewType;
        private bool _ViewWithTemplate;
        private bool _ViewInNewWindow;
        private bool _CanPrint;
        private Uri _Address;
        private string _Content;
        /// <summary>
        /// IsLoading and StatusMessage only carry values; nothing here sets them around a load.
        /// </summary>
        private bool _IsLoading;
        private ICommand _RefreshPreviewCommand;
        private string _StatusMessage;
        private bool _IsDone;

        public TranscriptionPreviewType PreviewType
        {
            get { return _PreviewType; }
            set
            {
                if (_PreviewType != value)
                {
                    _PreviewType = value;
                    OnPropertyChanged(nameof(PreviewType));
                }
            }
        }

        public bool ViewWithTemplate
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

        public bool ViewInNewWindow
        {
            get { return _ViewInNewWindow; }
            set
            {
                if (_ViewInNewWindow != value)
                {
                    _ViewInNewWindow = value;
                    OnPropertyChanged(nameof(ViewInNewWindow));
                }
            }
        }

        public bool CanPrint
        {
            get { return _CanPrint; }
            set
            {
                if (_CanPrint != value)
                {
                    _CanPrint = value;
                    OnPropertyChanged(nameof(CanPrint));
                }
            }
        }

        public Uri Address
        {
            get { return _Address; }
            set
            {
                // Uri overloads != to compare values, so an equal Uri built separately raises no
                // notification and triggers no reload through this event.
                if (_Address != value)
                {
                    _Address = value;
                    OnPropertyChanged(nameof(Address));
                }
            }
        }

        public string Content
        {
            get { return _Content; }
            set
            {
                // Strings compare by content, so re-setting identical text, even as a new
                // instance, raises nothing.
                if (_Content != value)
                {
                    // Setting Content does not clear Address, and the reverse holds too; both can
                    // hold values at once.
                    _Content = value;
                    OnPropertyChanged(nameof(Content));
                }
            }
        }

        public bool IsLoading
        {
            get { return _IsLoading; }
            set
            {
                if (_IsLoading != value)
                {
                    _IsLoading = value;
                    OnPropertyChanged(nameof(IsLoading));
                }
            }
        }

        public ICommand RefreshPreviewCommand
        {
            get { return _RefreshPreviewCommand; }
            set
            {
                // This command is null until assigned from outside, and comparing it against a new
                // value compares references.
                if (_RefreshPreviewCommand != value)
                {
                    _RefreshPreviewCommand = value;
                    OnPropertyChanged(nameof(RefreshPreviewCommand));
                }
            }
        }

        public string StatusMessage
        {
            get { return _StatusMessage; }
            set
            {
                if (_StatusMessage != value)
                {
                    _StatusMessage = value;
                    OnPropertyChanged(nameof(StatusMessage));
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
            var handler = PropertyChanged;
            // The local copy keeps the invoke from hitting null if a handler is removed after the
            // check.
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
