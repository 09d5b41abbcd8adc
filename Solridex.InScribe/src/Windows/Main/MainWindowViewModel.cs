/*
 * Holds the main window's displayed state and commands as change-notifying properties. Each one
 * has a private backing field and is written through SetProperty, which compares the old and new
 * value with the type's default equality and raises PropertyChanged only on a real change.
 * CurrentJob's setter is the one that does more: a real change also announces HasCurrentJob, which
 * is computed from the same field and has no setter. The constructor creates the job list, the
 * current job's collections and QARatings as empty instances; every other collection, view source,
 * child view model and command starts null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Localization.Entities;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The main window's state and commands. The window's fragments fill the state; the commands
    /// are created by InitializeCommandBindings (MainWindow.CommandBindings) through CreateCommand, and the
    /// ribbon binds to them, so every property raises PropertyChanged (the command flows and the
    /// download loop's PropertyChangedAsync wait on it too).
    /// </summary>
    public class MainWindowViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields start at their type defaults: false for bool, 0 for numbers,
        /// TimeSpan.Zero for times, and null for strings, nullable values, brushes, view models and
        /// commands.
        /// </summary>
        private string _ApplicationTitle;
        private string _SystemName;
        private string _SessionUserName;
        private int? _SessionUserId;
        private bool _IsSessionValid;
        private bool _IsSessionTrainingMode;
        /// <summary>
        /// A nullable bool keeps null (not yet known) distinct from false. Going from null to false
        /// is a change and raises PropertyChanged.
        /// </summary>
        private bool? _CanViewPool;
        /// <summary>
        /// Null until a count is first written. The pool refresh writes this only with a received
        /// count, so it never sets it back to null.
        /// </summary>
        private int? _PoolCount;
        /// <summary>
        /// The feedback tick writes whatever the reply holds, including null, so this can go from a
        /// number back to null.
        /// </summary>
        private int? _FeedbackCount;
        private bool _HidePoolCount;
        /// <summary>
        /// The download tick reads this on every tick; the timer keeps running while it is true.
        /// </summary>
        private bool _DownloadsStopped;
        private bool _IsProgressActive;
        private double _ProgressPercent;
        private TranscriptionCountsViewModel _TranscriptionCounts;
        private WindowConfigurationViewModel _WindowConfiguration;
        private LocalizedStrings _LocalizedStrings;
        private ClientLabelsViewModel _Labels;
        private FunctionKeysViewModel _FunctionKeys;
        private ShortcutKeysViewModel _ShortcutKeys;
        /// <summary>
        /// Starts at 0, not at any entry of ZoomLevels. Nothing here keeps the two in step.
        /// </summary>
        private double _ZoomLevel;
        private ObservableCollection<NameDoubleValueViewModel> _ZoomLevels;
        private bool _EnableSpellcheckAsYouType;
        private SolidColorBrush _FocusedControlLabelBrush;
        private bool _ShowActivateEmailVerification;
        private string _ActivateEmailVerificationMessage;
        private ICommand _ActivateEmailVerification;
        private bool _HasPromptedForEmailVerification;
        /// <summary>
        /// One of the seven collections the constructor creates; the other lists stay null until
        /// assigned.
        /// </summary>
        private ObservableCollection<AvailableJobViewModel> _AvailableJobs;
        /// <summary>
        /// HasCurrentJob reads this field directly, so it has no backing field of its own.
        /// </summary>
        private Job _CurrentJob;
        private bool _IsEditingEnabled;
        private bool _IsCopyPriorTranscriptionAsQTEnabled;
        private bool _IsASR;
        private bool _ShowDocumentTypesByDescription;
        private ObservableCollection<DocumentTypeViewModel> _DocumentTypes;
        private ObservableCollection<LocationViewModel> _Locations;
        private ObservableCollection<AuthorViewModel> _Authors;
        private ObservableCollection<PatientLetterViewModel> _PatientLetters;
        private CollectionViewSource _DocumentTypesCollectionViewSource;
        private CollectionViewSource _LocationsCollectionViewSource;
        private CollectionViewSource _AuthorsCollectionViewSource;
        private CollectionViewSource _PatientLettersCollectionViewSource;
        private ObservableCollection<AssociateTypeViewModel> _AssociateTypes;
        private ObservableCollection<AssociateViewModel> _CurrentJobAssociates;
        private AssociateViewModel _SelectedCurrentAssociate;
        private string _AvailableAssociateName;
        private ObservableCollection<AuthenticatorViewModel> _AvailableAuthenticators;
        private ObservableCollection<AuthenticatorViewModel> _CurrentJobAuthenticators;
        private AuthenticatorViewModel _SelectedAuthenticator;
        private AuthenticatorViewModel _SelectedAvailableAuthenticator;
        private ObservableCollection<CommentTagViewModel> _AvailableCommentTags;
        private ObservableCollection<CommentTagViewModel> _CurrentJobCommentTags;
        private CommentTagViewModel _SelectedAvailableCommentTag;
        private CommentTagViewModel _SelectedCurrentCommentTag;
        private ObservableCollection<FieldViewModel> _CurrentJobDiscreteDataFields;
        private FieldViewModel _SelectedDiscreteDataField;
        private ObservableCollection<AutoTextFileViewModel> _AutoTextItems;
        /// <summary>
        /// A string, while AutoTextItems holds AutoTextFileViewModel items. The selection is kept
        /// as text, not as an item of that list.
        /// </summary>
        private string _SelectedAutoTextItem;
        private ObservableCollection<AutoTextFileViewModel> _CannedComments;
        private string _SelectedCannedComment;
        private bool? _ShowRatingsTab;
        private ObservableCollection<QARatingTreeViewModel> _QARatings;
        private QARatingTreeViewModel _SelectedQARating;
        private ObservableCollection<QAFeedbackRatingViewModel> _CurrentJobQAFeedbackRatings;
        private bool _ShowOrders;
        private bool _IsOrderTabVisible;
        private bool _IsOrderGridVisible;
        private bool _CanUseMediaControls;
        private bool _IsCorrectionPlayback;
        private bool _UseGlobalFootPedals;
        private bool _UseToggleForFootPedalPlay;
        private TimeSpan _DictationPosition;
        private TimeSpan _DictationDuration;
        /// <summary>
        /// A decimal, so values that differ only in trailing zeros compare equal; see the property
        /// below.
        /// </summary>
        private decimal _DictationSpeed;
        private decimal _DictationVolume;
        private int _RewindIntervalInSeconds;
        private int _FastForwardIntervalInSeconds;
        private ICommand _Exit;
        private ICommand _ExplorePersonalFiles;
        private ICommand _BackupPersonalFiles;
        private ICommand _RestorePersonalFiles;
        private ICommand _PreviewTranscription;
        private ICommand _KnowledgeBase;
        private ICommand _InScribeWebsite;
        private ICommand _AboutInScribe;
        private ICommand _Support;
        private ICommand _FixEditorLag;
        private ICommand _Save;
        private ICommand _StopDownloads;
        private ICommand _MarkDictationIndex;
        private ICommand _InsertDictationIndex;
        private ICommand _JumpToDictationIndex;
        private ICommand _ClearDictationIndex;
        private ICommand _SetPlaybackRate;
        private ICommand _SetPlaybackRateToNormal;
        private ICommand _SetPlaybackRateFaster;
        private ICommand _SetPlaybackRateSlower;
        private ICommand _SetVolume;
        private ICommand _SetVolumeLouder;
        private ICommand _SetVolumeSofter;
        private ICommand _ToggleCorrectionPlayback;
        private ICommand _MoveVoiceToEditCursor;
        private ICommand _AttachVoiceCursorToEditCursor;
        private ICommand _Find;
        private ICommand _Replace;
        private ICommand _NewTranscription;
        private ICommand _MarkForReview;
        private ICommand _MarkForQA;
        private ICommand _LockTranscription;
        private ICommand _CopyTranscription;
        private ICommand _CopyDictation;
        private ICommand _CopyDictationAndHeader;
        private ICommand _SplitTranscription;
        private ICommand _InvalidateTranscription;
        private ICommand _RepoolTranscription;
        private ICommand _SpellCheck;
        private ICommand _CompleteTranscription;
        private ICommand _SelectNextJob;
        private ICommand _SelectPreviousJob;
        private ICommand _UploadJobs;
        private ICommand _DownloadNextJob;
        private ICommand _FindExistingTranscription;
        private ICommand _ClearRemainingFields;
        private ICommand _JumpToNextField;
        private ICommand _EditPatient;
        private ICommand _SearchPatientsByName;
        private ICommand _SearchPatientsByFullName;
        private ICommand _InsertProblemList;
        private ICommand _EditProblemList;
        private ICommand _ViewPriorTranscriptions;
        private ICommand _ShowAutoText;
        private ICommand _GetDictationTemplates;
        private ICommand _GetDocumentTemplates;
        private ICommand _SearchPatientsByID;
        private ICommand _SearchAppointmentsByAuthor;
        private ICommand _SearchAppointmentsByPatient;
        private ICommand _SearchAppointmentsByOrderNumber;
        private ICommand _InsertAuthor;
        private ICommand _ShowTranscriptionLog;
        private ICommand _Jump;
        private ICommand _ResetPanelSizes;
        private ICommand _ShowPool;
        private ICommand _ConfigureFootPedal;
        private ICommand _ViewFeedback;
        private ICommand _DecreaseEditorZoomLevel;
        private ICommand _IncreaseEditorZoomLevel;
        private ICommand _SetDefaultZoomLevel;
        private ICommand _ShowCharacterMap;
        private ICommand _GetCharacterCount;
        private ICommand _ShowDictationDetails;
        private ICommand _ShowMTNotes;
        private ICommand _ShowShortcutKeyList;
        private ICommand _MaximizeEditor;
        private ICommand _SetEditorZoomLevel;
        private ICommand _ClearPatientLetter;
        private ICommand _ShowOptions;
        private ICommand _ListDocumentTypesByDescriptionChanged;
        private ICommand _SelectTrainingLessons;
        private ICommand _AuthorChanged;
        private ICommand _LocationChanged;
        private ICommand _DocumentTypeChanged;
        private ICommand _AppendByTID;
        private ICommand _OpenBenchMarkKBWebsite;
        private ICommand _QARatingNotesChanged;
        private ICommand _AddQARating;
        private ICommand _RemoveQARating;
        private ICommand _SelectQARating;
        private ICommand _AddOrSelectQARating;
        private ICommand _JumpToEditor;
        private ICommand _JumpToPatientID;
        private ICommand _JumpToPatientName;
        private ICommand _JumpToGender;
        private ICommand _JumpToBirthdate;
        private ICommand _JumpToAppointmentDate;
        private ICommand _JumpToOrderNumber;
        private ICommand _JumpToAuthor;
        private ICommand _JumpToDocumentType;
        private ICommand _JumpToLocation;
        private ICommand _JumpToPatientLetter;
        private ICommand _JumpToUserField1;
        private ICommand _JumpToUserField2;
        private ICommand _JumpToUserField3;
        private ICommand _JumpToUserField4;
        private ICommand _JumpToUserField5;
        private ICommand _JumpToAssociates;
        private ICommand _JumpToSignatures;
        private ICommand _JumpToCommentTags;
        private ICommand _JumpToComments;
        private ICommand _JumpToRatings;
        private ICommand _JumpToFirstDataCommand;
        private ICommand _ClearComments;
        private ICommand _ShowDiscreteData;
        private ICommand _InsertCannedComment;
        private ICommand _InsertAutoText;
        private ICommand _OnFocusComments;
        private ICommand _AddCommentTag;
        private ICommand _DeleteCommentTag;
        private ICommand _OnFocusCommentTags;
        private ICommand _EditDiscreteData;
        private ICommand _DeleteDiscreteData;
        private ICommand _ShowComments;
        private ICommand _OnFocusDiscreteData;
        private ICommand _RestartDictation;
        private ICommand _Play;
        private ICommand _Pause;
        private ICommand _Stop;
        private ICommand _Rewind;
        private ICommand _FastForward;
        private ICommand _AddCC;
        private ICommand _DeleteCC;
        private ICommand _InsertToWhom;
        private ICommand _EditCC;
        private ICommand _MakeAssociatePrimary;
        private ICommand _CreatePatientAssociate;
        private ICommand _SearchAssociateByFullName;
        private ICommand _OnFocusAssociates;
        private ICommand _AddAuthenticator;
        private ICommand _DeleteAuthenticator;
        private ICommand _MoveAuthenticatorUp;
        private ICommand _MoveAuthenticatorDown;
        private ICommand _OnFocusAuthenticators;
        private ICommand _LoadJobFromDisk;

        /// <summary>
        /// The job list and the current job's lists start empty: the job's items are added to
        /// them when it is activated and cleared when it is deactivated.
        /// </summary>
        public MainWindowViewModel()
        {
            // Created here so bindings and the activation code can add items without a null check.
            // Replacing the instance later raises PropertyChanged; adding or removing items raises
            // only CollectionChanged.
            this._AvailableJobs = new ObservableCollection<AvailableJobViewModel>();
            // The current job's associates start empty. SelectedCurrentAssociate is not tied to
            // this list and is not cleared with it.
            this._CurrentJobAssociates = new ObservableCollection<AssociateViewModel>();
            // Only the current job's authenticators are created here; AvailableAuthenticators
            // stays null until assigned.
            this._CurrentJobAuthenticators = new ObservableCollection<AuthenticatorViewModel>();
            // The current job's discrete data fields start empty; SelectedDiscreteDataField is
            // kept separately.
            this._CurrentJobDiscreteDataFields = new ObservableCollection<FieldViewModel>();
            // The current job's QA feedback ratings start empty.
            this._CurrentJobQAFeedbackRatings = new ObservableCollection<QAFeedbackRatingViewModel>();
            // Only the current job's comment tags are created here; AvailableCommentTags stays
            // null until assigned.
            this._CurrentJobCommentTags = new ObservableCollection<CommentTagViewModel>();
            // QARatings is the one list created here that is not specific to the current job;
            // SelectedQARating starts null.
            this._QARatings = new ObservableCollection<QARatingTreeViewModel>();
        }

        #region State

        /// <summary>
        /// Strings compare by value with ordinal, case-sensitive equality. Assigning "Main" twice
        /// raises once, while "Main" then "main" raises twice.
        /// </summary>
        public string ApplicationTitle
        {
            get { return _ApplicationTitle; }
            set { SetProperty(ref _ApplicationTitle, value, nameof(ApplicationTitle)); }
        }

        public string SystemName
        {
            get { return _SystemName; }
            set { SetProperty(ref _SystemName, value, nameof(SystemName)); }
        }

        public string SessionUserName
        {
            get { return _SessionUserName; }
            set { SetProperty(ref _SessionUserName, value, nameof(SessionUserName)); }
        }

        /// <summary>
        /// Null and 0 are different values here, so setting 0 after null raises PropertyChanged.
        /// </summary>
        public int? SessionUserId
        {
            get { return _SessionUserId; }
            set { SetProperty(ref _SessionUserId, value, nameof(SessionUserId)); }
        }

        /// <summary>
        /// Defaults to false, so assigning false before any session has been set raises nothing.
        /// </summary>
        public bool IsSessionValid
        {
            get { return _IsSessionValid; }
            set { SetProperty(ref _IsSessionValid, value, nameof(IsSessionValid)); }
        }

        public bool IsSessionTrainingMode
        {
            get { return _IsSessionTrainingMode; }
            set { SetProperty(ref _IsSessionTrainingMode, value, nameof(IsSessionTrainingMode)); }
        }

        /// <summary>
        /// This is the view's copy of the permission; ResetPoolTimer reads
        /// CompanyUserSettings.CanViewPool, not this property.
        /// </summary>
        public bool? CanViewPool
        {
            get { return _CanViewPool; }
            set { SetProperty(ref _CanViewPool, value, nameof(CanViewPool)); }
        }

        /// <summary>
        /// The pool refresh sets this only when a reply has content. For example, after 12 a failed
        /// or empty refresh leaves 12 and raises nothing.
        /// </summary>
        public int? PoolCount
        {
            get { return _PoolCount; }
            set { SetProperty(ref _PoolCount, value, nameof(PoolCount)); }
        }

        /// <summary>
        /// The feedback tick assigns the reply's count directly; a reply without content sets null,
        /// which raises if a number was shown.
        /// </summary>
        public int? FeedbackCount
        {
            get { return _FeedbackCount; }
            set { SetProperty(ref _FeedbackCount, value, nameof(FeedbackCount)); }
        }

        /// <summary>
        /// Independent of PoolCount: neither setter touches the other, and hiding the count does
        /// not stop the pool timer.
        /// </summary>
        public bool HidePoolCount
        {
            get { return _HidePoolCount; }
            set { SetProperty(ref _HidePoolCount, value, nameof(HidePoolCount)); }
        }

        /// <summary>
        /// Setting this only records the flag. The download timer keeps running, and the next tick
        /// reads the new value.
        /// </summary>
        public bool DownloadsStopped
        {
            get { return _DownloadsStopped; }
            set { SetProperty(ref _DownloadsStopped, value, nameof(DownloadsStopped)); }
        }

        /// <summary>
        /// Independent of ProgressPercent. Turning progress off does not reset the percent.
        /// </summary>
        public bool IsProgressActive
        {
            get { return _IsProgressActive; }
            set { SetProperty(ref _IsProgressActive, value, nameof(IsProgressActive)); }
        }

        /// <summary>
        /// No range check is made, so values below 0 or above 100 are stored as given. Double
        /// equality treats NaN as equal to NaN, so assigning NaN twice raises once.
        /// </summary>
        public double ProgressPercent
        {
            get { return _ProgressPercent; }
            set { SetProperty(ref _ProgressPercent, value, nameof(ProgressPercent)); }
        }

        /// <summary>
        /// A child view model compared by its type's Equals, which is reference equality unless
        /// that type overrides it. Changes inside it raise nothing on this class.
        /// </summary>
        public TranscriptionCountsViewModel TranscriptionCounts
        {
            get { return _TranscriptionCounts; }
            set { SetProperty(ref _TranscriptionCounts, value, nameof(TranscriptionCounts)); }
        }

        public WindowConfigurationViewModel WindowConfiguration
        {
            get { return _WindowConfiguration; }
            set { SetProperty(ref _WindowConfiguration, value, nameof(WindowConfiguration)); }
        }

        /// <summary>
        /// Replacing the strings object raises one notification for LocalizedStrings; bindings into
        /// its members rely on that object's own notifications.
        /// </summary>
        public LocalizedStrings LocalizedStrings
        {
            get { return _LocalizedStrings; }
            set { SetProperty(ref _LocalizedStrings, value, nameof(LocalizedStrings)); }
        }

        public ClientLabelsViewModel Labels
        {
            get { return _Labels; }
            set { SetProperty(ref _Labels, value, nameof(Labels)); }
        }

        public FunctionKeysViewModel FunctionKeys
        {
            get { return _FunctionKeys; }
            set { SetProperty(ref _FunctionKeys, value, nameof(FunctionKeys)); }
        }

        public ShortcutKeysViewModel ShortcutKeys
        {
            get { return _ShortcutKeys; }
            set { SetProperty(ref _ShortcutKeys, value, nameof(ShortcutKeys)); }
        }

        /// <summary>
        /// No range is enforced: 0 (the default) or any negative value is stored as given.
        /// </summary>
        public double ZoomLevel
        {
            get { return _ZoomLevel; }
            set { SetProperty(ref _ZoomLevel, value, nameof(ZoomLevel)); }
        }

        /// <summary>
        /// Not created by the constructor, so it is null until a list of zoom levels is assigned.
        /// </summary>
        public ObservableCollection<NameDoubleValueViewModel> ZoomLevels
        {
            get { return _ZoomLevels; }
            set { SetProperty(ref _ZoomLevels, value, nameof(ZoomLevels)); }
        }

        public bool EnableSpellcheckAsYouType
        {
            get { return _EnableSpellcheckAsYouType; }
            set { SetProperty(ref _EnableSpellcheckAsYouType, value, nameof(EnableSpellcheckAsYouType)); }
        }

        /// <summary>
        /// A SolidColorBrush is a DependencyObject, whose equality is by reference, so assigning a
        /// new brush of the same colour still raises PropertyChanged.
        /// </summary>
        public SolidColorBrush FocusedControlLabelBrush
        {
            get { return _FocusedControlLabelBrush; }
            set { SetProperty(ref _FocusedControlLabelBrush, value, nameof(FocusedControlLabelBrush)); }
        }

        /// <summary>
        /// The flag, the message and the command for email verification are three separate
        /// properties; setting one does not set the others.
        /// </summary>
        public bool ShowActivateEmailVerification
        {
            get { return _ShowActivateEmailVerification; }
            set { SetProperty(ref _ShowActivateEmailVerification, value, nameof(ShowActivateEmailVerification)); }
        }

        public string ActivateEmailVerificationMessage
        {
            get { return _ActivateEmailVerificationMessage; }
            set { SetProperty(ref _ActivateEmailVerificationMessage, value, nameof(ActivateEmailVerificationMessage)); }
        }

        public ICommand ActivateEmailVerification
        {
            get { return _ActivateEmailVerification; }
            set { SetProperty(ref _ActivateEmailVerification, value, nameof(ActivateEmailVerification)); }
        }

        /// <summary>
        /// Only stores the flag; nothing in this class reads it.
        /// </summary>
        public bool HasPromptedForEmailVerification
        {
            get { return _HasPromptedForEmailVerification; }
            set { SetProperty(ref _HasPromptedForEmailVerification, value, nameof(HasPromptedForEmailVerification)); }
        }

        /// <summary>
        /// A new collection instance raises PropertyChanged even when it holds the same jobs.
        /// </summary>
        public ObservableCollection<AvailableJobViewModel> AvailableJobs
        {
            get { return _AvailableJobs; }
            set { SetProperty(ref _AvailableJobs, value, nameof(AvailableJobs)); }
        }

        /// <summary>
        /// The active job (null while none is active); HasCurrentJob follows it.
        /// </summary>
        public Job CurrentJob
        {
            get { return _CurrentJob; }
            set
            {
                // SetProperty's result gates the extra notification, so reassigning the same job
                // raises neither CurrentJob nor HasCurrentJob.
                if (SetProperty(ref _CurrentJob, value, nameof(CurrentJob)))
                {
                    // CurrentJob is announced first and HasCurrentJob second. The field is already
                    // written, so a handler of either event reads the new state.
                    OnPropertyChanged(nameof(HasCurrentJob));
                }
            }
        }

        public bool HasCurrentJob
        {
            // Computed on every read with no setter. For example, setting CurrentJob to null makes
            // this false and raises its notification through the CurrentJob setter.
            get { return _CurrentJob != null; }
        }

        public bool IsEditingEnabled
        {
            get { return _IsEditingEnabled; }
            set { SetProperty(ref _IsEditingEnabled, value, nameof(IsEditingEnabled)); }
        }

        public bool IsCopyPriorTranscriptionAsQTEnabled
        {
            get { return _IsCopyPriorTranscriptionAsQTEnabled; }
            set { SetProperty(ref _IsCopyPriorTranscriptionAsQTEnabled, value, nameof(IsCopyPriorTranscriptionAsQTEnabled)); }
        }

        public bool IsASR
        {
            get { return _IsASR; }
            set { SetProperty(ref _IsASR, value, nameof(IsASR)); }
        }

        /// <summary>
        /// Setting this does not run the ListDocumentTypesByDescriptionChanged command, and it does
        /// not touch the document type list or its view source.
        /// </summary>
        public bool ShowDocumentTypesByDescription
        {
            get { return _ShowDocumentTypesByDescription; }
            set { SetProperty(ref _ShowDocumentTypesByDescription, value, nameof(ShowDocumentTypesByDescription)); }
        }

        /// <summary>
        /// Starts null. Assigning a list here does not change DocumentTypesCollectionViewSource;
        /// each is set separately.
        /// </summary>
        public ObservableCollection<DocumentTypeViewModel> DocumentTypes
        {
            get { return _DocumentTypes; }
            set { SetProperty(ref _DocumentTypes, value, nameof(DocumentTypes)); }
        }

        public ObservableCollection<LocationViewModel> Locations
        {
            get { return _Locations; }
            set { SetProperty(ref _Locations, value, nameof(Locations)); }
        }

        public ObservableCollection<AuthorViewModel> Authors
        {
            get { return _Authors; }
            set { SetProperty(ref _Authors, value, nameof(Authors)); }
        }

        public ObservableCollection<PatientLetterViewModel> PatientLetters
        {
            get { return _PatientLetters; }
            set { SetProperty(ref _PatientLetters, value, nameof(PatientLetters)); }
        }

        /// <summary>
        /// CollectionViewSource is a DependencyObject compared by reference, so only a different
        /// instance raises.
        /// </summary>
        public CollectionViewSource DocumentTypesCollectionViewSource
        {
            get { return _DocumentTypesCollectionViewSource; }
            set { SetProperty(ref _DocumentTypesCollectionViewSource, value, nameof(DocumentTypesCollectionViewSource)); }
        }

        public CollectionViewSource LocationsCollectionViewSource
        {
            get { return _LocationsCollectionViewSource; }
            set { SetProperty(ref _LocationsCollectionViewSource, value, nameof(LocationsCollectionViewSource)); }
        }

        public CollectionViewSource AuthorsCollectionViewSource
        {
            get { return _AuthorsCollectionViewSource; }
            set { SetProperty(ref _AuthorsCollectionViewSource, value, nameof(AuthorsCollectionViewSource)); }
        }

        public CollectionViewSource PatientLettersCollectionViewSource
        {
            get { return _PatientLettersCollectionViewSource; }
            set { SetProperty(ref _PatientLettersCollectionViewSource, value, nameof(PatientLettersCollectionViewSource)); }
        }

        public ObservableCollection<AssociateTypeViewModel> AssociateTypes
        {
            get { return _AssociateTypes; }
            set { SetProperty(ref _AssociateTypes, value, nameof(AssociateTypes)); }
        }

        public ObservableCollection<AssociateViewModel> CurrentJobAssociates
        {
            get { return _CurrentJobAssociates; }
            set { SetProperty(ref _CurrentJobAssociates, value, nameof(CurrentJobAssociates)); }
        }

        /// <summary>
        /// Not checked to be a member of CurrentJobAssociates, and clearing that list does not
        /// clear this selection.
        /// </summary>
        public AssociateViewModel SelectedCurrentAssociate
        {
            get { return _SelectedCurrentAssociate; }
            set { SetProperty(ref _SelectedCurrentAssociate, value, nameof(SelectedCurrentAssociate)); }
        }

        public string AvailableAssociateName
        {
            get { return _AvailableAssociateName; }
            set { SetProperty(ref _AvailableAssociateName, value, nameof(AvailableAssociateName)); }
        }

        /// <summary>
        /// Starts null, unlike CurrentJobAuthenticators, which the constructor creates.
        /// </summary>
        public ObservableCollection<AuthenticatorViewModel> AvailableAuthenticators
        {
            get { return _AvailableAuthenticators; }
            set { SetProperty(ref _AvailableAuthenticators, value, nameof(AvailableAuthenticators)); }
        }

        public ObservableCollection<AuthenticatorViewModel> CurrentJobAuthenticators
        {
            get { return _CurrentJobAuthenticators; }
            set { SetProperty(ref _CurrentJobAuthenticators, value, nameof(CurrentJobAuthenticators)); }
        }

        /// <summary>
        /// Two separate selections: this one for the current job's authenticators, the next one for
        /// the available ones.
        /// </summary>
        public AuthenticatorViewModel SelectedAuthenticator
        {
            get { return _SelectedAuthenticator; }
            set { SetProperty(ref _SelectedAuthenticator, value, nameof(SelectedAuthenticator)); }
        }

        public AuthenticatorViewModel SelectedAvailableAuthenticator
        {
            get { return _SelectedAvailableAuthenticator; }
            set { SetProperty(ref _SelectedAvailableAuthenticator, value, nameof(SelectedAvailableAuthenticator)); }
        }

        /// <summary>
        /// Starts null, unlike CurrentJobCommentTags, which the constructor creates.
        /// </summary>
        public ObservableCollection<CommentTagViewModel> AvailableCommentTags
        {
            get { return _AvailableCommentTags; }
            set { SetProperty(ref _AvailableCommentTags, value, nameof(AvailableCommentTags)); }
        }

        public ObservableCollection<CommentTagViewModel> CurrentJobCommentTags
        {
            get { return _CurrentJobCommentTags; }
            set { SetProperty(ref _CurrentJobCommentTags, value, nameof(CurrentJobCommentTags)); }
        }

        /// <summary>
        /// The available and current comment-tag selections are independent; choosing one does not
        /// clear the other.
        /// </summary>
        public CommentTagViewModel SelectedAvailableCommentTag
        {
            get { return _SelectedAvailableCommentTag; }
            set { SetProperty(ref _SelectedAvailableCommentTag, value, nameof(SelectedAvailableCommentTag)); }
        }

        public CommentTagViewModel SelectedCurrentCommentTag
        {
            get { return _SelectedCurrentCommentTag; }
            set { SetProperty(ref _SelectedCurrentCommentTag, value, nameof(SelectedCurrentCommentTag)); }
        }

        /// <summary>
        /// Created empty by the constructor; SelectedDiscreteDataField is not required to be one of
        /// its items.
        /// </summary>
        public ObservableCollection<FieldViewModel> CurrentJobDiscreteDataFields
        {
            get { return _CurrentJobDiscreteDataFields; }
            set { SetProperty(ref _CurrentJobDiscreteDataFields, value, nameof(CurrentJobDiscreteDataFields)); }
        }

        public FieldViewModel SelectedDiscreteDataField
        {
            get { return _SelectedDiscreteDataField; }
            set { SetProperty(ref _SelectedDiscreteDataField, value, nameof(SelectedDiscreteDataField)); }
        }

        public ObservableCollection<AutoTextFileViewModel> AutoTextItems
        {
            get { return _AutoTextItems; }
            set { SetProperty(ref _AutoTextItems, value, nameof(AutoTextItems)); }
        }

        /// <summary>
        /// A string, not an AutoTextFileViewModel, so the selection is matched by text rather than
        /// by item.
        /// </summary>
        public string SelectedAutoTextItem
        {
            get { return _SelectedAutoTextItem; }
            set { SetProperty(ref _SelectedAutoTextItem, value, nameof(SelectedAutoTextItem)); }
        }

        public ObservableCollection<AutoTextFileViewModel> CannedComments
        {
            get { return _CannedComments; }
            set { SetProperty(ref _CannedComments, value, nameof(CannedComments)); }
        }

        /// <summary>
        /// Like SelectedAutoTextItem, a string selection over a list of AutoTextFileViewModel
        /// items.
        /// </summary>
        public string SelectedCannedComment
        {
            get { return _SelectedCannedComment; }
            set { SetProperty(ref _SelectedCannedComment, value, nameof(SelectedCannedComment)); }
        }

        /// <summary>
        /// A nullable bool: null, false and true are three distinct values, so going from null to
        /// false raises.
        /// </summary>
        public bool? ShowRatingsTab
        {
            get { return _ShowRatingsTab; }
            set { SetProperty(ref _ShowRatingsTab, value, nameof(ShowRatingsTab)); }
        }

        /// <summary>
        /// The constructor creates this list, so it is never null unless null is assigned.
        /// </summary>
        public ObservableCollection<QARatingTreeViewModel> QARatings
        {
            get { return _QARatings; }
            set { SetProperty(ref _QARatings, value, nameof(QARatings)); }
        }

        public QARatingTreeViewModel SelectedQARating
        {
            get { return _SelectedQARating; }
            set { SetProperty(ref _SelectedQARating, value, nameof(SelectedQARating)); }
        }

        public ObservableCollection<QAFeedbackRatingViewModel> CurrentJobQAFeedbackRatings
        {
            get { return _CurrentJobQAFeedbackRatings; }
            set { SetProperty(ref _CurrentJobQAFeedbackRatings, value, nameof(CurrentJobQAFeedbackRatings)); }
        }

        /// <summary>
        /// ShowOrders, IsOrderTabVisible and IsOrderGridVisible are set independently; no setter
        /// derives one from another.
        /// </summary>
        public bool ShowOrders
        {
            get { return _ShowOrders; }
            set { SetProperty(ref _ShowOrders, value, nameof(ShowOrders)); }
        }

        public bool IsOrderTabVisible
        {
            get { return _IsOrderTabVisible; }
            set { SetProperty(ref _IsOrderTabVisible, value, nameof(IsOrderTabVisible)); }
        }

        public bool IsOrderGridVisible
        {
            get { return _IsOrderGridVisible; }
            set { SetProperty(ref _IsOrderGridVisible, value, nameof(IsOrderGridVisible)); }
        }

        /// <summary>
        /// Only stores the flag; nothing in this class disables the media commands when it is
        /// false.
        /// </summary>
        public bool CanUseMediaControls
        {
            get { return _CanUseMediaControls; }
            set { SetProperty(ref _CanUseMediaControls, value, nameof(CanUseMediaControls)); }
        }

        public bool IsCorrectionPlayback
        {
            get { return _IsCorrectionPlayback; }
            set { SetProperty(ref _IsCorrectionPlayback, value, nameof(IsCorrectionPlayback)); }
        }

        public bool UseGlobalFootPedals
        {
            get { return _UseGlobalFootPedals; }
            set { SetProperty(ref _UseGlobalFootPedals, value, nameof(UseGlobalFootPedals)); }
        }

        public bool UseToggleForFootPedalPlay
        {
            get { return _UseToggleForFootPedalPlay; }
            set { SetProperty(ref _UseToggleForFootPedalPlay, value, nameof(UseToggleForFootPedalPlay)); }
        }

        /// <summary>
        /// TimeSpans compare by ticks. No check keeps the position within DictationDuration; for
        /// example, 00:01:30 against a duration of 00:01:00 is stored as given.
        /// </summary>
        public TimeSpan DictationPosition
        {
            get { return _DictationPosition; }
            set { SetProperty(ref _DictationPosition, value, nameof(DictationPosition)); }
        }

        public TimeSpan DictationDuration
        {
            get { return _DictationDuration; }
            set { SetProperty(ref _DictationDuration, value, nameof(DictationDuration)); }
        }

        /// <summary>
        /// Decimal equality ignores scale. If 1.0 is stored, assigning 1.00 is equal, so the field
        /// keeps 1.0 and nothing is raised.
        /// </summary>
        public decimal DictationSpeed
        {
            get { return _DictationSpeed; }
            set { SetProperty(ref _DictationSpeed, value, nameof(DictationSpeed)); }
        }

        /// <summary>
        /// The same decimal rule applies: equal values with different trailing zeros are not
        /// written and raise nothing.
        /// </summary>
        public decimal DictationVolume
        {
            get { return _DictationVolume; }
            set { SetProperty(ref _DictationVolume, value, nameof(DictationVolume)); }
        }

        /// <summary>
        /// An int with no range check, so 0 or a negative number of seconds is stored as given;
        /// FastForwardIntervalInSeconds behaves the same.
        /// </summary>
        public int RewindIntervalInSeconds
        {
            get { return _RewindIntervalInSeconds; }
            set { SetProperty(ref _RewindIntervalInSeconds, value, nameof(RewindIntervalInSeconds)); }
        }

        public int FastForwardIntervalInSeconds
        {
            get { return _FastForwardIntervalInSeconds; }
            set { SetProperty(ref _FastForwardIntervalInSeconds, value, nameof(FastForwardIntervalInSeconds)); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Commands are compared by their type's Equals, which is reference equality unless
        /// overridden, so assigning the same command instance again raises nothing.
        /// </summary>
        public ICommand Exit
        {
            get { return _Exit; }
            set { SetProperty(ref _Exit, value, nameof(Exit)); }
        }

        public ICommand ExplorePersonalFiles
        {
            get { return _ExplorePersonalFiles; }
            set { SetProperty(ref _ExplorePersonalFiles, value, nameof(ExplorePersonalFiles)); }
        }

        public ICommand BackupPersonalFiles
        {
            get { return _BackupPersonalFiles; }
            set { SetProperty(ref _BackupPersonalFiles, value, nameof(BackupPersonalFiles)); }
        }

        public ICommand RestorePersonalFiles
        {
            get { return _RestorePersonalFiles; }
            set { SetProperty(ref _RestorePersonalFiles, value, nameof(RestorePersonalFiles)); }
        }

        public ICommand PreviewTranscription
        {
            get { return _PreviewTranscription; }
            set { SetProperty(ref _PreviewTranscription, value, nameof(PreviewTranscription)); }
        }

        public ICommand KnowledgeBase
        {
            get { return _KnowledgeBase; }
            set { SetProperty(ref _KnowledgeBase, value, nameof(KnowledgeBase)); }
        }

        public ICommand InScribeWebsite
        {
            get { return _InScribeWebsite; }
            set { SetProperty(ref _InScribeWebsite, value, nameof(InScribeWebsite)); }
        }

        public ICommand AboutInScribe
        {
            get { return _AboutInScribe; }
            set { SetProperty(ref _AboutInScribe, value, nameof(AboutInScribe)); }
        }

        public ICommand Support
        {
            get { return _Support; }
            set { SetProperty(ref _Support, value, nameof(Support)); }
        }

        public ICommand FixEditorLag
        {
            get { return _FixEditorLag; }
            set { SetProperty(ref _FixEditorLag, value, nameof(FixEditorLag)); }
        }

        public ICommand Save
        {
            get { return _Save; }
            set { SetProperty(ref _Save, value, nameof(Save)); }
        }

        /// <summary>
        /// Separate from the DownloadsStopped flag; assigning this command does not change the
        /// flag.
        /// </summary>
        public ICommand StopDownloads
        {
            get { return _StopDownloads; }
            set { SetProperty(ref _StopDownloads, value, nameof(StopDownloads)); }
        }

        public ICommand MarkDictationIndex
        {
            get { return _MarkDictationIndex; }
            set { SetProperty(ref _MarkDictationIndex, value, nameof(MarkDictationIndex)); }
        }

        public ICommand InsertDictationIndex
        {
            get { return _InsertDictationIndex; }
            set { SetProperty(ref _InsertDictationIndex, value, nameof(InsertDictationIndex)); }
        }

        public ICommand JumpToDictationIndex
        {
            get { return _JumpToDictationIndex; }
            set { SetProperty(ref _JumpToDictationIndex, value, nameof(JumpToDictationIndex)); }
        }

        public ICommand ClearDictationIndex
        {
            get { return _ClearDictationIndex; }
            set { SetProperty(ref _ClearDictationIndex, value, nameof(ClearDictationIndex)); }
        }

        public ICommand SetPlaybackRate
        {
            get { return _SetPlaybackRate; }
            set { SetProperty(ref _SetPlaybackRate, value, nameof(SetPlaybackRate)); }
        }

        public ICommand SetPlaybackRateToNormal
        {
            get { return _SetPlaybackRateToNormal; }
            set { SetProperty(ref _SetPlaybackRateToNormal, value, nameof(SetPlaybackRateToNormal)); }
        }

        public ICommand SetPlaybackRateFaster
        {
            get { return _SetPlaybackRateFaster; }
            set { SetProperty(ref _SetPlaybackRateFaster, value, nameof(SetPlaybackRateFaster)); }
        }

        public ICommand SetPlaybackRateSlower
        {
            get { return _SetPlaybackRateSlower; }
            set { SetProperty(ref _SetPlaybackRateSlower, value, nameof(SetPlaybackRateSlower)); }
        }

        public ICommand SetVolume
        {
            get { return _SetVolume; }
            set { SetProperty(ref _SetVolume, value, nameof(SetVolume)); }
        }

        public ICommand SetVolumeLouder
        {
            get { return _SetVolumeLouder; }
            set { SetProperty(ref _SetVolumeLouder, value, nameof(SetVolumeLouder)); }
        }

        public ICommand SetVolumeSofter
        {
            get { return _SetVolumeSofter; }
            set { SetProperty(ref _SetVolumeSofter, value, nameof(SetVolumeSofter)); }
        }

        public ICommand ToggleCorrectionPlayback
        {
            get { return _ToggleCorrectionPlayback; }
            set { SetProperty(ref _ToggleCorrectionPlayback, value, nameof(ToggleCorrectionPlayback)); }
        }

        public ICommand MoveVoiceToEditCursor
        {
            get { return _MoveVoiceToEditCursor; }
            set { SetProperty(ref _MoveVoiceToEditCursor, value, nameof(MoveVoiceToEditCursor)); }
        }

        public ICommand AttachVoiceCursorToEditCursor
        {
            get { return _AttachVoiceCursorToEditCursor; }
            set { SetProperty(ref _AttachVoiceCursorToEditCursor, value, nameof(AttachVoiceCursorToEditCursor)); }
        }

        public ICommand Find
        {
            get { return _Find; }
            set { SetProperty(ref _Find, value, nameof(Find)); }
        }

        public ICommand Replace
        {
            get { return _Replace; }
            set { SetProperty(ref _Replace, value, nameof(Replace)); }
        }

        public ICommand NewTranscription
        {
            get { return _NewTranscription; }
            set { SetProperty(ref _NewTranscription, value, nameof(NewTranscription)); }
        }

        public ICommand MarkForReview
        {
            get { return _MarkForReview; }
            set { SetProperty(ref _MarkForReview, value, nameof(MarkForReview)); }
        }

        public ICommand MarkForQA
        {
            get { return _MarkForQA; }
            set { SetProperty(ref _MarkForQA, value, nameof(MarkForQA)); }
        }

        public ICommand LockTranscription
        {
            get { return _LockTranscription; }
            set { SetProperty(ref _LockTranscription, value, nameof(LockTranscription)); }
        }

        public ICommand CopyTranscription
        {
            get { return _CopyTranscription; }
            set { SetProperty(ref _CopyTranscription, value, nameof(CopyTranscription)); }
        }

        public ICommand CopyDictation
        {
            get { return _CopyDictation; }
            set { SetProperty(ref _CopyDictation, value, nameof(CopyDictation)); }
        }

        public ICommand CopyDictationAndHeader
        {
            get { return _CopyDictationAndHeader; }
            set { SetProperty(ref _CopyDictationAndHeader, value, nameof(CopyDictationAndHeader)); }
        }

        public ICommand SplitTranscription
        {
            get { return _SplitTranscription; }
            set { SetProperty(ref _SplitTranscription, value, nameof(SplitTranscription)); }
        }

        public ICommand InvalidateTranscription
        {
            get { return _InvalidateTranscription; }
            set { SetProperty(ref _InvalidateTranscription, value, nameof(InvalidateTranscription)); }
        }

        public ICommand RepoolTranscription
        {
            get { return _RepoolTranscription; }
            set { SetProperty(ref _RepoolTranscription, value, nameof(RepoolTranscription)); }
        }

        public ICommand SpellCheck
        {
            get { return _SpellCheck; }
            set { SetProperty(ref _SpellCheck, value, nameof(SpellCheck)); }
        }

        public ICommand CompleteTranscription
        {
            get { return _CompleteTranscription; }
            set { SetProperty(ref _CompleteTranscription, value, nameof(CompleteTranscription)); }
        }

        public ICommand SelectNextJob
        {
            get { return _SelectNextJob; }
            set { SetProperty(ref _SelectNextJob, value, nameof(SelectNextJob)); }
        }

        public ICommand SelectPreviousJob
        {
            get { return _SelectPreviousJob; }
            set { SetProperty(ref _SelectPreviousJob, value, nameof(SelectPreviousJob)); }
        }

        public ICommand UploadJobs
        {
            get { return _UploadJobs; }
            set { SetProperty(ref _UploadJobs, value, nameof(UploadJobs)); }
        }

        public ICommand DownloadNextJob
        {
            get { return _DownloadNextJob; }
            set { SetProperty(ref _DownloadNextJob, value, nameof(DownloadNextJob)); }
        }

        public ICommand FindExistingTranscription
        {
            get { return _FindExistingTranscription; }
            set { SetProperty(ref _FindExistingTranscription, value, nameof(FindExistingTranscription)); }
        }

        public ICommand ClearRemainingFields
        {
            get { return _ClearRemainingFields; }
            set { SetProperty(ref _ClearRemainingFields, value, nameof(ClearRemainingFields)); }
        }

        public ICommand JumpToNextField
        {
            get { return _JumpToNextField; }
            set { SetProperty(ref _JumpToNextField, value, nameof(JumpToNextField)); }
        }

        public ICommand EditPatient
        {
            get { return _EditPatient; }
            set { SetProperty(ref _EditPatient, value, nameof(EditPatient)); }
        }

        public ICommand SearchPatientsByName
        {
            get { return _SearchPatientsByName; }
            set { SetProperty(ref _SearchPatientsByName, value, nameof(SearchPatientsByName)); }
        }

        public ICommand SearchPatientsByFullName
        {
            get { return _SearchPatientsByFullName; }
            set { SetProperty(ref _SearchPatientsByFullName, value, nameof(SearchPatientsByFullName)); }
        }

        public ICommand InsertProblemList
        {
            get { return _InsertProblemList; }
            set { SetProperty(ref _InsertProblemList, value, nameof(InsertProblemList)); }
        }

        public ICommand EditProblemList
        {
            get { return _EditProblemList; }
            set { SetProperty(ref _EditProblemList, value, nameof(EditProblemList)); }
        }

        public ICommand ViewPriorTranscriptions
        {
            get { return _ViewPriorTranscriptions; }
            set { SetProperty(ref _ViewPriorTranscriptions, value, nameof(ViewPriorTranscriptions)); }
        }

        public ICommand ShowAutoText
        {
            get { return _ShowAutoText; }
            set { SetProperty(ref _ShowAutoText, value, nameof(ShowAutoText)); }
        }

        public ICommand GetDictationTemplates
        {
            get { return _GetDictationTemplates; }
            set { SetProperty(ref _GetDictationTemplates, value, nameof(GetDictationTemplates)); }
        }

        public ICommand GetDocumentTemplates
        {
            get { return _GetDocumentTemplates; }
            set { SetProperty(ref _GetDocumentTemplates, value, nameof(GetDocumentTemplates)); }
        }

        public ICommand SearchPatientsByID
        {
            get { return _SearchPatientsByID; }
            set { SetProperty(ref _SearchPatientsByID, value, nameof(SearchPatientsByID)); }
        }

        public ICommand SearchAppointmentsByAuthor
        {
            get { return _SearchAppointmentsByAuthor; }
            set { SetProperty(ref _SearchAppointmentsByAuthor, value, nameof(SearchAppointmentsByAuthor)); }
        }

        public ICommand SearchAppointmentsByPatient
        {
            get { return _SearchAppointmentsByPatient; }
            set { SetProperty(ref _SearchAppointmentsByPatient, value, nameof(SearchAppointmentsByPatient)); }
        }

        public ICommand SearchAppointmentsByOrderNumber
        {
            get { return _SearchAppointmentsByOrderNumber; }
            set { SetProperty(ref _SearchAppointmentsByOrderNumber, value, nameof(SearchAppointmentsByOrderNumber)); }
        }

        public ICommand InsertAuthor
        {
            get { return _InsertAuthor; }
            set { SetProperty(ref _InsertAuthor, value, nameof(InsertAuthor)); }
        }

        public ICommand ShowTranscriptionLog
        {
            get { return _ShowTranscriptionLog; }
            set { SetProperty(ref _ShowTranscriptionLog, value, nameof(ShowTranscriptionLog)); }
        }

        public ICommand Jump
        {
            get { return _Jump; }
            set { SetProperty(ref _Jump, value, nameof(Jump)); }
        }

        public ICommand ResetPanelSizes
        {
            get { return _ResetPanelSizes; }
            set { SetProperty(ref _ResetPanelSizes, value, nameof(ResetPanelSizes)); }
        }

        public ICommand ShowPool
        {
            get { return _ShowPool; }
            set { SetProperty(ref _ShowPool, value, nameof(ShowPool)); }
        }

        public ICommand ConfigureFootPedal
        {
            get { return _ConfigureFootPedal; }
            set { SetProperty(ref _ConfigureFootPedal, value, nameof(ConfigureFootPedal)); }
        }

        public ICommand ViewFeedback
        {
            get { return _ViewFeedback; }
            set { SetProperty(ref _ViewFeedback, value, nameof(ViewFeedback)); }
        }

        public ICommand DecreaseEditorZoomLevel
        {
            get { return _DecreaseEditorZoomLevel; }
            set { SetProperty(ref _DecreaseEditorZoomLevel, value, nameof(DecreaseEditorZoomLevel)); }
        }

        public ICommand IncreaseEditorZoomLevel
        {
            get { return _IncreaseEditorZoomLevel; }
            set { SetProperty(ref _IncreaseEditorZoomLevel, value, nameof(IncreaseEditorZoomLevel)); }
        }

        public ICommand SetDefaultZoomLevel
        {
            get { return _SetDefaultZoomLevel; }
            set { SetProperty(ref _SetDefaultZoomLevel, value, nameof(SetDefaultZoomLevel)); }
        }

        public ICommand ShowCharacterMap
        {
            get { return _ShowCharacterMap; }
            set { SetProperty(ref _ShowCharacterMap, value, nameof(ShowCharacterMap)); }
        }

        public ICommand GetCharacterCount
        {
            get { return _GetCharacterCount; }
            set { SetProperty(ref _GetCharacterCount, value, nameof(GetCharacterCount)); }
        }

        public ICommand ShowDictationDetails
        {
            get { return _ShowDictationDetails; }
            set { SetProperty(ref _ShowDictationDetails, value, nameof(ShowDictationDetails)); }
        }

        public ICommand ShowMTNotes
        {
            get { return _ShowMTNotes; }
            set { SetProperty(ref _ShowMTNotes, value, nameof(ShowMTNotes)); }
        }

        public ICommand ShowShortcutKeyList
        {
            get { return _ShowShortcutKeyList; }
            set { SetProperty(ref _ShowShortcutKeyList, value, nameof(ShowShortcutKeyList)); }
        }

        public ICommand MaximizeEditor
        {
            get { return _MaximizeEditor; }
            set { SetProperty(ref _MaximizeEditor, value, nameof(MaximizeEditor)); }
        }

        public ICommand SetEditorZoomLevel
        {
            get { return _SetEditorZoomLevel; }
            set { SetProperty(ref _SetEditorZoomLevel, value, nameof(SetEditorZoomLevel)); }
        }

        public ICommand ClearPatientLetter
        {
            get { return _ClearPatientLetter; }
            set { SetProperty(ref _ClearPatientLetter, value, nameof(ClearPatientLetter)); }
        }

        public ICommand ShowOptions
        {
            get { return _ShowOptions; }
            set { SetProperty(ref _ShowOptions, value, nameof(ShowOptions)); }
        }

        public ICommand ListDocumentTypesByDescriptionChanged
        {
            get { return _ListDocumentTypesByDescriptionChanged; }
            set { SetProperty(ref _ListDocumentTypesByDescriptionChanged, value, nameof(ListDocumentTypesByDescriptionChanged)); }
        }

        /// <summary>
        /// Only the command is stored here; the wizard it may run is built elsewhere in MainWindow.
        /// </summary>
        public ICommand SelectTrainingLessons
        {
            get { return _SelectTrainingLessons; }
            set { SetProperty(ref _SelectTrainingLessons, value, nameof(SelectTrainingLessons)); }
        }

        public ICommand AuthorChanged
        {
            get { return _AuthorChanged; }
            set { SetProperty(ref _AuthorChanged, value, nameof(AuthorChanged)); }
        }

        public ICommand LocationChanged
        {
            get { return _LocationChanged; }
            set { SetProperty(ref _LocationChanged, value, nameof(LocationChanged)); }
        }

        public ICommand DocumentTypeChanged
        {
            get { return _DocumentTypeChanged; }
            set { SetProperty(ref _DocumentTypeChanged, value, nameof(DocumentTypeChanged)); }
        }

        public ICommand AppendByTID
        {
            get { return _AppendByTID; }
            set { SetProperty(ref _AppendByTID, value, nameof(AppendByTID)); }
        }

        public ICommand OpenBenchMarkKBWebsite
        {
            get { return _OpenBenchMarkKBWebsite; }
            set { SetProperty(ref _OpenBenchMarkKBWebsite, value, nameof(OpenBenchMarkKBWebsite)); }
        }

        public ICommand QARatingNotesChanged
        {
            get { return _QARatingNotesChanged; }
            set { SetProperty(ref _QARatingNotesChanged, value, nameof(QARatingNotesChanged)); }
        }

        public ICommand AddQARating
        {
            get { return _AddQARating; }
            set { SetProperty(ref _AddQARating, value, nameof(AddQARating)); }
        }

        public ICommand RemoveQARating
        {
            get { return _RemoveQARating; }
            set { SetProperty(ref _RemoveQARating, value, nameof(RemoveQARating)); }
        }

        public ICommand SelectQARating
        {
            get { return _SelectQARating; }
            set { SetProperty(ref _SelectQARating, value, nameof(SelectQARating)); }
        }

        public ICommand AddOrSelectQARating
        {
            get { return _AddOrSelectQARating; }
            set { SetProperty(ref _AddOrSelectQARating, value, nameof(AddOrSelectQARating)); }
        }

        public ICommand JumpToEditor
        {
            get { return _JumpToEditor; }
            set { SetProperty(ref _JumpToEditor, value, nameof(JumpToEditor)); }
        }

        public ICommand JumpToPatientID
        {
            get { return _JumpToPatientID; }
            set { SetProperty(ref _JumpToPatientID, value, nameof(JumpToPatientID)); }
        }

        public ICommand JumpToPatientName
        {
            get { return _JumpToPatientName; }
            set { SetProperty(ref _JumpToPatientName, value, nameof(JumpToPatientName)); }
        }

        public ICommand JumpToGender
        {
            get { return _JumpToGender; }
            set { SetProperty(ref _JumpToGender, value, nameof(JumpToGender)); }
        }

        public ICommand JumpToBirthdate
        {
            get { return _JumpToBirthdate; }
            set { SetProperty(ref _JumpToBirthdate, value, nameof(JumpToBirthdate)); }
        }

        public ICommand JumpToAppointmentDate
        {
            get { return _JumpToAppointmentDate; }
            set { SetProperty(ref _JumpToAppointmentDate, value, nameof(JumpToAppointmentDate)); }
        }

        public ICommand JumpToOrderNumber
        {
            get { return _JumpToOrderNumber; }
            set { SetProperty(ref _JumpToOrderNumber, value, nameof(JumpToOrderNumber)); }
        }

        public ICommand JumpToAuthor
        {
            get { return _JumpToAuthor; }
            set { SetProperty(ref _JumpToAuthor, value, nameof(JumpToAuthor)); }
        }

        public ICommand JumpToDocumentType
        {
            get { return _JumpToDocumentType; }
            set { SetProperty(ref _JumpToDocumentType, value, nameof(JumpToDocumentType)); }
        }

        public ICommand JumpToLocation
        {
            get { return _JumpToLocation; }
            set { SetProperty(ref _JumpToLocation, value, nameof(JumpToLocation)); }
        }

        public ICommand JumpToPatientLetter
        {
            get { return _JumpToPatientLetter; }
            set { SetProperty(ref _JumpToPatientLetter, value, nameof(JumpToPatientLetter)); }
        }

        /// <summary>
        /// Five separate command properties, one per user field; each must be assigned on its own.
        /// </summary>
        public ICommand JumpToUserField1
        {
            get { return _JumpToUserField1; }
            set { SetProperty(ref _JumpToUserField1, value, nameof(JumpToUserField1)); }
        }

        public ICommand JumpToUserField2
        {
            get { return _JumpToUserField2; }
            set { SetProperty(ref _JumpToUserField2, value, nameof(JumpToUserField2)); }
        }

        public ICommand JumpToUserField3
        {
            get { return _JumpToUserField3; }
            set { SetProperty(ref _JumpToUserField3, value, nameof(JumpToUserField3)); }
        }

        public ICommand JumpToUserField4
        {
            get { return _JumpToUserField4; }
            set { SetProperty(ref _JumpToUserField4, value, nameof(JumpToUserField4)); }
        }

        public ICommand JumpToUserField5
        {
            get { return _JumpToUserField5; }
            set { SetProperty(ref _JumpToUserField5, value, nameof(JumpToUserField5)); }
        }

        public ICommand JumpToAssociates
        {
            get { return _JumpToAssociates; }
            set { SetProperty(ref _JumpToAssociates, value, nameof(JumpToAssociates)); }
        }

        public ICommand JumpToSignatures
        {
            get { return _JumpToSignatures; }
            set { SetProperty(ref _JumpToSignatures, value, nameof(JumpToSignatures)); }
        }

        public ICommand JumpToCommentTags
        {
            get { return _JumpToCommentTags; }
            set { SetProperty(ref _JumpToCommentTags, value, nameof(JumpToCommentTags)); }
        }

        public ICommand JumpToComments
        {
            get { return _JumpToComments; }
            set { SetProperty(ref _JumpToComments, value, nameof(JumpToComments)); }
        }

        public ICommand JumpToRatings
        {
            get { return _JumpToRatings; }
            set { SetProperty(ref _JumpToRatings, value, nameof(JumpToRatings)); }
        }

        public ICommand JumpToFirstDataCommand
        {
            get { return _JumpToFirstDataCommand; }
            set { SetProperty(ref _JumpToFirstDataCommand, value, nameof(JumpToFirstDataCommand)); }
        }

        public ICommand ClearComments
        {
            get { return _ClearComments; }
            set { SetProperty(ref _ClearComments, value, nameof(ClearComments)); }
        }

        public ICommand ShowDiscreteData
        {
            get { return _ShowDiscreteData; }
            set { SetProperty(ref _ShowDiscreteData, value, nameof(ShowDiscreteData)); }
        }

        public ICommand InsertCannedComment
        {
            get { return _InsertCannedComment; }
            set { SetProperty(ref _InsertCannedComment, value, nameof(InsertCannedComment)); }
        }

        public ICommand InsertAutoText
        {
            get { return _InsertAutoText; }
            set { SetProperty(ref _InsertAutoText, value, nameof(InsertAutoText)); }
        }

        public ICommand OnFocusComments
        {
            get { return _OnFocusComments; }
            set { SetProperty(ref _OnFocusComments, value, nameof(OnFocusComments)); }
        }

        public ICommand AddCommentTag
        {
            get { return _AddCommentTag; }
            set { SetProperty(ref _AddCommentTag, value, nameof(AddCommentTag)); }
        }

        public ICommand DeleteCommentTag
        {
            get { return _DeleteCommentTag; }
            set { SetProperty(ref _DeleteCommentTag, value, nameof(DeleteCommentTag)); }
        }

        public ICommand OnFocusCommentTags
        {
            get { return _OnFocusCommentTags; }
            set { SetProperty(ref _OnFocusCommentTags, value, nameof(OnFocusCommentTags)); }
        }

        public ICommand EditDiscreteData
        {
            get { return _EditDiscreteData; }
            set { SetProperty(ref _EditDiscreteData, value, nameof(EditDiscreteData)); }
        }

        public ICommand DeleteDiscreteData
        {
            get { return _DeleteDiscreteData; }
            set { SetProperty(ref _DeleteDiscreteData, value, nameof(DeleteDiscreteData)); }
        }

        public ICommand ShowComments
        {
            get { return _ShowComments; }
            set { SetProperty(ref _ShowComments, value, nameof(ShowComments)); }
        }

        public ICommand OnFocusDiscreteData
        {
            get { return _OnFocusDiscreteData; }
            set { SetProperty(ref _OnFocusDiscreteData, value, nameof(OnFocusDiscreteData)); }
        }

        public ICommand RestartDictation
        {
            get { return _RestartDictation; }
            set { SetProperty(ref _RestartDictation, value, nameof(RestartDictation)); }
        }

        public ICommand Play
        {
            get { return _Play; }
            set { SetProperty(ref _Play, value, nameof(Play)); }
        }

        public ICommand Pause
        {
            get { return _Pause; }
            set { SetProperty(ref _Pause, value, nameof(Pause)); }
        }

        /// <summary>
        /// Inside this class, the name Stop refers to this command property.
        /// </summary>
        public ICommand Stop
        {
            get { return _Stop; }
            set { SetProperty(ref _Stop, value, nameof(Stop)); }
        }

        public ICommand Rewind
        {
            get { return _Rewind; }
            set { SetProperty(ref _Rewind, value, nameof(Rewind)); }
        }

        public ICommand FastForward
        {
            get { return _FastForward; }
            set { SetProperty(ref _FastForward, value, nameof(FastForward)); }
        }

        public ICommand AddCC
        {
            get { return _AddCC; }
            set { SetProperty(ref _AddCC, value, nameof(AddCC)); }
        }

        public ICommand DeleteCC
        {
            get { return _DeleteCC; }
            set { SetProperty(ref _DeleteCC, value, nameof(DeleteCC)); }
        }

        public ICommand InsertToWhom
        {
            get { return _InsertToWhom; }
            set { SetProperty(ref _InsertToWhom, value, nameof(InsertToWhom)); }
        }

        public ICommand EditCC
        {
            get { return _EditCC; }
            set { SetProperty(ref _EditCC, value, nameof(EditCC)); }
        }

        public ICommand MakeAssociatePrimary
        {
            get { return _MakeAssociatePrimary; }
            set { SetProperty(ref _MakeAssociatePrimary, value, nameof(MakeAssociatePrimary)); }
        }

        public ICommand CreatePatientAssociate
        {
            get { return _CreatePatientAssociate; }
            set { SetProperty(ref _CreatePatientAssociate, value, nameof(CreatePatientAssociate)); }
        }

        public ICommand SearchAssociateByFullName
        {
            get { return _SearchAssociateByFullName; }
            set { SetProperty(ref _SearchAssociateByFullName, value, nameof(SearchAssociateByFullName)); }
        }

        public ICommand OnFocusAssociates
        {
            get { return _OnFocusAssociates; }
            set { SetProperty(ref _OnFocusAssociates, value, nameof(OnFocusAssociates)); }
        }

        public ICommand AddAuthenticator
        {
            get { return _AddAuthenticator; }
            set { SetProperty(ref _AddAuthenticator, value, nameof(AddAuthenticator)); }
        }

        public ICommand DeleteAuthenticator
        {
            get { return _DeleteAuthenticator; }
            set { SetProperty(ref _DeleteAuthenticator, value, nameof(DeleteAuthenticator)); }
        }

        public ICommand MoveAuthenticatorUp
        {
            get { return _MoveAuthenticatorUp; }
            set { SetProperty(ref _MoveAuthenticatorUp, value, nameof(MoveAuthenticatorUp)); }
        }

        public ICommand MoveAuthenticatorDown
        {
            get { return _MoveAuthenticatorDown; }
            set { SetProperty(ref _MoveAuthenticatorDown, value, nameof(MoveAuthenticatorDown)); }
        }

        public ICommand OnFocusAuthenticators
        {
            get { return _OnFocusAuthenticators; }
            set { SetProperty(ref _OnFocusAuthenticators, value, nameof(OnFocusAuthenticators)); }
        }

        /// <summary>
        /// The last command property; like every command, it stays null until assigned.
        /// </summary>
        public ICommand LoadJobFromDisk
        {
            get { return _LoadJobFromDisk; }
            set { SetProperty(ref _LoadJobFromDisk, value, nameof(LoadJobFromDisk)); }
        }

        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// A field-like event: each subscriber stays referenced until it unsubscribes, and handlers
        /// run synchronously on the thread that calls the setter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected and virtual, so a derived view model can add to or replace how notifications
        /// are raised.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The null-conditional invoke makes a change with no subscribers a no-op.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Sets the backing field and raises PropertyChanged only when the value changes; true
        /// when it did.
        /// </summary>
        private bool SetProperty<T>(ref T field, T value, string propertyName)
        {
            // Uses the default comparer for T: value equality for strings, numbers, TimeSpan and
            // nullable values, and the type's own Equals (often reference equality) for objects.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                // An equal value leaves the field untouched. For decimals, this means the old
                // scale is kept.
                return false;
            }

            // The field is written before the event is raised, so a handler that reads the
            // property sees the new value.
            field = value;
            this.OnPropertyChanged(propertyName);
            // The result lets a setter react only to real changes, as CurrentJob does when it
            // announces HasCurrentJob.
            return true;
        }

        #endregion
    }
}
