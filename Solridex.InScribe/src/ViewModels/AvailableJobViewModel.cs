/*
 * Carries one job-list row's values as bindable properties: identifiers, priority, dictation and
 * due times, display texts and three status flags. Each setter stores a value and raises
 * PropertyChanged only when the type's own equality says it differs from the stored one, so which
 * changes reach the list depends on how Guid, Uri, nullable numbers, dates and strings compare.
 * The class never derives one property from another: setting TranscriptionID does not touch
 * TranscriptionInfo, and the flags do not affect each other, so a caller that wants them
 * consistent must set each one.
 */
using System;
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// A row of the main window's job list, matched to its job by LocalId. Client, author,
    /// document type and location are the texts shown; TranscriptionInfo is the transcription ID,
    /// or where the job came from ("Split from 123", "Copy of 123", "New").
    /// </summary>
    public class AvailableJobViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// A Guid compares by value, so assigning a separate Guid with the same digits raises
        /// nothing.
        /// </summary>
        private Guid _LocalId;
        /// <summary>
        /// Uri's overloaded equality is used, not reference identity, so a fresh Uri for the same
        /// address counts as unchanged and the old object is kept.
        /// </summary>
        private Uri _RemoteId;
        /// <summary>
        /// Null and 0 are different values here, as they are for Priority: changing null to 0
        /// raises the event.
        /// </summary>
        private int? _TranscriptionID;
        private string _TranscriptionInfo;
        private int? _Priority;
        /// <summary>
        /// DateTime equality compares ticks only and ignores Kind, so setting a Utc value over a
        /// Local one with the same ticks keeps the old Kind and raises nothing.
        /// </summary>
        private DateTime? _DateDictated;
        private TimeSpan? _DictationLength;
        /// <summary>
        /// DateTimeOffset equality compares the instant, as it does for DateQueued. With 10:00
        /// +00:00 stored, setting 11:00 +01:00 is seen as equal, so the stored offset stays +00:00
        /// and no event is raised.
        /// </summary>
        private DateTimeOffset? _DueDate;
        private DateTimeOffset? _DateQueued;
        /// <summary>
        /// Strings compare by value with ordinal, case-sensitive equality: "Smith" over "smith"
        /// raises the event, and null and the empty string are different values.
        /// </summary>
        private string _Client;
        private string _Author;
        private string _DocumentType;
        private string _Location;
        private string _LessonName;
        private string _LessonTopic;
        /// <summary>
        /// The three flags are plain bools that start false; nothing here stops IsDone, IsUpload
        /// and IsUploading from all being true at once.
        /// </summary>
        private bool _IsDone;
        private bool _IsUpload;
        private bool _IsUploading;

        public Guid LocalId
        {
            get { return _LocalId; }
            set
            {
                // The value is stored before the event is raised, so a handler reading LocalId
                // sees the new one.
                if (_LocalId != value)
                {
                    _LocalId = value;
                    OnPropertyChanged(nameof(LocalId));
                }
            }
        }

        public Uri RemoteId
        {
            get { return _RemoteId; }
            set
            {
                if (_RemoteId != value)
                {
                    _RemoteId = value;
                    OnPropertyChanged(nameof(RemoteId));
                }
            }
        }

        public int? TranscriptionID
        {
            get { return _TranscriptionID; }
            set
            {
                if (_TranscriptionID != value)
                {
                    _TranscriptionID = value;
                    OnPropertyChanged(nameof(TranscriptionID));
                }
            }
        }

        public string TranscriptionInfo
        {
            get { return _TranscriptionInfo; }
            set
            {
                if (_TranscriptionInfo != value)
                {
                    _TranscriptionInfo = value;
                    OnPropertyChanged(nameof(TranscriptionInfo));
                }
            }
        }

        public int? Priority
        {
            get { return _Priority; }
            set
            {
                if (_Priority != value)
                {
                    _Priority = value;
                    OnPropertyChanged(nameof(Priority));
                }
            }
        }

        public DateTime? DateDictated
        {
            get { return _DateDictated; }
            set
            {
                if (_DateDictated != value)
                {
                    _DateDictated = value;
                    OnPropertyChanged(nameof(DateDictated));
                }
            }
        }

        public TimeSpan? DictationLength
        {
            get { return _DictationLength; }
            set
            {
                if (_DictationLength != value)
                {
                    _DictationLength = value;
                    OnPropertyChanged(nameof(DictationLength));
                }
            }
        }

        public DateTimeOffset? DueDate
        {
            get { return _DueDate; }
            set
            {
                if (_DueDate != value)
                {
                    _DueDate = value;
                    OnPropertyChanged(nameof(DueDate));
                }
            }
        }

        public DateTimeOffset? DateQueued
        {
            get { return _DateQueued; }
            set
            {
                if (_DateQueued != value)
                {
                    _DateQueued = value;
                    OnPropertyChanged(nameof(DateQueued));
                }
            }
        }

        public string Client
        {
            get { return _Client; }
            set
            {
                if (_Client != value)
                {
                    _Client = value;
                    OnPropertyChanged(nameof(Client));
                }
            }
        }

        public string Author
        {
            get { return _Author; }
            set
            {
                if (_Author != value)
                {
                    _Author = value;
                    OnPropertyChanged(nameof(Author));
                }
            }
        }

        public string DocumentType
        {
            get { return _DocumentType; }
            set
            {
                if (_DocumentType != value)
                {
                    _DocumentType = value;
                    OnPropertyChanged(nameof(DocumentType));
                }
            }
        }

        public string Location
        {
            get { return _Location; }
            set
            {
                if (_Location != value)
                {
                    _Location = value;
                    OnPropertyChanged(nameof(Location));
                }
            }
        }

        public string LessonName
        {
            get { return _LessonName; }
            set
            {
                if (_LessonName != value)
                {
                    _LessonName = value;
                    OnPropertyChanged(nameof(LessonName));
                }
            }
        }

        public string LessonTopic
        {
            get { return _LessonTopic; }
            set
            {
                if (_LessonTopic != value)
                {
                    _LessonTopic = value;
                    OnPropertyChanged(nameof(LessonTopic));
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

        public bool IsUpload
        {
            get { return _IsUpload; }
            set
            {
                if (_IsUpload != value)
                {
                    _IsUpload = value;
                    OnPropertyChanged(nameof(IsUpload));
                }
            }
        }

        public bool IsUploading
        {
            get { return _IsUploading; }
            set
            {
                if (_IsUploading != value)
                {
                    _IsUploading = value;
                    OnPropertyChanged(nameof(IsUploading));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs each handler synchronously on the setter's thread before the setter returns. The
        /// field is already updated, so an exception from a handler leaves the new value stored and
        /// goes to the setter's caller.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // The local copy keeps a concurrent unsubscribe from producing a null between the
            // check and the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
