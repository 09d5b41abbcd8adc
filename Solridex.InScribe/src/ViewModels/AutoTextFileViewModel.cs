/*
 * Describes one auto-text entry by a name, a nullable canned-comment flag and two file paths, each
 * raising PropertyChanged only on a real change. Nothing here checks the paths: they are plain
 * strings, neither read nor tested for existence in this class.
 */
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// One auto-text entry of the user: its name, its file and, when it is a canned comment, the
    /// comment's file.
    /// </summary>
    public class AutoTextFileViewModel : INotifyPropertyChanged
    {
        private string _Name;
        private bool? _IsCannedComment;
        private string _AutoTextFilePath;
        private string _CannedCommentFilePath;

        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name != value)
                {
                    _Name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        /// <summary>
        /// Three states: null, true and false. Setting it to false or null does not clear
        /// CannedCommentFilePath, so a path may remain alongside a flag that is not true.
        /// </summary>
        public bool? IsCannedComment
        {
            get { return _IsCannedComment; }
            set
            {
                if (_IsCannedComment != value)
                {
                    _IsCannedComment = value;
                    OnPropertyChanged(nameof(IsCannedComment));
                }
            }
        }

        /// <summary>
        /// Strings compare ordinally by content, so a path that differs only in letter case counts
        /// as a change and raises the event.
        /// </summary>
        public string AutoTextFilePath
        {
            get { return _AutoTextFilePath; }
            set
            {
                if (_AutoTextFilePath != value)
                {
                    _AutoTextFilePath = value;
                    OnPropertyChanged(nameof(AutoTextFilePath));
                }
            }
        }

        public string CannedCommentFilePath
        {
            get { return _CannedCommentFilePath; }
            set
            {
                if (_CannedCommentFilePath != value)
                {
                    _CannedCommentFilePath = value;
                    OnPropertyChanged(nameof(CannedCommentFilePath));
                }
            }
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
