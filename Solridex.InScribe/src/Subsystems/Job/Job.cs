/*
 * Holds one transcription work item as a bindable model: many properties, each of which raises
 * PropertyChanged only when its value actually changes, plus three private in-memory byte buffers
 * for the document, the dictation audio and the correction dictation. The Load methods copy a
 * caller's stream into these buffers. SaveDocumentAsync reads the document back out, and
 * GetDictationStream and GetCorrectDictationStream hand out independent copies of the audio.
 * OnPropertyChanged is the single notification path; it also clears AppointmentTime whenever
 * AppointmentDate becomes null, and item edits in PatientOrders feed into it. CloneAsync builds a
 * new Job that always carries a fixed set of fields, picks the rest by CloneOptions flags, and
 * reuses the same save, load and copy methods to duplicate the buffers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Job
{
	/// <summary>
	/// Every setter follows one pattern: compare with the current value, assign, then call
	/// OnPropertyChanged with the property's name as a literal string, so renaming a property also
	/// means updating that string or bindings stop hearing about it.
	/// </summary>
	public class Job : INotifyPropertyChanged
	{
		/// <summary>
		/// Starting capacity for the document buffer, 8 * 1024 = 8192 bytes; MemoryStream grows
		/// past it when a larger document is loaded.
		/// </summary>
		private const int TYPICAL_DOCUMENT_SIZE = 8 * 1024;
		/// <summary>
		/// Created once in the constructor and then reused rather than replaced, so the document
		/// buffer is never null.
		/// </summary>
		private MemoryStream documentMemoryStream;
		/// <summary>
		/// Stays null until LoadDictationAsync first runs, and GetDictationStream returns null
		/// while it is.
		/// </summary>
		private MemoryStream dictationMemoryStream;
		/// <summary>
		/// Same lifecycle as the dictation buffer, filled by LoadCorrectionDictationAsync and read
		/// back through GetCorrectDictationStream.
		/// </summary>
		private MemoryStream correctionDictationMemoryStream;

		/// <summary>
		/// Sets the defaults that CloneAsync later overrides field by field: a fresh LocalId, a
		/// non-null Patient and PoolSettings, QA ratings switched off, an empty Tags collection,
		/// and DateCreated at construction time. Associates, Authenticators, PatientOrders and the
		/// other collections start null.
		/// </summary>
		public Job()
		{
			this.documentMemoryStream = new MemoryStream(TYPICAL_DOCUMENT_SIZE);
			this.LocalId = Guid.NewGuid();
			this.Patient = new Patient();
			this.PoolSettings = new PoolSettings();
			// The object initializer runs before the property setter, so the settings object
			// already has every switch off and a null Program by the time QARatingSettings stores
			// it.
			this.QARatingSettings = new QARatingSettings() 
			{ 
				RatingsEnabled = false, 
				CanChangeIsFeedbackGraded = false, 
				IsFeedbackGraded = false, 
				Program = null
			};

			this.IsFirstLoad = true;
			// IsModified is a nullable bool, so setting it to false moves it out of the null
			// state. HasDocument and HasCorrectionDictation already default to false, so their
			// assignments below raise nothing.
			this.IsModified = false;
            this.HasDocument = false;
            this.HasCorrectionDictation = false;
            // DateTime.Now gives local time, unlike the DateTimeOffset properties such as DueDate,
            // which carry their own offset.
            this.DateCreated = DateTime.Now;

			this.Tags = new ObservableCollection<Uri>();
		}


		/// <summary>
		/// Loads the document portion of the Job from the provided stream
		/// </summary>
		/// <param name="stream"></param>
		public async Task LoadDocumentAsync(Stream stream)
		{
			// Truncating to zero also pulls the buffer's position back to 0, so the copy
			// overwrites from the start instead of appending after an earlier document.
			this.documentMemoryStream.SetLength(0);
			// The source is rewound first, so the whole stream is loaded whatever its current
			// position. This requires a seekable source, because Seek on a non-seekable stream
			// throws NotSupportedException.
			stream.Seek(0, SeekOrigin.Begin);
			await stream.CopyToAsync(this.documentMemoryStream);
			// Set even when the source was empty: a 0-byte stream still marks the job as having a
			// document. The buffer is left positioned at its end, which SaveDocumentAsync accounts
			// for.
			this.HasDocument = true;
		}

		/// <summary>
		/// Writes the document portion of the Job to the provided stream
		/// </summary>
		/// <param name="stream"></param>
		public async Task SaveDocumentAsync(Stream stream)
		{
			// Rewinding is needed because loading leaves the buffer at its end; without it nothing
			// would be written. The destination is left positioned after the written bytes, so a
			// caller reading it back must rewind it, as CloneAsync does. Before any load, this
			// writes zero bytes.
			this.documentMemoryStream.Seek(0, SeekOrigin.Begin);
			await this.documentMemoryStream.CopyToAsync(stream);
		}

		/// <summary>
		/// Loads the dictation stream from the provided stream
		/// </summary>
		/// <param name="stream"></param>
		public async Task LoadDictationAsync(Stream stream)
		{
			// A buffer from an earlier load is reused and truncated, which also resets its
			// position to 0, so a second load replaces the audio rather than appending to it.
			if (this.dictationMemoryStream != null)
			{
				this.dictationMemoryStream.SetLength(0);
			}
			else
			{
				// Only the first load sizes the buffer from the source. For example, a seekable
				// 120,000-byte source gives a capacity of 120,000, so the copy fills it without
				// the buffer growing; later loads keep that capacity.
				try
				{
					if (stream.CanSeek)
					{
						// Capacity comes from the full Length, not the bytes remaining after the
						// current position, so it can exceed what is copied; it is only a size
						// hint.
						this.dictationMemoryStream = new MemoryStream((int)stream.Length);
					}
					else
					{
						this.dictationMemoryStream = new MemoryStream();
					}
				}
				catch
				{
					// Any exception while reading Length or allocating with that capacity falls
					// back to a growable buffer, so a sizing problem does not stop the load.
					this.dictationMemoryStream = new MemoryStream();
				}
			}

			// Copies from the source's current position with no rewind, unlike LoadDocumentAsync,
			// so the caller must have the stream at the start; copies from GetDictationStream
			// already are. No Has flag is set for the main dictation.
			await stream.CopyToAsync(this.dictationMemoryStream);
		}


		/// <summary>
		/// Loads the correction dictation stream from the provided stream
		/// </summary>
		/// <param name="stream"></param>
		public async Task LoadCorrectionDictationAsync(Stream stream)
		{
			// Mirrors LoadDictationAsync step for step for the correction buffer. The only
			// difference is that it sets HasCorrectionDictation at the end.
			if (this.correctionDictationMemoryStream != null)
			{
				this.correctionDictationMemoryStream.SetLength(0);
			}
			else
			{
				try
				{
					if (stream.CanSeek)
					{
						this.correctionDictationMemoryStream = new MemoryStream((int)stream.Length);
					}
					else
					{
						this.correctionDictationMemoryStream = new MemoryStream();
					}
				}
				catch
				{
					this.correctionDictationMemoryStream = new MemoryStream();
				}
			}

			// As with the main dictation, copying starts at the source's current position.
			await stream.CopyToAsync(this.correctionDictationMemoryStream);
			// Set after the copy completes, so the flag turns true only when CopyToAsync finished
			// without throwing.
			this.HasCorrectionDictation = true;
		}

		


		/// <summary>
		/// Get a Stream which provides a copy of the Dictation
		/// </summary>
		public Stream GetDictationStream()
		{
			// A job whose dictation was never loaded yields null rather than an empty stream, and
			// callers such as CloneAsync test for it.
			if (this.dictationMemoryStream == null)
				return null;

			// The copy is a separate MemoryStream that the caller owns and should dispose; writing
			// to it never reaches the job's buffer. For example, a 30,000-byte dictation produces
			// a copy with capacity 30,000.
			MemoryStream memoryStream = new MemoryStream((int)this.dictationMemoryStream.Length);
			// Rewind needed because the internal buffer is left at its end after each load or
			// earlier copy.
			this.dictationMemoryStream.Seek(0, SeekOrigin.Begin);
			this.dictationMemoryStream.CopyTo(memoryStream);
			// Returned at position 0 so the caller can read it, or pass it straight to
			// LoadDictationAsync, which copies from the current position.
			memoryStream.Seek(0, SeekOrigin.Begin);
			return memoryStream;
		}

		/// <summary>
		/// Get a Stream which provides a copy of the Correction Dictation
		/// </summary>
		public Stream GetCorrectDictationStream()
		{
			// Same copy-out procedure as GetDictationStream, applied to the correction buffer;
			// returns null when no correction dictation has been loaded.
			if (this.correctionDictationMemoryStream == null)
				return null;

			MemoryStream memoryStream = new MemoryStream((int)this.correctionDictationMemoryStream.Length);
			this.correctionDictationMemoryStream.Seek(0, SeekOrigin.Begin);
			this.correctionDictationMemoryStream.CopyTo(memoryStream);
			memoryStream.Seek(0, SeekOrigin.Begin);
			return memoryStream;
		}
        
        /// <summary>
        /// A new Guid on every construction. CloneAsync thus gives each clone its own value and
        /// records the source's value in ParentLocalId.
        /// </summary>
        private Guid _LocalId;
        /// <summary>
        /// Identifier for the current Job instance. This is not commonly bound at this
        /// time as editable, as the nature of the app doesn't allow for it.
        /// </summary>
        public Guid LocalId
        {
            get { return this._LocalId; }
            set
            {
                // This comparison means assigning an equal value raises nothing. The same guard
                // appears in every setter below, so bindings only hear about real changes.
                if (this._LocalId != value)
                {
                    this._LocalId = value;
                    OnPropertyChanged("LocalId");
                }
            }
        }

        /// <summary>
        /// Null for a Job made by the constructor alone; CloneAsync sets it to the LocalId of the
        /// job it copied.
        /// </summary>
        private Guid? _ParentLocalId;
        public Guid? ParentLocalId
        {
            get { return this._ParentLocalId; }
            set
            {
                if (this._ParentLocalId != value)
                {
                    this._ParentLocalId = value;
                    OnPropertyChanged("ParentLocalId");
                }
            }
        }

        /// <summary>
        /// Uri overloads != to compare by value, so assigning a different Uri instance with the
        /// same address raises no notification. The same holds for every Uri property here.
        /// </summary>
        private Uri _RemoteId;
        public Uri RemoteId
        {
            get { return this._RemoteId; }
            set
            {
                if (this._RemoteId != value)
                {
                    this._RemoteId = value;
                    OnPropertyChanged("RemoteId");
                }
            }
        }

		/// <summary>
		/// Not carried over by CloneAsync: the clone gets null here and receives this value in
		/// OriginalTranscriptionID instead.
		/// </summary>
		private int? _TranscriptionID;
		/// <summary>
		/// Identifier for the transcription associated with the current work item
		/// </summary>
		public int? TranscriptionID
		{
			get { return this._TranscriptionID; }
			set
			{
				if (this._TranscriptionID != value)
				{
					this._TranscriptionID = value;
					OnPropertyChanged("TranscriptionID");
				}
			}
		}

		/// <summary>
		/// In a clone this takes the source's TranscriptionID, or the source's own
		/// OriginalTranscriptionID when that is null. For example, TranscriptionID null and
		/// OriginalTranscriptionID 42 gives 42.
		/// </summary>
		private int? _OriginalTranscriptionID;
		/// <summary>
		/// Identifier for the transcription that was json-loaded when editing the work item
		/// </summary>
		public int? OriginalTranscriptionID
		{
			get { return this._OriginalTranscriptionID; }
			set
			{
				if (this._OriginalTranscriptionID != value)
				{
					this._OriginalTranscriptionID = value;
					OnPropertyChanged("OriginalTranscriptionID");
				}
			}
		}

		/// <summary>
		/// Always null in a clone.
		/// </summary>
		private int? _AppendTranscriptionID;
		/// <summary>
		/// Identifier for the source transcription to copy from when using the insert action
		/// </summary>
		public int? AppendTranscriptionID
		{
			get { return this._AppendTranscriptionID; }
			set
			{
				if (this._AppendTranscriptionID != value)
				{
					this._AppendTranscriptionID = value;
					OnPropertyChanged("AppendTranscriptionID");
				}
			}
		}


		/// <summary>
		/// Copied to every clone regardless of options.
		/// </summary>
		private int? _CorrectionTranscriptionID;
		/// <summary>
		/// Identifier for the correction transcription associated with the current work item
		/// </summary>
		public int? CorrectionTranscriptionID
		{
			get { return this._CorrectionTranscriptionID; }
			set
			{
				if (this._CorrectionTranscriptionID != value)
				{
					this._CorrectionTranscriptionID = value;
					OnPropertyChanged("CorrectionTranscriptionID");
				}
			}
		}

        /// <summary>
        /// The ServiceProxy requires a Uri for the Type properties below.
        /// </summary>
        private Uri _Client;
        /// <summary>
        /// Client and ClientURL are copied to every clone regardless of options.
        /// </summary>
        public Uri Client
        {
            get { return this._Client; }
            set
            {
                if (this._Client != value)
                {
                    this._Client = value;
                    OnPropertyChanged("Client");
                }
            }
        }

        /// <summary>
        /// Author, DocumentType and Location reach a clone only with CopyBasicClassification;
        /// otherwise they stay null.
        /// </summary>
        private Uri _Author;
        public Uri Author
        {
            get { return this._Author; }
            set
            {
                if (this._Author != value)
                {
                    this._Author = value;
                    OnPropertyChanged("Author");
                }
            }
        }

        private Uri _DocumentType;
        public Uri DocumentType
        {
            get { return this._DocumentType; }
            set
            {
                if (this._DocumentType != value)
                {
                    this._DocumentType = value;
                    OnPropertyChanged("DocumentType");
                }
            }
        }

        private Uri _Location;
        public Uri Location
        {
            get { return this._Location; }
            set
            {
                if (this._Location != value)
                {
                    this._Location = value;
                    OnPropertyChanged("Location");
                }
            }
        }

		/// <summary>
		/// HeaderConfiguration and HeaderConfigurationURL are copied to every clone.
		/// </summary>
		private Uri _HeaderConfiguration;
		public Uri HeaderConfiguration
		{
			get { return this._HeaderConfiguration; }
			set
			{
				if (this._HeaderConfiguration != value)
				{
					this._HeaderConfiguration = value;
					OnPropertyChanged("HeaderConfiguration");
				}
			}
		}

        /// <summary>
        /// Always null in a clone, whatever the options.
        /// </summary>
        private MTNotesEntry _MTNotesEntry;
        public MTNotesEntry MTNotesEntry
        {
            get { return this._MTNotesEntry; }
            set
            {
                if (this._MTNotesEntry != value)
                {
                    this._MTNotesEntry = value;
                    OnPropertyChanged("MTNotesEntry");
                }
            }
        }

        /// <summary>
        /// Part of the demographics group, which is copied only under CopyDemographics.
        /// </summary>
        private Uri _PatientLetter;
        public Uri PatientLetter
        {
            get { return this._PatientLetter; }
            set
            {
                if (this._PatientLetter != value)
                {
                    this._PatientLetter = value;
                    OnPropertyChanged("PatientLetter");
                }
            }
        }

        /// <summary>
        /// The constructor fills this, and CloneAsync always gives a clone a Patient: either a
        /// Clone of the source's or a fresh one.
        /// </summary>
        private Patient _Patient;
        public Patient Patient
        {
            get { return this._Patient; }
            set
            {
                if (this._Patient != value)
                {
                    this._Patient = value;
                    OnPropertyChanged("Patient");
                }
            }
        }

		/// <summary>
		/// Copied only under CopyArtifacts, together with PatientOrders.
		/// </summary>
		private PatientVisit _PatientVisit;
		public PatientVisit PatientVisit
		{
			get { return this._PatientVisit; }
			set
			{
				if (this._PatientVisit != value)
				{
					this._PatientVisit = value;
					OnPropertyChanged("PatientVisit");
				}
			}
		}


        /// <summary>
        /// Contains fields necessary for the associated pool
        /// </summary>
        private PoolSettings _PoolSettings;
        /// <summary>
        /// Clones always receive a Clone of this object, or null when the source's is null; no
        /// option controls it.
        /// </summary>
        public PoolSettings PoolSettings
        {
            get { return this._PoolSettings; }
            set
            {
                if (this._PoolSettings != value)
                {
                    this._PoolSettings = value;
                    OnPropertyChanged("PoolSettings");
                }
            }
        }

        /// <summary>
        /// Clones get null here, replacing the ratings-off default the constructor installs.
        /// </summary>
        private QARatingSettings _QARatingSettings;
        public QARatingSettings QARatingSettings
        {
            get { return this._QARatingSettings; }
            set
            {
                if (this._QARatingSettings != value)
                {
                    this._QARatingSettings = value;
                    OnPropertyChanged("QARatingSettings");
                }
            }
        }

        /// <summary>
        /// Setting this to null also clears AppointmentTime through OnPropertyChanged; setting a
        /// date leaves AppointmentTime untouched.
        /// </summary>
        private DateTime? _AppointmentDate;
        public DateTime? AppointmentDate
        {
            get { return this._AppointmentDate; }
            set
            {
                if (this._AppointmentDate != value)
                {
                    this._AppointmentDate = value;
                    OnPropertyChanged("AppointmentDate");
                }
            }
        }

        /// <summary>
        /// Has no clearing rule of its own; it is cleared only as a side effect of AppointmentDate
        /// becoming null.
        /// </summary>
        private DateTime? _AppointmentTime;
        public DateTime? AppointmentTime
        {
            get { return this._AppointmentTime; }
            set
            {
                if (this._AppointmentTime != value)
                {
                    this._AppointmentTime = value;
                    OnPropertyChanged("AppointmentTime");
                }
            }
        }

        private DateTime? _DateDictated;
        public DateTime? DateDictated
        {
            get { return this._DateDictated; }
            set
            {
                if (this._DateDictated != value)
                {
                    this._DateDictated = value;
                    OnPropertyChanged("DateDictated");
                }
            }
        }

        /// <summary>
        /// Copied with the other dictation metadata under CopyDictation.
        /// </summary>
        private DateTimeOffset? _DateDictationReceived;
        public DateTimeOffset? DateDictationReceived
        {
            get { return this._DateDictationReceived; }
            set
            {
                if (this._DateDictationReceived != value)
                {
                    this._DateDictationReceived = value;
                    OnPropertyChanged("DateDictationReceived");
                }
            }
        }

        /// <summary>
        /// Not copied by CloneAsync, so each clone's DateCreated is the moment of its own
        /// construction.
        /// </summary>
        private DateTime? _DateCreated;
        public DateTime? DateCreated
        {
            get { return this._DateCreated; }
            set
            {
                if (this._DateCreated != value)
                {
                    this._DateCreated = value;
                    OnPropertyChanged("DateCreated");
                }
            }
        }

        /// <summary>
        /// DictationLength and the other dictation times are plain metadata; loading an audio
        /// buffer never sets them.
        /// </summary>
        private TimeSpan? _DictationLength;
        public TimeSpan? DictationLength
        {
            get { return this._DictationLength; }
            set
            {
                if (this._DictationLength != value)
                {
                    this._DictationLength = value;
                    OnPropertyChanged("DictationLength");
                }
            }
        }

        private TimeSpan? _CorrectionDictationLength;
        public TimeSpan? CorrectionDictationLength
        {
            get { return this._CorrectionDictationLength; }
            set
            {
                if (this._CorrectionDictationLength != value)
                {
                    this._CorrectionDictationLength = value;
                    OnPropertyChanged("CorrectionDictationLength");
                }
            }
        }

        /// <summary>
        /// OrderNumber, the five user fields and the other demographic strings are copied only
        /// under CopyDemographics; otherwise the clone holds null.
        /// </summary>
        private string _OrderNumber;
        public string OrderNumber
        {
            get { return this._OrderNumber; }
            set
            {
                if (this._OrderNumber != value)
                {
                    this._OrderNumber = value;
                    OnPropertyChanged("OrderNumber");
                }
            }
        }

        private string _UserField1;
        public string UserField1
        {
            get { return this._UserField1; }
            set
            {
                if (this._UserField1 != value)
                {
                    this._UserField1 = value;
                    OnPropertyChanged("UserField1");
                }
            }
        }

        private string _UserField2;
        public string UserField2
        {
            get { return this._UserField2; }
            set
            {
                if (this._UserField2 != value)
                {
                    this._UserField2 = value;
                    OnPropertyChanged("UserField2");
                }
            }
        }

        private string _UserField3;
        public string UserField3
        {
            get { return this._UserField3; }
            set
            {
                if (this._UserField3 != value)
                {
                    this._UserField3 = value;
                    OnPropertyChanged("UserField3");
                }
            }
        }

        private string _UserField4;
        public string UserField4
        {
            get { return this._UserField4; }
            set
            {
                if (this._UserField4 != value)
                {
                    this._UserField4 = value;
                    OnPropertyChanged("UserField4");
                }
            }
        }

        private string _UserField5;
        public string UserField5
        {
            get { return this._UserField5; }
            set
            {
                if (this._UserField5 != value)
                {
                    this._UserField5 = value;
                    OnPropertyChanged("UserField5");
                }
            }
        }

        /// <summary>
        /// Copied to every clone regardless of options.
        /// </summary>
        private string _Comments;
        public string Comments
        {
            get { return this._Comments; }
            set
            {
                if (this._Comments != value)
                {
                    this._Comments = value;
                    OnPropertyChanged("Comments");
                }
            }
        }



        /// <summary>
        /// Uri of Tags associated with the Job
		/// Probably not the simplest approach, but this simplifies the code 
		/// around using these in the demographics.
        /// </summary>
        private ObservableCollection<Uri> _Tags;
        /// <summary>
        /// Non-null after construction. A clone made without CopyTags gets null instead of the
        /// empty collection, so code reading a clone's Tags has to allow for null.
        /// </summary>
        public ObservableCollection<Uri> Tags
        {
            get { return this._Tags; }
            set
            {
                if (this._Tags != value)
                {
                    this._Tags = value;
                    OnPropertyChanged("Tags");
                }
            }
        }

        /// <summary>
        /// A clone made with CopySignatures gets a new list holding the same Authenticator objects,
        /// not copies of them.
        /// </summary>
        private List<Authenticator> _Authenticators;
        public List<Authenticator> Authenticators
        {
            get { return this._Authenticators; }
            set
            {
                if (this._Authenticators != value)
                {
                    this._Authenticators = value;
                    OnPropertyChanged("Authenticators");
                }
            }
        }

        /// <summary>
        /// With CopyAssociates, each Associate goes through its own Clone into a new list.
        /// </summary>
        private List<Associate> _Associates;
        public List<Associate> Associates
        {
            get { return this._Associates; }
            set
            {
                if (this._Associates != value)
                {
                    this._Associates = value;
                    OnPropertyChanged("Associates");
                }
            }
        }

        /// <summary>
        /// Copied element by element through Clone under CopyDiscreteData.
        /// </summary>
        private List<Field> _DiscreteDataFields;
        public List<Field> DiscreteDataFields
        {
            get { return this._DiscreteDataFields; }
            set
            {
                if (this._DiscreteDataFields != value)
                {
                    this._DiscreteDataFields = value;
                    OnPropertyChanged("DiscreteDataFields");
                }
            }
        }

        /// <summary>
        /// Always null in a clone.
        /// </summary>
        private List<QAFeedbackRating> _QAFeedbackRatings;
        public List<QAFeedbackRating> QAFeedbackRatings
        {
            get { return this._QAFeedbackRatings; }
            set
            {
                if (this._QAFeedbackRatings != value)
                {
                    this._QAFeedbackRatings = value;
                    OnPropertyChanged("QAFeedbackRatings");
                }
            }
        }

        private ObservableCollection<PatientOrder> _PatientOrders;
        public ObservableCollection<PatientOrder> PatientOrders
        {
            get { return this._PatientOrders; }
            set
            {
                // The handler moves from the old collection to the new one before the field is
                // replaced, so edits to a collection the job no longer holds raise nothing here.
                if (this._PatientOrders != value)
                {
					if (_PatientOrders != null)
					{
						_PatientOrders.CollectionChanged -= PatientOrders_CollectionChanged;
					}

					if (value != null)
					{
						// Subscribing means edits inside the collection, not just replacing it,
						// raise PropertyChanged("PatientOrders"); PatientOrders_CollectionChanged
						// decides which edits count.
						value.CollectionChanged += PatientOrders_CollectionChanged;
					}

                    this._PatientOrders = value;
                    OnPropertyChanged("PatientOrders");
                }
            }
        }

        /// <summary>
        /// Copied under CopyDictation along with DictationMaxPlaybackPosition.
        /// </summary>
        private TimeSpan? _DictationIndex;
        public TimeSpan? DictationIndex
        {
            get { return this._DictationIndex; }
            set
            {
                if (this._DictationIndex != value)
                {
                    this._DictationIndex = value;
                    OnPropertyChanged("DictationIndex");
                }
            }
        }

        private TimeSpan? _DictationMaxPlaybackPosition;
        public TimeSpan? DictationMaxPlaybackPosition
        {
            get { return this._DictationMaxPlaybackPosition; }
            set
            {
                if (this._DictationMaxPlaybackPosition != value)
                {
                    this._DictationMaxPlaybackPosition = value;
                    OnPropertyChanged("DictationMaxPlaybackPosition");
                }
            }
        }

        /// <summary>
        /// Always copied to clones.
        /// </summary>
        private int? _Priority;
        public int? Priority
        {
            get { return this._Priority; }
            set
            {
                if (this._Priority != value)
                {
                    this._Priority = value;
                    OnPropertyChanged("Priority");
                }
            }
        }

        /// <summary>
        /// Always copied to clones; DateQueued is not copied.
        /// </summary>
        private DateTimeOffset? _DueDate;
        public DateTimeOffset? DueDate
        {
            get { return this._DueDate; }
            set
            {
                if (this._DueDate != value)
                {
                    this._DueDate = value;
                    OnPropertyChanged("DueDate");
                }
            }
        }

        private DateTimeOffset? _DateQueued;
        public DateTimeOffset? DateQueued
        {
            get { return this._DateQueued; }
            set
            {
                if (this._DateQueued != value)
                {
                    this._DateQueued = value;
                    OnPropertyChanged("DateQueued");
                }
            }
        }

        /// <summary>
        /// A clone always starts with IsDone false.
        /// </summary>
        private bool _IsDone;
        public bool IsDone
        {
            get { return this._IsDone; }
            set
            {
                if (this._IsDone != value)
                {
                    this._IsDone = value;
                    OnPropertyChanged("IsDone");
                }
            }
        }

        private bool _HasDocument;
        public bool HasDocument
        {
            get { return this._HasDocument; }
            // Private setter: apart from the constructor's false, the only code here that changes
            // it is LoadDocumentAsync setting it true, and nothing sets it back to false.
            private set
            {
                if (this._HasDocument != value)
                {
                    this._HasDocument = value;
                    OnPropertyChanged("HasDocument");
                }
            }
        }

        private bool _HasCorrectionDictation;
        public bool HasCorrectionDictation
        {
            get { return this._HasCorrectionDictation; }
            // Public, unlike HasDocument, so callers can set it; LoadCorrectionDictationAsync also
            // sets it true after a successful copy.
            set
            {
                if (this._HasCorrectionDictation != value)
                {
                    this._HasCorrectionDictation = value;
                    OnPropertyChanged("HasCorrectionDictation");
                }
            }
        }

        private bool _HasTranscription;
        public bool HasTranscription
        {
            get { return this._HasTranscription; }
            // Copied only under CopyTranscription; otherwise false in the clone.
            set
            {
                if (this._HasTranscription != value)
                {
                    this._HasTranscription = value;
                    OnPropertyChanged("HasTranscription");
                }
            }
        }

        private bool _IsMarkedForQA;
        public bool IsMarkedForQA
        {
            get { return this._IsMarkedForQA; }
            set
            {
                // IsMarkedForQA and IsMarkedForClientReview are always copied to clones.
                if (this._IsMarkedForQA != value)
                {
                    this._IsMarkedForQA = value;
                    OnPropertyChanged("IsMarkedForQA");
                }
            }
        }

		private bool _IsMarkedForClientReview;
		public bool IsMarkedForClientReview
		{
			get { return this._IsMarkedForClientReview;  }
			set
			{
				if (this._IsMarkedForClientReview != value)
				{
					this._IsMarkedForClientReview = value;
					OnPropertyChanged("IsMarkedForClientReview");
				}
			}
		}

        private bool _IsLocked;
        public bool IsLocked
        {
            get { return this._IsLocked; }
            set
            {
                // A clone always starts unlocked.
                if (this._IsLocked != value)
                {
                    this._IsLocked = value;
                    OnPropertyChanged("IsLocked");
                }
            }
        }

        /// <summary>
        /// True after construction and in every clone, because both the constructor and CloneAsync
        /// set it.
        /// </summary>
        private bool _IsFirstLoad;
        /// <summary>
        /// Let's everyone know when this document has just been loaded (ie it's potentially got workflow
        /// involved).
        /// </summary>
        public bool IsFirstLoad
        {
            get { return this._IsFirstLoad; }
            set
            {
                if (this._IsFirstLoad != value)
                {
                    this._IsFirstLoad = value;
                    OnPropertyChanged("IsFirstLoad");
                }
            }
        }

        /// <summary>
        /// Copied only under CopyWorkflowOverride; otherwise null.
        /// </summary>
        private Uri _WorkflowOverride;
        public Uri WorkflowOverride
        {
            get { return this._WorkflowOverride; }
            set
            {
                if (this._WorkflowOverride != value)
                {
                    this._WorkflowOverride = value;
                    OnPropertyChanged("WorkflowOverride");
                }
            }
        }

        private Uri _PackageURL;
        public Uri PackageURL
        {
            get { return this._PackageURL; }
            set
            {
                if (this._PackageURL != value)
                {
                    this._PackageURL = value;
                    OnPropertyChanged("PackageURL");
                }
            }
        }

        /// <summary>
        /// EditMediaURL, DictationURL, CorrectionDictationURL, TranscriptionURL and QAProgramURL
        /// are all null in a clone. PackageURL, WorkItemHistoryURL and RemoteId are not copied
        /// either.
        /// </summary>
        private Uri _EditMediaURL;
        public Uri EditMediaURL
        {
            get { return this._EditMediaURL; }
            set
            {
                if (this._EditMediaURL != value)
                {
                    this._EditMediaURL = value;
                    OnPropertyChanged("EditMediaURL");
                }
            }
        }

        private Uri _DictationURL;
        public Uri DictationURL
        {
            get { return this._DictationURL; }
            set
            {
                if (this._DictationURL != value)
                {
                    this._DictationURL = value;
                    OnPropertyChanged("DictationURL");
                }
            }
        }

        private Uri _CorrectionDictationURL;
        public Uri CorrectionDictationURL
        {
            get { return this._CorrectionDictationURL; }
            set
            {
                if (this._CorrectionDictationURL != value)
                {
                    this._CorrectionDictationURL = value;
                    OnPropertyChanged("CorrectionDictationURL");
                }
            }
        }

        private Uri _TranscriptionURL;
        public Uri TranscriptionURL
        {
            get { return this._TranscriptionURL; }
            set
            {
                if (this._TranscriptionURL != value)
                {
                    this._TranscriptionURL = value;
                    OnPropertyChanged("TranscriptionURL");
                }
            }
        }

        private Uri _WorkItemHistoryURL;
        public Uri WorkItemHistoryURL
        {
            get { return this._WorkItemHistoryURL; }
            set
            {
                if (this._WorkItemHistoryURL != value)
                {
                    this._WorkItemHistoryURL = value;
                    OnPropertyChanged("WorkItemHistoryURL");
                }
            }
        }

        /// <summary>
        /// Always copied to clones.
        /// </summary>
        private Uri _TranscriptionContentType;
        public Uri TranscriptionContentType
        {
            get { return this._TranscriptionContentType; }
            set
            {
                if (this._TranscriptionContentType != value)
                {
                    this._TranscriptionContentType = value;
                    OnPropertyChanged("TranscriptionContentType");
                }
            }
        }

        /// <summary>
        /// Copied under CopyDictation; CorrectionDictationMediaType follows CopyCorrectionDictation
        /// instead.
        /// </summary>
        private string _DictationMediaType;
        public string DictationMediaType
        {
            get { return this._DictationMediaType; }
            set
            {
                if (this._DictationMediaType != value)
                {
                    this._DictationMediaType = value;
                    OnPropertyChanged("DictationMediaType");
                }
            }
        }

        private string _CorrectionDictationMediaType;
        public string CorrectionDictationMediaType
        {
            get { return this._CorrectionDictationMediaType; }
            set
            {
                if (this._CorrectionDictationMediaType != value)
                {
                    this._CorrectionDictationMediaType = value;
                    OnPropertyChanged("CorrectionDictationMediaType");
                }
            }
        }

        private Uri _QAProgramURL;
        public Uri QAProgramURL
        {
            get { return this._QAProgramURL; }
            set
            {
                if (this._QAProgramURL != value)
                {
                    this._QAProgramURL = value;
                    OnPropertyChanged("QAProgramURL");
                }
            }
        }

        private Uri _ClientURL;
        public Uri ClientURL
        {
            get { return this._ClientURL; }
            set
            {
                if (this._ClientURL != value)
                {
                    this._ClientURL = value;
                    OnPropertyChanged("ClientURL");
                }
            }
        }

		private Uri _HeaderConfigurationURL;
		public Uri HeaderConfigurationURL
		{
			get { return this._HeaderConfigurationURL; }
			set
			{
				if (this._HeaderConfigurationURL != value)
				{
					this._HeaderConfigurationURL = value;
					OnPropertyChanged("HeaderConfigurationURL");
				}
			}
		}

        /// <summary>
        /// Has three states: null, false and true. The constructor and CloneAsync both start it at
        /// false, so null appears only if a caller assigns it.
        /// </summary>
        private bool? _IsModified;
        /// <summary>
        /// Has the transcription in the document been modified
        /// </summary>
        public bool? IsModified
        {
            get { return this._IsModified; }
            set
            {
                if (this._IsModified != value)
                {
                    this._IsModified = value;
                    OnPropertyChanged("IsModified");
                }
            }
        }

        /// <summary>
        /// AutoTextCharacters and the two TemplateQT counts travel with the document under
        /// CopyTranscription and reset to 0 otherwise.
        /// </summary>
        private int _AutoTextCharacters;
        /// <summary>
        /// The total number of characters in the document inserted by autotext
        /// </summary>
        public int AutoTextCharacters
        {
            get { return this._AutoTextCharacters; }
            set
            {
                if (this._AutoTextCharacters != value)
                {
                    this._AutoTextCharacters = value;
                    OnPropertyChanged("AutoTextCharacters");
                }
            }
        }

        private int _TemplateQTVisibleCharacters;
        /// <summary>
        /// The total number of visible characters in the document inserted by templates or quicktexts
        /// </summary>
        public int TemplateQTVisibleCharacters
        {
            get { return this._TemplateQTVisibleCharacters; }
            set
            {
                if (this._TemplateQTVisibleCharacters != value)
                {
                    this._TemplateQTVisibleCharacters = value;
                    OnPropertyChanged("TemplateQTVisibleCharacters");
                }
            }
        }

        private int _TemplateQTNonVisibleCharacters;
        /// <summary>
        /// The total number of nonvisible characters in the document inserted by templates or quicktexts
        /// </summary>
        public int TemplateQTNonVisibleCharacters
        {
            get { return this._TemplateQTNonVisibleCharacters; }
            set
            {
                if (this._TemplateQTNonVisibleCharacters != value)
                {
                    this._TemplateQTNonVisibleCharacters = value;
                    OnPropertyChanged("TemplateQTNonVisibleCharacters");
                }
            }
        }

		/// <summary>
		/// TrainingProgram and TrainingLesson are always copied to clones.
		/// </summary>
		private Uri _TrainingProgram;
		public Uri TrainingProgram
		{
			get { return this._TrainingProgram; }
			set
			{
				if (this._TrainingProgram != value)
				{
					this._TrainingProgram = value;
					OnPropertyChanged("TrainingProgram");
				}
			}
		}
		private Uri _TrainingLesson;
		public Uri TrainingLesson
		{
			get { return this._TrainingLesson; }
			set
			{
				if (this._TrainingLesson != value)
				{
					this._TrainingLesson = value;
					OnPropertyChanged("TrainingLesson");
				}
			}
		}

        /// <summary>
        /// IsSplit and WasSplit both start false in a clone.
        /// </summary>
        private bool _IsSplit;
        /// <summary>
        /// Determines if a job that has split into multiple jobs, on the new tabs, 
        /// has become split.  Typically occurs when a job hits the limits for 
        /// dictation length or total transcription size.
        /// </summary>
        public bool IsSplit
        {
            get { return this._IsSplit; }
            set
            {
                if (this._IsSplit != value)
                {
                    this._IsSplit = value;
                    OnPropertyChanged("IsSplit");
                }
            }
        }

        private bool _WasSplit;
        /// <summary>
        /// Determines if a job on the original tab (as a result of a split) 
        /// has become split.  This is true if the split was initiated on this
        /// on this tab.
        /// </summary>
        public bool WasSplit
        {
            get { return this._WasSplit; }
            set
            {
                if (this._WasSplit != value)
                {
                    this._WasSplit = value;
                    OnPropertyChanged("WasSplit");
                }
            }
        }

        /// <summary>
        /// Not copied by CloneAsync, so a clone starts with no revision history initials or string.
        /// </summary>
        private string _RevisionHistoryInitials;
        /// <summary>
        /// Revision History Initials are the shortened name of the user who opened and eventually closed the file
        /// </summary>
        public string RevisionHistoryInitials
        {
            get { return this._RevisionHistoryInitials; }
            set
            {
                if (this._RevisionHistoryInitials != value)
                {
                    this._RevisionHistoryInitials = value;
                    OnPropertyChanged("RevisionHistoryInitials");
                }
            }
        }

        private string _RevisionHistoryString;
        /// <summary>
        /// Revision History String is the actual string (as loaded) from the editor
        /// </summary>
        public string RevisionHistoryString
        {
            get { return this._RevisionHistoryString; }
            set
            {
                if (this._RevisionHistoryString != value)
                {
                    this._RevisionHistoryString = value;
                    OnPropertyChanged("RevisionHistoryString");
                }
            }
        }

        /// <summary>
        /// Clones start this and the two totals at TimeSpan.Zero rather than null, so a clone
        /// reports zero time instead of no value.
        /// </summary>
        private TimeSpan? _InitialIdleTime;
        /// <summary>
        /// Initial Idle Time is the amount of time the worker sits between opening the document 
        /// and before they type inside it.
        /// </summary>
        public TimeSpan? InitialIdleTime
        {
            get { return this._InitialIdleTime; }
            set
            {
                if (this._InitialIdleTime != value)
                {
                    this._InitialIdleTime = value;
                    OnPropertyChanged("InitialIdleTime");
                }
            }
        }

        private TimeSpan? _TotalIdleTime;
        /// <summary>
        /// Total Idle Time is the amount of total time the worker is not typing, but still has the document open
        /// </summary>
        public TimeSpan? TotalIdleTime
        {
            get { return this._TotalIdleTime; }
            set
            {
                if (this._TotalIdleTime != value)
                {
                    this._TotalIdleTime = value;
                    OnPropertyChanged("TotalIdleTime");
                }
            }
        }

        private TimeSpan? _TotalActiveTime;
        /// <summary>
        /// Total Active Time is the amount of time a user actually spends typing in a document
        /// </summary>
        public TimeSpan? TotalActiveTime
        {
            get { return this._TotalActiveTime; }
            set
            {
                if (this._TotalActiveTime != value)
                {
                    this._TotalActiveTime = value;
                    OnPropertyChanged("TotalActiveTime");
                }
            }
        }

		/// <summary>
		/// Part of the demographics group, which is copied only under CopyDemographics.
		/// </summary>
		private string _Description;
		public string Description
		{
			get { return this._Description; }
			set
			{
				if (this._Description != value)
				{
					this._Description = value;
					OnPropertyChanged("Description");
				}
			}
		}

		private DateTimeOffset? _AdmitDate;
		public DateTimeOffset? AdmitDate
		{
			get { return this._AdmitDate; }
			set
			{
				if (this._AdmitDate != value)
				{
					this._AdmitDate = value;
					OnPropertyChanged("AdmitDate");
				}
			}
		}

		private DateTimeOffset? _DischargeDate;
		public DateTimeOffset? DischargeDate
		{
			get { return this._DischargeDate; }
			set
			{
				if (this._DischargeDate != value)
				{
					this._DischargeDate = value;
					OnPropertyChanged("DischargeDate");
				}
			}
		}

		private string _AccountNumber;
		public string AccountNumber
		{
			get { return this._AccountNumber; }
			set
			{
				if (this._AccountNumber != value)
				{
					this._AccountNumber = value;
					OnPropertyChanged("AccountNumber");
				}
			}
		}

		private string _Bed;
		public string Bed
		{
			get { return this._Bed; }
			set
			{
				if (this._Bed != value)
				{
					this._Bed = value;
					OnPropertyChanged("Bed");
				}
			}
		}

		private string _Floor;
		public string Floor
		{
			get { return this._Floor; }
			set
			{
				if (this._Floor != value)
				{
					this._Floor = value;
					OnPropertyChanged("Floor");
				}
			}
		}

		private string _PatientLocation;
		public string PatientLocation
		{
			get { return this._PatientLocation; }
			set
			{
				if (this._PatientLocation != value)
				{
					this._PatientLocation = value;
					OnPropertyChanged("PatientLocation");
				}
			}
		}

		/// <summary>
		/// Under CopyDemographics a clone gets Dictation?.Clone(), so a null source stays null;
		/// without the flag the clone gets null.
		/// </summary>
		private Dictation _Dictation;
		public Dictation Dictation
		{
			get { return this._Dictation; }
			set
			{
				if (this._Dictation != value)
				{
					this._Dictation = value;
					OnPropertyChanged("Dictation");
				}
			}
		}

        /// <summary>
        /// A clone starts with AudioPlayed false but AudioPlayedFully null, so the two read
        /// differently until set.
        /// </summary>
        private bool? _AudioPlayed;
        public bool? AudioPlayed
        {
            get { return this._AudioPlayed; }
            set
            {
                if (this._AudioPlayed != value)
                {
                    this._AudioPlayed = value;
                    OnPropertyChanged("AudioPlayed");
                }
            }
        }

        private bool? _AudioPlayedFully;
        public bool? AudioPlayedFully
        {
            get { return this._AudioPlayedFully; }
            set
            {
                if (this._AudioPlayedFully != value)
                {
                    this._AudioPlayedFully = value;
                    OnPropertyChanged("AudioPlayedFully");
                }
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised through OnPropertyChanged for every real value change, and for Add, Remove and
        /// Reset edits in PatientOrders.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(String propertyName)
        {
            // The delegate is copied to a local first, so a subscriber removing itself between the
            // null check and the call cannot leave a null to invoke.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

			// Runs after subscribers have been notified. For example, if AppointmentDate goes from
			// a date to null, handlers first hear AppointmentDate; then assigning null to
			// AppointmentTime raises AppointmentTime if it held a value.
			if(propertyName == nameof(AppointmentDate))
			{
				if (!AppointmentDate.HasValue)
				{
					AppointmentTime = default(DateTime?);
				}

			}
        }

		private void PatientOrders_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Add, Remove and Reset raise a PatientOrders notification; Replace and Move do not,
			// so swapping one order for another in place raises nothing here.
			if ((e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add) ||
				(e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove) ||
				(e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset))
			{
				OnPropertyChanged("PatientOrders");
			}	
		}

        #endregion

		/// <summary>
		/// Produces a copy of the Job 
		/// </summary>
		public async Task<Job> CloneAsync(CloneOptions options)
		{
			// Fields set in this initializer are the same for every clone whatever the options;
			// the flag blocks below then copy or reset the rest. The setters raise PropertyChanged
			// on the new Job, which has no subscribers yet.
			Job newJob = new Job()
			{
				ParentLocalId = this.LocalId,
				Client = Client,
				ClientURL = ClientURL,
				TranscriptionContentType = TranscriptionContentType,
				OriginalTranscriptionID = TranscriptionID ?? OriginalTranscriptionID,
				AppendTranscriptionID = null,
				CorrectionTranscriptionID = CorrectionTranscriptionID,
				HeaderConfiguration = HeaderConfiguration,
				HeaderConfigurationURL = HeaderConfigurationURL,
				DueDate = DueDate,
				QARatingSettings = null,
				DictationURL = null,
				CorrectionDictationURL = null,
				EditMediaURL = null,
				TranscriptionID = null,
				IsDone = false,

				TranscriptionURL = null,
				QAProgramURL = null,
				QAFeedbackRatings = null,
				
				IsFirstLoad = true,
				IsLocked = false,
				IsMarkedForClientReview = IsMarkedForClientReview,
				IsMarkedForQA = IsMarkedForQA,
				IsModified = false,
				MTNotesEntry = null,
				Priority = Priority,
				TrainingProgram = TrainingProgram,
				TrainingLesson = TrainingLesson,
				Comments = Comments,
                WasSplit = false,
                IsSplit = false,
                PoolSettings = (this.PoolSettings == null ? null : this.PoolSettings.Clone()),
				InitialIdleTime = TimeSpan.Zero,
				TotalActiveTime = TimeSpan.Zero,
				TotalIdleTime = TimeSpan.Zero,

				AudioPlayed = false,
				AudioPlayedFully = null
			};

			// Each flag is tested independently with HasFlag, so any combination is allowed; a
			// flag absent from options leaves its fields at their reset values.
			if (options.HasFlag(CloneOptions.CopyBasicClassification))
			{
				newJob.Author = Author;
				newJob.DocumentType = DocumentType;
				newJob.Location = Location;
			}

			if (options.HasFlag(CloneOptions.CopyDemographics))
			{
				// If the source has a time but no date, the time is still copied: the new Job's
				// date is already null, so assigning null raises nothing and the clearing rule
				// never fires.
				newJob.AppointmentDate = AppointmentDate;
				newJob.AppointmentTime = AppointmentTime;
				newJob.OrderNumber = OrderNumber;
				newJob.UserField1 = UserField1;
				newJob.UserField2 = UserField2;
				newJob.UserField3 = UserField3;
				newJob.UserField4 = UserField4;
				newJob.UserField5 = UserField5;
				newJob.PatientLetter = PatientLetter;
				newJob.Description = Description;
				newJob.AdmitDate = AdmitDate;
				newJob.DischargeDate = DischargeDate;
				newJob.AccountNumber = AccountNumber;
				newJob.Bed = Bed;
				newJob.Floor = Floor;
				newJob.PatientLocation = PatientLocation;
				newJob.Dictation = Dictation?.Clone();
			}
			else
			{
                // These fields are already null in a new Job, so the assignments change nothing
                // and raise no notifications.
                newJob.OrderNumber = null;
                newJob.UserField1 = null;
                newJob.UserField2 = null;
                newJob.UserField3 = null;
                newJob.UserField4 = null;
                newJob.UserField5 = null;
                newJob.PatientLetter = null;
                newJob.Description = null;
				newJob.AdmitDate = null;
                newJob.DischargeDate = null;
                newJob.AccountNumber = null;
                newJob.Bed = null;
                newJob.Floor = null;
                newJob.PatientLocation = null;
				newJob.Dictation = null;
			}

			if (options.HasFlag(CloneOptions.CopyWorkflowOverride))
			{
				newJob.WorkflowOverride = WorkflowOverride;
			}
			else
			{
				newJob.WorkflowOverride = null;
			}

			if (options.HasFlag(CloneOptions.CopyAssociates))
			{
				// Each element goes through its own Clone into a new list, unlike Authenticators
				// below.
				newJob.Associates = Associates == null ? null : Associates.Select(i => i.Clone()).ToList();
			}
			else
			{
				newJob.Associates = null;
			}


			if (options.HasFlag(CloneOptions.CopySignatures))
			{
				// Constructing a List from another collection copies references, so both jobs
				// share the same Authenticator objects.
				newJob.Authenticators = Authenticators == null ? null : new List<Authenticator>(Authenticators);
			}
			else
			{
				newJob.Authenticators = null;
			}


			if (options.HasFlag(CloneOptions.CopyDiscreteData))
			{
				newJob.DiscreteDataFields = DiscreteDataFields == null ? null : DiscreteDataFields.Select(i => i.Clone()).ToList();
			}
			else
			{
				newJob.DiscreteDataFields = null;
			}


			if (options.HasFlag(CloneOptions.CopyTags))
			{
				// The new collection holds the same Uri objects, and a null source Tags yields an
				// empty collection. Without the flag, Tags becomes null, replacing the
				// constructor's empty collection.
				newJob.Tags = new ObservableCollection<Uri>(Tags == null ? Enumerable.Empty<Uri>().ToList() : Tags.ToList());
			}
			else
			{
				newJob.Tags = null;
			}

			if (options.HasFlag(CloneOptions.CopyPatient))
			{
				// The clone always ends up with a Patient object: a Clone of the source's, or a
				// fresh Patient when the source has none or the flag is off.
				newJob.Patient = Patient == null ? new Patient() : Patient.Clone();
			}
			else
			{
				newJob.Patient = new Patient();
			}


			if (options.HasFlag(CloneOptions.CopyTranscription))
			{
				newJob.HasTranscription = HasTranscription;
				newJob.AutoTextCharacters = AutoTextCharacters;
				newJob.TemplateQTVisibleCharacters = TemplateQTVisibleCharacters;
				newJob.TemplateQTNonVisibleCharacters = TemplateQTNonVisibleCharacters;

				// The document passes through a temporary stream. SaveDocumentAsync writes into it
				// and leaves it at its end, so the position is reset before LoadDocumentAsync,
				// which also seeks to 0 itself. This sets the clone's HasDocument true even when
				// the source buffer was empty.
				using (MemoryStream documentStream = new MemoryStream())
				{
					await SaveDocumentAsync(documentStream);
					documentStream.Position = 0;
					await newJob.LoadDocumentAsync(documentStream);
				}
			}
			else
			{
				// Without the flag, the clone's document buffer stays empty and HasDocument stays
				// false.
				newJob.HasTranscription = false;
				newJob.AutoTextCharacters = 0;
				newJob.TemplateQTVisibleCharacters = 0;
				newJob.TemplateQTNonVisibleCharacters = 0;
			}

			if (options.HasFlag(CloneOptions.CopyDictation))
			{
				newJob.DateDictated = DateDictated;
				newJob.DateDictationReceived = DateDictationReceived;
				newJob.DictationIndex = DictationIndex;
				newJob.DictationMediaType = DictationMediaType;
				newJob.DictationLength = DictationLength;
				newJob.DictationMaxPlaybackPosition = DictationMaxPlaybackPosition;

				// GetDictationStream may return null. A using statement over null disposes
				// nothing, and the null check skips the load, so the clone's dictation buffer
				// stays null.
				using (Stream dictationStream = GetDictationStream())
				{
					if (dictationStream != null)
					{
						// The copy is already at position 0, which matters because
						// LoadDictationAsync copies from the current position.
						await newJob.LoadDictationAsync(dictationStream);
					}
				}
			}
			else
			{
				// These match a new Job's defaults, so no notifications are raised.
				newJob.DateDictated = default(DateTime?);
				newJob.DateDictationReceived = default(DateTimeOffset?);
				newJob.DictationIndex = default(TimeSpan?);
				newJob.DictationMediaType = null;
				newJob.DictationLength = default(TimeSpan?);
				newJob.DictationMaxPlaybackPosition = default(TimeSpan?);
			}

			
			if (options.HasFlag(CloneOptions.CopyCorrectionDictation))
			{
				newJob.CorrectionDictationMediaType = CorrectionDictationMediaType;
				newJob.CorrectionDictationLength = CorrectionDictationLength;

				// Same pattern for the correction audio. A successful load also sets the clone's
				// HasCorrectionDictation true; otherwise it stays false.
				using (Stream dictationStream = GetCorrectDictationStream())
				{
					if (dictationStream != null)
					{
						await newJob.LoadCorrectionDictationAsync(dictationStream);
					}
				}
			}
			else
			{
				newJob.CorrectionDictationMediaType = null;
				newJob.CorrectionDictationLength = default(TimeSpan?);
			}


			if (options.HasFlag(CloneOptions.CopyArtifacts))
			{
				// Assigning through the PatientOrders setter subscribes the clone to its own new
				// collection, and each order is passed through Clone into that collection.
				newJob.PatientOrders = PatientOrders == null ? null : new ObservableCollection<PatientOrder>(PatientOrders.Select(i => i.Clone()));
				newJob.PatientVisit = PatientVisit == null ? null : PatientVisit.Clone();
			}
			else
			{
				newJob.PatientOrders = null;
				newJob.PatientVisit = null;
			}
			
			// The returned Job has its own LocalId and no listeners yet, and its buffers are
			// separate copies of the source's where the options asked for them.
			return newJob;
		}
    }
}
